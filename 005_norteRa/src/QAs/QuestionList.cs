/*
 * Holds question-list data sources and a small demo page for Xamarin.Forms list views.
 * QuestionList is a list of YQuestion that pages through server results. LoadMore uses the current
 * count as the offset, appends the fetched page, sets hasMore and raises Reset so a bound ListView
 * redraws. ListItem and MyPage form a pull-to-refresh example in which refreshing reverses a
 * string list and signals Reset.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

using fenmeRen.Model;
using fenmeRen.Controller;
using fenmeRen.Config;

using Xamarin.Forms;
using System.Threading.Tasks;



namespace norteRa.QAs
{
	public class QuestionsMMV{
		public QuestionsMMV ()
		{}

		public string Title { get; set; }
		public ObservableCollection<YQuestion> Questions { get; set; }
	}

	/// <summary>
	/// List&lt;string&gt; raises no change events itself, so this class implements
	/// INotifyCollectionChanged and raises Reset by hand after it changes the list.
	/// </summary>
	public class ListItem: List<string>, INotifyCollectionChanged
	{
		public ListItem ()
		{
		}
		public event NotifyCollectionChangedEventHandler CollectionChanged; 

		/// <summary>
		/// Hides List.Reverse with new, so the extra steps run only when it is called through a
		/// ListItem reference, as MyPage's refresh command does.
		/// </summary>
		public new void Reverse ( )
		{
			base.Reverse ();

			// Appends "n" plus a random non-negative int, so the list grows by one item on each
			// refresh, e.g. {a,b,c} becomes {c,b,a,n12345}.
			base.Add ("n" + new Random().Next() );
			if (CollectionChanged != null)
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}

	public class MyPage : ContentPage
	{
		public  MyPage()
		{
			Title = "MyPage";
		}

		/// <summary>
		/// Builds a new list and ListView each time the page appears, so the items are back to a,
		/// b, c whenever the page is shown again.
		/// </summary>
		protected override void OnAppearing()
		{
			ListItem listItems = new ListItem { "a", "b", "c"};

			ListView listView = new ListView {
				ItemsSource = listItems ,

				ItemTemplate = new DataTemplate( () => {
					TextCell textCell = new TextCell ();
					textCell.SetBinding (TextCell.TextProperty, ".");
					return textCell ;
				}
				),
				IsPullToRefreshEnabled = true,

			};

			listView.RefreshCommand = new Command (() => { 
				listItems.Reverse ();
				// Clears the spinner that pull-to-refresh turns on; without this line the
				// indicator keeps showing.
				listView.IsRefreshing = false;
			});



			this.Content= listView;

			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			this.Content = null;
			base.OnDisappearing();
		}

	}

	public class QuestionList:  List<YQuestion>, INotifyCollectionChanged
    {

		public QuestionList ()
		{
		}
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		string _mode = "search" ;
		public bool hasMore;
		/// <summary>
		/// Fetches the next page with Count as the offset, so repeated calls move forward through
		/// the results. With PageSize 20 and 40 items loaded, it requests from 40: a full page of
		/// 20 sets hasMore true, while 7 items set it false.
		/// </summary>
		public async Task LoadMore(string mode, string searchtext="")
		{
			_mode = mode;
			var ret = new List<YQuestion>();

			if (mode != "search")
			{
				ret = await QueryQuestionsByMode(mode, this.Count, AppConfig.PageSize);
			}
			else
			{
				ret = await QuestionController.GetInstance().SearchQuestions(searchtext, this.Count, AppConfig.PageSize);
			}

			// A null result leaves the items and hasMore unchanged, but Reset is still raised
			// below.
			if (ret != null)
			{
				this.AddRange(ret);
				if (ret.Count >= AppConfig.PageSize)
				{
					hasMore = true;
				}
				else
				{
					hasMore = false;
				}
			}

			if ( CollectionChanged != null)
				CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Matches by prefix, so any name starting with "hot" loads hot questions; a name that
		/// matches none returns null.
		/// </summary>
		public static async Task<List<YQuestion>> QueryQuestionsByMode(string pagename, int ifrom, int isize)
		{
			List<YQuestion> ret = null;

			if ( pagename.StartsWith("hot") ) {
				ret = await QuestionController.GetInstance().GetHotQuestions(ifrom, isize);
			} else if (  pagename.StartsWith("recommend")) {
				ret = await QuestionController.GetInstance().GetRecommendedQuestions(ifrom, isize);
			} else if ( pagename.StartsWith("latest")) {
				ret = await QuestionController.GetInstance().GetLatestQuestions(ifrom, isize);
			} else if ( pagename.StartsWith("reward") ) {
				ret = await QuestionController.GetInstance().GetPaidQuestions(ifrom, isize);
			} else if ( pagename.StartsWith("myquestion")) {
				ret = await QuestionController.GetInstance().GetMyQuestions(ifrom, isize);
			}

			return ret;
		}

        /// <summary>
        /// Lets callers that change the list through plain List methods tell bound views to reload.
        /// </summary>
        public void NotifyChanges()
        {
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
