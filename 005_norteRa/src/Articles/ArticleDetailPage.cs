using Xamarin.Forms;

namespace norteRa.Articles
{
	public class ArticleDetailPage : ContentPage
	{
		/// <summary>
		/// Shows a fixed label; no control here binds to the selected article.
		/// </summary>
		public ArticleDetailPage ()
		{
			var layout = new StackLayout ();
			layout.Children.Add (new Label{ Text = "Hello ContentPage"});
			Content = layout;

		}
	}
}
