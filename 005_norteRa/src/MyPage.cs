/*
 * Shows a single button that counts its own clicks. Because clicked++ is a postfix increment, the
 * first click shows "Clicked: 0".
 */
using Xamarin.Forms;

namespace norteRa
{
	public class MyPage : ContentPage
	{
		public MyPage ()
		{
			Title = "ArticlesM";
			var button = new Button { Text = "Click Me!" ,VerticalOptions = LayoutOptions.CenterAndExpand, 
				HorizontalOptions = LayoutOptions.CenterAndExpand, };
			int clicked=0;
			button.Clicked += (s, e) => {
				button.Text = "Clicked: " + (clicked++);
			} ;

			Content = button;
				
		}
	}
}
