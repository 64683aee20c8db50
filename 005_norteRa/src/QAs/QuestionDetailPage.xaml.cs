/*
 * Shows a paged, categorised list of questions whose page bound to itself supplies the list items
 * and the tab colours. The constructor and ShowCategory clear the list and load the first page for
 * the current category, and an upward swipe loads the next page once the last row is visible. The
 * appear and disappear handlers keep lastVisible in step with whether that last row is on screen.
 * The static category is shared by every instance and read by the load, search and tab-colouring
 * paths, so it must be set before those run.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLabs.Forms.Controls;

using fenmeRen.Controller;
using fenmeRen.Model;
using FFImageLoading.Forms;
using System.Diagnostics;

namespace norteRa.QAs
{
	public partial class QuestionDetailPage : ContentPage
	{
		/// <summary>
		/// Set true only while the last item of ListItems is on screen; gates the swipe-to-load in
		/// Cell_Swiped.
		/// </summary>
		private bool lastVisible = false;
		private bool hasMore = true;

		/// <summary>
		/// Static, so a category switch on one page instance is seen by every other instance.
		/// </summary>
		public static string category;
		Command loadMoreCommand;

		public QuestionDetailPage (string cat="recommend")
		{
			this.Title = "问答";
			// Created before InitializeComponent and before BindingContext is set, so bindings to
			// ListItems find a list.
			this.ListItems = new QuestionList ();
	
			InitializeComponent ();

			listView.ItemAppearing+= OnItemAppearing;
			listView.ItemDisappearing += OnItemDisappearing;  

			BindingContext = this;
			// Assigned before setTabBackgroundColor, which reads the static field to pick the
			// highlighted tab.
			category = cat;
			setTabBackgroundColor ();
			// Not awaited, so the constructor returns while the first page is still loading.
			ListItems.LoadMore (category,String.Empty);
		}

		public QuestionList ListItems { get; set;}

        public Command LoadMoreCommand => loadMoreCommand ;

	    public string Mode { get; set; }

		public async void QuestionTapped(object sender, EventArgs args){

			var question=(YQuestion)(listView.SelectedItem);
			// The tapped row's object is used only for its Id; the full question is fetched before
			// the view page opens.
			var fullQuestion=await QuestionController.GetInstance().GetQuestion(question.Id);
			await Navigation.PushAsync (new norteRa.QAs.ViewQuestionPage(fullQuestion));


		}

		async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
		{
			try{
				YQuestion item = (YQuestion)(e.Item); 															 
				// Any exception here, such as a cast failure or indexing an empty list, is only
				// logged, leaving lastVisible unchanged.
				if (item == ListItems[ListItems.Count-1]) 							 
				{ 
					// Our current list view item is the last in our observable collection
					// Set our boolean flag lastVisible to true to allow us to manually infinite-load-more below
					lastVisible = true; 
				}
			}catch(Exception ex){
				System.Diagnostics.Debug.WriteLine (ex.Source);
			}

		}

		private void Cell_Swiped (object sender, MR.Gestures.SwipeEventArgs e)
		{
			// Checks the list's own hasMore, not this page's field, so paging stops once
			// QuestionList reports no more results. A search pages on with its text. hasMore stays
			// false until this page comes, so a second swipe meanwhile loads nothing.
			if (e.Direction == MR.Gestures.Direction.Up && lastVisible && this.ListItems.hasMore) {
				this.ListItems.hasMore = false;
				this.ListItems.LoadMore (category,this.searchText.Text);
			}
		}

		async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
		{
			try{
				YQuestion item = (YQuestion)(e.Item); 																 
				if (item == ListItems[ListItems.Count-1]) 							 
				{ 
					// Our current list view item is in our observable collection
					// Set our boolean flag lastVisible to false since if we are not on the item to use the load-member boolean
					lastVisible = false; 
				}
			}catch(Exception ex){
				System.Diagnostics.Debug.WriteLine (ex.Source);
			}
		}

		public async void SearchQuestions(object sender, EventArgs args){


			// Setting "search" makes later swipes keep paging the search results rather than a
			// tab's category.
			category = "search";
			this.headerLabel.Text = "搜索问答";
			this.ListItems.Clear ();

			await ListItems.LoadMore (category,this.searchText.Text);

		}

		public async void SwitchCategory(object sender, EventArgs args){


			Button category_button = (Button)sender;
			category = (string)category_button.CommandParameter;
			await ShowCategory (category_button.Text);
		}

		private async Task ShowCategory(String tabText){
		
			
			// Both the personal list and asking a question need a signed-in user; otherwise
			// control goes to the not-logged-in handler and nothing loads.
			if ((category == "myquestion" || category == "askquestion") && SessionController.GetInstance ().CurrentUser == null) { 
				await SolnenexUtil.HandleUserNotLoggedIn (this.Navigation);
				}else if(category=="askquestion"){
				// Asking opens the create page and leaves the current list as it is.
				await Navigation.PushAsync (new norteRa.QAs.CreateQuestionPage ());
			} else { 

				// For example, tab text "最新" gives the header "最新问答", while the personal tab shows
				// its text alone.
				if (category != "myquestion") {
					this.headerLabel.Text = tabText + "问答";
				} else {
					this.headerLabel.Text = tabText;
				}
				this.ListItems.Clear ();
				this.IsBusy = true;
				await ListItems.LoadMore (category, String.Empty);
				this.IsBusy = false;
			}
			// Runs on every branch; for "askquestion" no tab matches, so all four tabs show white.
			this.setTabBackgroundColor ();
		}

		public async void Switch2Askquestion(Object sender, EventArgs args){
			QuestionDetailPage.category = "askquestion";	
			await ShowCategory (String.Empty);
		}
		public async void ResetController(){
			QuestionDetailPage.category = "recommend";


			await ShowCategory (String.Empty);

		}

		public async void GotoMessages(object sender, EventArgs args){


			await Navigation.PushAsync(new norteRa.Message.MessageDetailPage());

		}

		 /// <summary>
		 /// Highlights the one tab whose category equals the static field in blue with white text
		 /// and draws the rest white with blue text; "search" highlights none.
		 /// </summary>
		 void setTabBackgroundColor(){ 
			var white=Color.White;
			var blue=Color.FromHex ("#00A1E9");
			if (QuestionDetailPage.category == "recommend") {
				categoryTab1.BackgroundColor = blue;
				categoryTab1.TextColor = Color.White;
			} else {
				categoryTab1.BackgroundColor = white;
				categoryTab1.TextColor = blue;
			}

			if (QuestionDetailPage.category == "latest") {
				categoryTab2.BackgroundColor = blue;
				categoryTab2.TextColor = Color.White;
			} else {
				categoryTab2.BackgroundColor = white;
				categoryTab2.TextColor = blue;
			}
			if (QuestionDetailPage.category == "reward") {
				categoryTab3.BackgroundColor = blue;
				categoryTab3.TextColor = Color.White;
			} else {
				categoryTab3.BackgroundColor = white;
				categoryTab3.TextColor = blue;
			}
			if (QuestionDetailPage.category == "myquestion") {
				categoryTab4.BackgroundColor = blue;
				categoryTab4.TextColor = Color.White;
			} else {
				categoryTab4.BackgroundColor = white;
				categoryTab4.TextColor = blue;
			}
			
		}


		public void SetInitialQuestions(string mode, List<YQuestion> qs)
		{
			this.Mode = mode;
			this.ListItems.Clear ();
			foreach (var q in qs) {
				this.ListItems.Add (q);
			}
			// Called once after every item is added, not once per item.
			this.ListItems.NotifyChanges ();
		}


	}
}
