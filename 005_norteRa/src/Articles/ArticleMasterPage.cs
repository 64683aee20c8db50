/*
 * Shows the article list with a search bar and a "Load More" button for paging. Every item is held
 * in colArticles. It is observable, so each Add shows up in the ListView at once. The initial
 * items come from the constructor argument or from AddArticles. LoadMore uses the current count as
 * the offset of the next page.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using fenmeRen.Model;
using fenmeRen.Controller;
using fenmeRen.Config;


namespace norteRa.Articles
{
	public class ArticleMasterPage : ContentPage
	{

		/// <summary>
		/// This field is public so the master-detail page can handle ItemSelected on it.
		/// </summary>
		public ListView listView;
		public List<YArticle> articles;
		/// <summary>
		/// This collection backs the ListView. It is a different object from the articles field,
		/// which starts empty.
		/// </summary>
		ObservableCollection<YArticle> colArticles = new ObservableCollection<YArticle> ();
		bool hasMore;

		Button btnLoadMore;

		public ArticleMasterPage (List<YArticle> articles)
		{
			this.articles = new List<YArticle> ();
			this.Title = "Articles";

			SearchBar searchBar = new SearchBar {
				Placeholder = "Search by Name ",
				BackgroundColor = Color.White,
				CancelButtonColor=Color.FromHex("#FAA128")
			};


			if (articles != null) {
				foreach (var itm in articles) {
					colArticles.Add (itm);
				}
			}


			this.listView = new ListView {
				HasUnevenRows = true,
				ItemTemplate = new DataTemplate (typeof(ArticleCell)),
				ItemsSource = colArticles
			};





			btnLoadMore = new Button {
				Text = "Load More",
				FontSize=30,
				FontAttributes=FontAttributes.Bold,
				HorizontalOptions=LayoutOptions.Center
			};
			btnLoadMore.Clicked += (sender,e)=>{
				LoadMore();
			};




			ToolbarItems.Add (new ToolbarItem{Icon="settings.png"});
			StackLayout stackLayout = new StackLayout ();
			stackLayout.Children.Add (searchBar);
			stackLayout.Children.Add (this.listView);
			stackLayout.Children.Add (btnLoadMore);
			Content = stackLayout;
		}


		public async void LoadMore ()
		{
			// The offset is the number of items already shown. For example, with PageSize 20 and
			// 20 rows loaded, it asks for items starting at index 20.
			List<YArticle> moreArticles = await ArticleController.GetInstance ().GetArticles (colArticles.Count, AppConfig.PageSize);

			// If fewer items than a full page come back, the data has run out and the button is
			// disabled. A page of exactly PageSize items leaves it enabled.
			if (moreArticles.Count < AppConfig.PageSize) {
				//no more items
				hasMore = false;
				btnLoadMore.IsEnabled = false;
			}
			//adding items to the list
			foreach (YArticle item in moreArticles) {
				colArticles.Add (item);
			}
		}


		/// <summary>
		/// A null list is ignored, and items are appended after those already shown.
		/// </summary>
		public void AddArticles (List<YArticle> articles)
		{
			if (articles != null) {
				foreach (var item in articles) {
					colArticles.Add (item);
				}
			}
		}
	}
}
