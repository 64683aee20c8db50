/*
 * Joins the article list and the article detail into a master-detail screen. The master page
 * starts empty and is filled by searchArticles, which the constructor starts without awaiting.
 * Choosing a list item makes it the detail page's BindingContext, and the detail labels bind to
 * that item's fields. The side panel is opened at startup and closed after each selection.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using fenmeRen.Model;
using fenmeRen.Controller;
using fenmeRen.Config;

namespace norteRa.Articles
{
	public class ArticleMasterDetailPage : MasterDetailPage
	{

		ArticleMasterPage masterPage;

		public ArticleMasterDetailPage ()
		{
			this.Title = "Articles";
			var label = new Label {
				Text = "Articles",
				FontSize = 30,
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.Center
			};
			var colors = new []{
				new NamedColor ("Aqua", Color.Aqua),
				new NamedColor ("Black", Color.Black),
				new NamedColor ("Blue", Color.Blue),
				new NamedColor ("Fuschia", Color.Fuchsia),
				new NamedColor ("Gray", Color.Gray),
				new NamedColor ("Green", Color.Green),
				new NamedColor ("Lime", Color.Lime),
				new NamedColor ("Maroon", Color.Maroon),
				new NamedColor ("Navy", Color.Navy),
				new NamedColor ("Olive", Color.Olive),
				new NamedColor ("Purple", Color.Purple),
				new NamedColor ("Red", Color.Red),
				new NamedColor ("Silver", Color.Silver),
				new NamedColor ("Teal", Color.Teal),
				new NamedColor ("White", Color.White),
				new NamedColor ("Yellow", Color.Yellow)
			};


			// The null argument adds no initial items. Rows appear only when searchArticles
			// finishes.
			masterPage = new ArticleMasterPage (null);
			Master = masterPage;
			var detailPage = new ArticleDetailPage ();
			Detail = detailPage;

			// On platforms other than iOS, tapping the detail content reopens the master panel.
			if (Device.OS != TargetPlatform.iOS) {
				var tapGestureRecognizer = new TapGestureRecognizer ();
				tapGestureRecognizer.Tapped += (sender, args) => {
					this.IsPresented = true;
				};
				detailPage.Content.BackgroundColor = Color.Transparent;

				detailPage.Content.GestureRecognizers.Add (tapGestureRecognizer);
			}



			// The event handler uses listView directly, so masterPage must be assigned before this
			// line runs.
			masterPage.listView.ItemSelected += (sender, args) => {
				// ArticleDetailPage binds Title, Content, SourceUrl and CreatedDtUtc, so they show
				// the selected item's values.
				Detail.BindingContext = args.SelectedItem;
				this.IsPresented = false;
			};

			//Force to Open Panel
			this.IsPresented = true;

			searchArticles ();
		}



		/// <summary>
		/// The method is async void, so the constructor returns before the articles arrive, and
		/// callers cannot await it or catch its exceptions. It requests the first page, offset 0,
		/// of AppConfig.PageSize items. A null result leaves the list unchanged.
		/// </summary>
		public async void searchArticles ()
		{
			List<YArticle> articles = await ArticleController.GetInstance ().GetArticles (0, AppConfig.PageSize);
			if (articles != null) {
				masterPage.AddArticles (articles);
			}

		}
	}

	class NamedColor
	{
		public NamedColor (string name, Color color)
		{
			this.Name = name;
			this.Color = color;
		}

		public string Name { private set; get; }

		public Color Color { private set; get; }

		/// <summary>
		/// ToString returns Name, so controls that display this object as text show the color's
		/// name.
		/// </summary>
		public override string ToString ()
		{
			return Name;
		}
	}

}
