/*
 * Runs a home page with an image carousel that turns on a timer and a list of questions that can
 * be searched and paged. The constructor fills eleven carousel entries, gets a timer from the
 * dependency service and loads the first page of hot questions. The timer moves the carousel
 * forward one step at a time. A left or right swipe moves it by hand and sets a flag that makes
 * the next tick do nothing. The timer starts in OnAppearing and stops in OnDisappearing. Paging
 * depends on OnItemAppearing and OnItemDisappearing tracking whether the last row is on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace norteRa.Home
{
	using Xamarin.Forms;
	using MR.Gestures;
	using fenmeRen.Controller;
	using fenmeRen.Config;
	using fenmeRen.Model;
	using norteRa.QAs;
	using AdvancedTimer.Forms.Plugin;
	using AdvancedTimer.Forms.Plugin.Abstractions;
    public partial class QuestionHomePage : Xamarin.Forms.ContentPage
    {
		/// <summary>
		/// Holds the carousel entries, the selected entry and the queried questions. It becomes the
		/// BindingContext only at the end of pullQuestions.
		/// </summary>
		private QuestionHomePageMVVM mvvm;
		private bool lastVisible;

		IAdvancedTimer timer;
        /// <summary>
        /// Index into CarouselConsultants. The wrap logic in timerElapsed and CarouselImage_Swiped
        /// keeps it in 0..Count-1.
        /// </summary>
        int carouselNo = 0;
        /// <summary>
        /// Set by a manual swipe so that the next timer tick does not move the carousel again
        /// straight after the user did.
        /// </summary>
        bool skipOne;

		public QuestionHomePage ()
		{
			mvvm = new QuestionHomePageMVVM ();
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel01.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel02.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel03.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel04.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel05.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel06.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel07.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel08.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel09.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel10.png" });
			mvvm.CarouselConsultants.Add (new CarouselConsultant { PhotoImage = "Carousel11.png" });

            
			// The first entry is selected here, which matches carouselNo starting at 0.
			mvvm.SelectedConsultant = mvvm.CarouselConsultants [0];
			InitializeComponent ();
			Title = "首页";
			Xamarin.Forms.NavigationPage.SetHasNavigationBar (this, false);
            SizeChanged += (sender, e) =>
            {
                
            };

            // The constructor throws if no platform implementation of IAdvancedTimer is
            // registered.
            timer = DependencyService.Get<IAdvancedTimer>();
            if(timer == null)
            {
                throw new Exception("Cannot initialize timer");
            }

			// Sets the timer to a 5000 ms interval with timerElapsed as its handler. The timer is
			// started later, in OnAppearing.
			timer.InitTimer(5000, timerElapsed, true);
			pullQuestions ();
		}

		public string Mode {
			get;
			set;
		}

		/// <summary>
		/// Clears the search box and the results, then reloads the hot list from offset 0.
		/// </summary>
		public void resetPage() {
			searchText.Text = String.Empty;
			mvvm.QueriedQuestions.Clear ();
			pullQuestions ();
		}

		/// <summary>
		/// Loads offset 0 with AppConfig.PageSize rows. A null result adds nothing, and a failure
		/// shows an alert. In both cases the panel is hidden and the binding is set afterwards.
		/// </summary>
		private async void pullQuestions() {
			IsBusy = true;
			this.progressPanel.IsVisible = true;

			try{
				List<YQuestion> questions = await QuestionController.GetInstance ().GetHotQuestions (0, AppConfig.PageSize);

				if (questions != null) {
					foreach (var q in questions) {
						mvvm.QueriedQuestions.Add (q);
					}
				}
			} 
			catch (Exception ex) {
				DisplayAlert("失败", "不能连接服务器", "OK");
			} 

			this.progressPanel.IsVisible = false;

			this.BindingContext = mvvm;
			IsBusy = false;
		}

        /// <summary>
        /// Moves forward one entry and wraps around. With 11 entries, index 10 goes to 11 and then
        /// resets to 0.
        /// </summary>
        public void timerElapsed(object sender, EventArgs e) {
            if(skipOne == true)
            {
                skipOne = false;
                return;
            }
            carouselNo++;
            if (carouselNo > (mvvm.CarouselConsultants.Count - 1))
            {
                carouselNo = 0;
            }
			mvvm.SelectedConsultant = mvvm.CarouselConsultants[carouselNo];
			mvvm.NotifyConsultantChanged();
		}
            

		/// <summary>
		/// Width is used only once the page has a measured size.
		/// </summary>
		protected async override void OnAppearing() {
			base.OnAppearing ();
            if(this.Width>0)
            {
                this.searchText.WidthRequest = this.Width-20;
            }
			// The check stops a return to this page from starting the timer a second time.
			if (timer.IsTimerEnabled == false) {
				timer.StartTimer ();
			}
		}

		public async void GotoMessages(object sender, EventArgs args) {
			await Navigation.PushAsync (new norteRa.Message.MessageDetailPage ());
		}

		public async void GotoRegister(object sender, EventArgs args) {
			await Navigation.PushAsync (new norteRa.MyAccount.ConsultantApplicationPage ());
		}

		/// <summary>
		/// A new search replaces the current results and starts again from offset 0.
		/// </summary>
		public async void SearchQuestions(object sender, EventArgs args) {
			var stext = searchText.Text;
            mvvm.QueriedQuestions.Clear();
			await FillQuestions (stext, 0, AppConfig.PageSize);
		}

        private async Task FillQuestions(string stext, int ifrom, int isize)
        {
            List<YQuestion> questions = await QuestionController.GetInstance().SearchQuestions(stext, ifrom, isize);
            // A short page marks the end of the results. For example, if 10 rows are asked for and
            // 7 come back, hasMore is false; a full page of 10 leaves it true.
            if (questions.Count < isize)
            {
                this.hasMore = false;
            }
            else
            {
                this.hasMore = true;
            }
            foreach (var q in questions)
            {
                mvvm.QueriedQuestions.Add(q);
            }
			mvvm.QueriedQuestions = mvvm.QueriedQuestions;
            
        }


		private bool hasMore = true;
		private async void Cell_Swiped(object sender, MR.Gestures.SwipeEventArgs e)
        {
			// Loads the next page only when the last row is on screen and the previous page came
			// back full. The offset is the current row count, so after two pages of 5 the request
			// starts at 10. hasMore stays false until that page comes, so a second swipe meanwhile
			// loads nothing.
			if (e.Direction == MR.Gestures.Direction.Up && lastVisible && hasMore) {
				hasMore = false;
				await FillQuestions (this.searchText.Text, this.mvvm.QueriedQuestions.Count, AppConfig.PageSize);
			}
        }

		private async void CarouselImage_Swiped(object sender, MR.Gestures.SwipeEventArgs e)
		{
            // Left goes back one entry and Right goes forward one. Any other direction changes
            // nothing.
            if (e.Direction == Direction.Left)
            {
                carouselNo--;
                skipOne = true;
            }else if (e.Direction == Direction.Right)
            {
                carouselNo++;
                skipOne = true;
            }
            if (skipOne)
            {
                if (carouselNo > (mvvm.CarouselConsultants.Count - 1))
                {
                    carouselNo = 0;
                }
                // Wraps backwards. With 11 entries, a left swipe from index 0 gives -1, which
                // becomes 10.
                if (carouselNo < 0)
                {
                    carouselNo = mvvm.CarouselConsultants.Count - 1;
                }
                mvvm.SelectedConsultant = mvvm.CarouselConsultants[carouselNo];
                mvvm.NotifyConsultantChanged();
            }
           
		}

		public async void QuestionTapped(object sender, EventArgs args){
			// Opens the row that is currently selected in the list.
			YQuestion question = (YQuestion)listView.SelectedItem;
            await Navigation.PushAsync(new QAs.ViewQuestionPage(question));
		}

        private async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
        {
            YQuestion item = (YQuestion)e.Item;
            // The check compares references with whatever item is last at the moment the event
            // fires.
            if(item == mvvm.QueriedQuestions[mvvm.QueriedQuestions.Count - 1])
            {
                lastVisible = true;
            }
        }

        private async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
        {
            YQuestion item = (YQuestion)e.Item;
            if (item == mvvm.QueriedQuestions[mvvm.QueriedQuestions.Count - 1])
            {
                lastVisible = false;
            }
        }

        protected async override void OnDisappearing() {
			// Stops the timer so the carousel does not keep moving while the page is hidden.
			if (timer!=null && timer.IsTimerEnabled) {
				timer.StopTimer ();
			}
		}

    }
}
