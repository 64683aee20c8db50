/*
 * Shows recommended friends, either fetched from the server for the current session user or taken
 * from a list passed in, and lets the user send friend requests. LoadData and SearchFriends
 * rebuild each friend's Name and flag it Added when its id is in the controller's list of sent
 * requests. That list is also appended to here after a request succeeds, whether sent from a row
 * button or from the detail page. A command bound to the page maps view names to navigation or a
 * reload. Item appearing and disappearing handlers keep a flag telling whether the last list item
 * is on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using fenmeRen.Controller;
using fenmeRen.Model;
namespace norteRa.Friends
{
    public partial class RecommendedFriendPage : ContentPage
    {
        /// <summary>
        /// True while the last entry of MyFriends is on screen: set when it appears and cleared
        /// when it disappears.
        /// </summary>
        private bool lastVisible;
        /// <summary>
        /// Session user read once at construction; its Id selects whose recommendations are
        /// fetched.
        /// </summary>
        private YUser me;
        public RecommendedFriendPage()
        {
            // Created before InitializeComponent, and BindingContext is set to the page itself, so
            // markup bindings resolve against MyFriends and ViewFriendsCommand.
            this.MyFriends = new FriendList();
            InitializeComponent();
            this.ViewFriendsCommand = new Command<string>((t) =>
            {
                ShowFriends(t);
            });
            BindingContext = this;
            listView.ItemAppearing += OnItemAppearing;
            listView.ItemDisappearing += OnItemDisappearing;
            category = "system";
            this.me = SessionController.GetInstance().CurrentUser;
            // Runs after me is set because the fetch reads me.Id; it is not awaited, so the
            // constructor returns before the list fills.
            SearchFriends(null,null);
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but shows the given list instead of
        /// fetching.
        /// </summary>
        public RecommendedFriendPage(List<YFriend> users)
        {
            this.MyFriends = new FriendList();
            InitializeComponent();
            this.ViewFriendsCommand = new Command<string>((t) =>
            {
                ShowFriends(t);
            });
            BindingContext = this;
            listView.ItemAppearing += OnItemAppearing;
            listView.ItemDisappearing += OnItemDisappearing;
            category = "system";
            this.me = SessionController.GetInstance().CurrentUser;
            LoadData(users);
        }

        public FriendList MyFriends
        {
            get;
            set;
        }

        public string category
        {
            get;
            set;
        }

        public System.Windows.Input.ICommand ViewFriendsCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The invite, recommend, search and system names push a MyFriendPage with that name;
        /// searchconsultant sets category to search and reloads this page's recommendations; any
        /// other name does nothing.
        /// </summary>
        public void ShowFriends(string viewname)
        {
            if (viewname == "invite")
            {
                Navigation.PushAsync(new MyFriendPage("invite"));
            }
            else if (viewname == "searchconsultant")
            {
                category = "search";
                SearchFriends(null, null);
            }
            else if (viewname == "recommend")
            {
                Navigation.PushAsync(new MyFriendPage("recommend"));
            }
            else if (viewname == "search")
            {
                Navigation.PushAsync(new MyFriendPage("search"));
            }
            else if (viewname == "system")
            {
                category = "system";
                Navigation.PushAsync(new MyFriendPage("system"));
            }
        }


        /// <summary>
        /// Replaces the list contents with the given friends; an empty list shows the header
        /// instead of rows.
        /// </summary>
        public async void LoadData(List<YFriend> friends)
        {
            MyFriends.Clear();
            foreach(YFriend friend in friends)
            {
                friend.Name = SolnenexUtil.FullName(friend.FirstName, friend.LastName);

                //Fix 找到已发出的申请好友
                List<int> ids = FriendController.GetInstance().GetFriendRequestSent();
                // With sent ids [3, 7], a friend with Id 7 is flagged Added; with no sent ids, no
                // friend is flagged.
                if(ids.Count >0 && ids.Contains(friend.Id))
                {
                    friend.Added = true;
                }

                MyFriends.Add(friend);
            }
            if (friends.Count == 0)
            {
               listViewHeader.IsVisible = true;
            }
            else
            {
                listViewHeader.IsVisible = false;
            }

            // Called once, after every friend has been added.
            MyFriends.NotifyChanges();
        }

        /// <summary>
        /// Has an event-handler signature so it can also be wired to an event; the list is cleared
        /// before the await, so it stays empty while the request runs.
        /// </summary>
        public async void SearchFriends(object sender,EventArgs args)
        {
            MyFriends.Clear();
            // The header is shown only when this comes back empty.
            List<YFriend> friends = await FriendController.GetInstance().GetRecommendedFriendsByUserId(me.Id);
            if (friends.Count == 0)
            {
                listViewHeader.IsVisible = true;
            }
            else
            {
                listViewHeader.IsVisible = false;
            }

            foreach (YFriend friend in friends)
            {
                friend.Name = SolnenexUtil.FullName(friend.FirstName, friend.LastName);

                //Fix 找到已发出的申请好友
                List<int> ids = FriendController.GetInstance().GetFriendRequestSent();
                if (ids.Count > 0 && ids.Contains(friend.Id))
                {
                    friend.Added = true;
                }

                MyFriends.Add(friend);
            }
            MyFriends.NotifyChanges();
        }

        /// <summary>
        /// Subscribing HandleFriendAdded before pushing means a request sent on the detail page
        /// also marks the same friend in this list.
        /// </summary>
        public async void ItemTapped(object sender, EventArgs args)
        {
            YFriend myfriend = (YFriend)listView.SelectedItem;
            RecommendedFriendDetailPage detail = new RecommendedFriendDetailPage(myfriend);
            detail.AddSucceeded += HandleFriendAdded;
            await this.Navigation.PushAsync(detail);
        }

        void Cell_Swiped(object sender, MR.Gestures.SwipeEventArgs e)
        {

        }

        private async void AddFriend(object sender, EventArgs args)
        {
            var button = (Button)sender;
            // The friend for this row comes from the button's CommandParameter.
            YFriend friend = (YFriend)button.CommandParameter;
            // Already requested: the button is only disabled and shown as sent, and no new request
            // goes out.
            if (FriendController.GetInstance().GetFriendRequestSent().Contains(friend.Id))
            {
                button.IsEnabled = false;
                button.Image = "button_Sent_Narrow.png";
                return;
            }

            // The request is built as a YFriend going from the current user to the tapped friend,
            // with a UTC time and ADD status.
            YFriend request = new YFriend();
            request.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            request.ToUserId = friend.Id;
            request.CreatedDate = DateTime.UtcNow;
            request.Status = (int)FriendStatus.ADD;

            // A failed request (-1 or an error) is told and not marked, so the user may try again.
            int rtn = -1;
            // Any exception leaves rtn at -1, so it is handled like a -1 return.
            try { rtn = await FriendController.GetInstance().SendFriendRequest(request); } catch (Exception) { }
            if (rtn == -1)
            {
                await this.DisplayAlert("添加好友", "好友请求发送失败，请稍后再试", "关闭");
                return;
            }
            // Recording the id in the shared sent list makes later loads flag this friend and
            // later taps stop before sending.
            FriendController.GetInstance().GetFriendRequestSent().Add(friend.Id);
            await this.DisplayAlert("添加好友", "您的好友请求已发出", "关闭");
            button.Image = "button_Sent_Narrow.png";
            button.IsEnabled = false;

            // Every entry with a matching id is flagged, not only the first.
            foreach (YFriend f in this.MyFriends)
            {
                if (f.Id == friend.Id)
                {
                    f.Added = true;
                }
            }

            MyFriends.NotifyChanges();
        }

        /// <summary>
        /// Appends a fresh fetch for me.Id without clearing the list; entries added here get no
        /// Name or Added update.
        /// </summary>
        private async void LoadMore()
        {
            List<YFriend> friends = await FriendController.GetInstance().GetRecommendedFriendsByUserId(me.Id);
            foreach (YFriend friend in friends)
            {
                MyFriends.Add(friend);
            }

            MyFriends.NotifyChanges();
        }

        private bool hasMore = true;

        private async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
        {
            var friend = (YFriend)e.Item;

            // An empty list returns early, so the index Count - 1 is never -1.
            if (MyFriends.Count < 1)
                return;

            //last one appearing
            if (friend == MyFriends[MyFriends.Count - 1])
                lastVisible = true;
        }

        /// <summary>
        /// Counterpart of OnItemAppearing: lastVisible is cleared when the last entry leaves the
        /// screen.
        /// </summary>
        private async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
        {
            var friend = (YFriend)e.Item;

            if (MyFriends.Count < 1)
                return;

            if (friend == MyFriends[MyFriends.Count - 1])
                lastVisible = false;
        }

        /// <summary>
        /// Raised by the detail page after its request succeeds; records the id as sent and flags
        /// matching entries, as AddFriend does for row buttons.
        /// </summary>
        private async void HandleFriendAdded(object sender, AddEventArgs e)
        {
            FriendController.GetInstance().GetFriendRequestSent().Add(e.AddedFriend.Id);

            foreach (YFriend f in this.MyFriends)
            {
                if (f.Id == e.AddedFriend.Id)
                {
                    f.Added = true;
                }
            }

            MyFriends.NotifyChanges();
        }
    }
}
