using Xamarin.Forms;
using XLabs.Ioc;

namespace valraRex
{
	/// <summary>
	/// Xamarin.Forms calls OnStart, OnSleep and OnResume as the app's lifecycle changes.
	/// </summary>
	public class App : Application
	{
		protected override void OnStart()
		{
			
			SimpleContainer container = new SimpleContainer();

		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}
	}
}
