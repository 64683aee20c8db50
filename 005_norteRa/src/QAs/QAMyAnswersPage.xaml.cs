/*
 * Shows the user's answers in a list that loads further pages on an upward swipe once the last row
 * is visible. Appearing and disappearing events keep lastVisible in step with the last loaded
 * answer. Tapping a row fetches its question and opens it.
 */
using System;

using Xamarin.Forms;
using MR.Gestures;
using XLabs.Ioc;

using fenmeRen.Config;
using fenmeRen.Model;
using fenmeRen.Controller;


namespace norteRa.QAs
{
	public partial class QAMyAnswersPage : Xamarin.Forms.ContentPage
	{
		/// <summary>
		/// True while the currently last loaded answer is on screen; appending a page changes which
		/// item is last.
		/// </summary>
		bool lastVisible = false;

		public QAMyAnswersPageMVVM mvvm { get; set; } = new QAMyAnswersPageMVVM();

		public QAMyAnswersPage ()
		{
			InitializeComponent ();
			listView.ItemAppearing += OnItemAppearing;
			listView.ItemDisappearing += OnItemDisappearing;
			loadAnswers();
		}

		async void loadAnswers() 
		{
			await mvvm.LoadMore ();

			// The page itself becomes the binding context, set only after the first page has
			// arrived.
			BindingContext = this;
		}

		void Cell_Swiped(object sender, SwipeEventArgs e)
		{
			// Loads more only when the last row is on screen and the previous page came back full;
			// hasMore stays false until this page comes, so a second swipe meanwhile loads nothing.
			if (e.Direction == Direction.Up && lastVisible && mvvm.hasMore) {
				mvvm.hasMore = false;
				mvvm.LoadMore ();
			}
		}

		async public void QuestionTapped (object sender, EventArgs args) {
			YAnswer answer = (YAnswer)listView.SelectedItem;
			// The answer holds only the question's id, so the full question is fetched before
			// navigating.
			YQuestion question = await QuestionController.GetInstance().GetQuestion (answer.QuestionId);
			await Navigation.PushAsync (new ViewQuestionPage (question));
		}
			
		async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e) 
		{
			try {
				YAnswer item = (YAnswer)e.Item;
				// Compares by reference with the last item. On an empty list the index is -1, the
				// throw is caught and the flag keeps its value.
				if (item == mvvm [mvvm.Count - 1]) {
					this.lastVisible = true;
				}
			} catch (Exception) {
			}
		}

		async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e) 
		{
			try {
				YAnswer item = (YAnswer)e.Item;
				if (item == mvvm [mvvm.Count - 1]) {
					this.lastVisible = false;
				}
			} catch (Exception) {
			}
		}
	}
}
