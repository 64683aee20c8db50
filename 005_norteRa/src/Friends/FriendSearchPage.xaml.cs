/*
 * Lets the user search for friends by keyword and opens RecommendedFriendPage with the matches.
 * FriendSearchViewMode holds the busy flag, list visibility, error text, search text and paging
 * fields, and notifies bindings when they change. FriendSearchPage creates that view model, loads
 * its XAML and binds to it. SearchFriends reads the searchText control directly and asks
 * FriendController for the first 20 matches for the current user's id and type. It then either
 * shows a no-results error or pushes the result page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen.Model;
using fenmeRen.Controller;

namespace norteRa.Friends
{	
    /// <summary>
    /// View model for the search screen; the property setters below store the value and raise a
    /// change notification for bindings.
    /// </summary>
    public class FriendSearchViewMode : XLabs.Data.ObservableObject
    {
        public FriendSearchViewMode() { }

        private bool _isBusy;
        private string _searchText;
        /// <summary>
        /// Paging state: the offset into the results and the page size, which defaults to 20;
        /// LoadData sets the offset back to 0 when a new search starts.
        /// </summary>
        private int _offSet;
        private int _pageSize = 20;

        public bool isShowListView { get; set; }
        public string errors { get; set; }
        
        public ObservableCollection<string> Tags { get; set; }
        public FriendList MyFriends { get; set; }
        public Command TapPictureCommand { get; set; }
        
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged(() => IsBusy);
            }
        }
        public bool IsShowListView
        {
            get { return isShowListView; }
            set
            {
                isShowListView = value;
                NotifyPropertyChanged(() => IsShowListView);
            }
        }
        public string Errors
        {
            get { return errors; }
            set
            {
                errors = value;
                NotifyPropertyChanged(() => Errors);
            }
        }

        /// <summary>
        /// Unlike the other setters, this one notifies only when the text actually changes, so
        /// assigning the same string raises no event.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (_searchText != value)
                {
                    _searchText = value;
                    NotifyPropertyChanged(() => SearchText);
                }
            }
        }

        public void NotifyQuestionUpdated()
        {
        }

        /// <summary>
        /// If IsBusy is already set, the method returns at once, so a call made while a load is
        /// running does nothing; otherwise the flag is raised and lowered around the work.
        /// </summary>
        public void LoadData(bool isSearch = false)
        {
          
            if (IsBusy)
                return;
            IsBusy = true;

            if (isSearch)
            {
                _offSet = 0;
            }
            
            IsBusy = false;

        }
    }

    public partial class FriendSearchPage : ContentPage
	{
        YUser sendee = new YUser();
        public FriendSearchViewMode mvvm { get; set; }
        public event EventHandler SendSucceeded;
        public event EventHandler SendFailed;

        public FriendSearchPage () 
		{		  	
            // The page starts with the result list hidden, an empty FriendList and no error text.
            mvvm = new FriendSearchViewMode()
            {
                Errors = string.Empty,
                IsBusy = false,
                IsShowListView = false,
                MyFriends = new FriendList()
            };

            Title = "好友搜索";

            InitializeComponent();

            BindingContext = mvvm;	
		}

        void OnSendSucceeded()
        {
            if (this.SendSucceeded != null)
            {
                SendSucceeded(this, EventArgs.Empty);
            }
        }

        void OnSendFailed()
        {
            if (this.SendFailed != null)
            {
                SendFailed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears the error text and raises SendSucceeded to any subscribers.
        /// </summary>
        public async void OnSubmitButtonClicked(object sender, EventArgs args)
        {
            mvvm.Errors = string.Empty;

            OnSendSucceeded();
        }

        public async void SearchFriends(object sender, EventArgs args)
        {
            mvvm.Errors = string.Empty;

            // An empty or null search box leaves the page unchanged, and the busy flag is never
            // raised.
            if (!string.IsNullOrEmpty(searchText.Text))
            {
                mvvm.IsBusy = true;

                YUser user = SessionController.GetInstance().CurrentUser;
                // The offset 0 and count 20 are passed as literals here, so only the first 20
                // matches are fetched.
                List<YFriend> friends = await FriendController.GetInstance().SearchFriendsByKeyword(user.Id, searchText.Text, user.UserType,  0, 20);
                // The busy flag is lowered before the result is checked, so both branches leave
                // the indicator off.
                mvvm.IsBusy = false;

                // An empty list keeps the user on this page with an error message; any matches are
                // shown on a newly pushed RecommendedFriendPage.
                if (friends.Count == 0)
                {    
                    mvvm.Errors = "No results found";
                    return;
                }
               
                await this.Navigation.PushAsync(new RecommendedFriendPage(friends));
            }
        }
    }
}
