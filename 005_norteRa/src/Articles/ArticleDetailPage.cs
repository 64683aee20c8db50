using Xamarin.Forms;

namespace norteRa.Articles
{
	public class ArticleDetailPage : ContentPage
	{
		/// <summary>
		/// Shows the article that is its BindingContext (the one selected in the master list).
		/// </summary>
		public ArticleDetailPage ()
		{
			var layout = new StackLayout ();
			foreach (var field in new[] { "Title", "Content", "SourceUrl", "CreatedDtUtc" }) {
				var label = new Label ();
				label.SetBinding (Label.TextProperty, field);
				layout.Children.Add (label);
			}
			Content = layout;

		}
	}
}
