using System;
using System.IO;
using SQLite;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using norteRa;
using norteRa.SqliteDb;
using norteRa.Util;

namespace valraRex
{
	/// <summary>
	/// Xamarin.Forms calls OnStart, OnSleep and OnResume as the app's lifecycle changes.
	/// </summary>
	public class App : Application
	{
		public App()
		{
			// The local cache (avatars, friend requests sent) lives in the app's data folder and
			// has its tables before any page reads it.
			var db = new SQLiteAsyncConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "norteRa.db3"));
			db.CreateTablesAsync<UserAvatar, FriendRequestSent>().Wait();
			SqliteDbManager.Instance.SetDb(db);

			MainPage = new MainTabbedPage();
		}

		protected override void OnStart()
		{
			
			SimpleContainer container = new SimpleContainer();

			// The platform registers these with DependencyService; the pages resolve them through
			// XLabs. One the platform lacks is left out.
			Register(container, DependencyService.Get<IDevice>());
			Register(container, DependencyService.Get<IMyAppUtil>());
			Register(container, DependencyService.Get<IAudio>());
			Resolver.SetResolver(container.GetResolver());
		}

		static void Register<T>(SimpleContainer container, T service) where T : class
		{
			if (service != null)
				container.Register<T>(service);
		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}
	}
}
