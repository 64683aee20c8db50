/*
 * Lists the current user's pending friend requests and lets the user accept them or open a detail
 * page. The constructor fills MyFriends through LoadFriends. An upward swipe calls LoadMore only
 * while the last row is visible and more requests may remain; the appearing and disappearing
 * handlers keep lastVisible, and LoadMore keeps hasMore. An accepted request is removed here, and
 * a rejection comes back from the detail page through RejectSucceeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using fenmeRen.Controller;
using fenmeRen.Model;
using MR.Gestures;
using System.Windows.Input;

namespace norteRa.Friends
{
    public partial class FriendRequestPage : ContentPage
    {
        /// <summary>
        /// True while the list's last row is on screen, and required before a swipe loads more.
        /// </summary>
        bool lastVisible;
        /// <summary>
        /// Must be set before LoadFriends runs, because its Id keys every request fetch.
        /// </summary>
        YUser me;

        public FriendList MyFriends { get; set; }
        /// <summary>
        /// Starts as "system"; LoadMore pages in new requests only for that value.
        /// </summary>
        public string category { get; set; }
		public FriendRequestPage()
		{
			MyFriends = new FriendList();
			InitializeComponent();

			ViewFriendsCommand = new Command<string>(t =>
			{
				ShowFriends(t);
			});
			// The page is its own binding context, so the XAML can bind to MyFriends and
			// ViewFriendsCommand.
			this.BindingContext = this;
			listView.ItemAppearing += OnItemAppearing;
			listView.ItemDisappearing += OnItemDisappearing;
			category = "system";
            me = fenmeRen.Controller.SessionController.GetInstance().CurrentUser;
            LoadFriends(null, null);
        }

		public ICommand ViewFriendsCommand { get; set; }
		/// <summary>
		/// Unknown names do nothing; "searchconsultant" reloads in place, and the other names push
		/// a MyFriendPage.
		/// </summary>
		public void ShowFriends(string viewname)
		{
			if (viewname == "invite")
				this.Navigation.PushAsync(new MyFriendPage("invite"));
			else if (viewname == "searchconsultant")
			{
				// LoadFriends fetches the same requests whatever the category, so this change only
				// stops LoadMore from paging.
				category = "search";
				LoadFriends(null, null);
			}
			else if (viewname == "recommend")
				this.Navigation.PushAsync(new MyFriendPage("recommend"));
			else if (viewname == "search")
				this.Navigation.PushAsync(new MyFriendPage("search"));
			else if (viewname == "system")
			{
				// Setting the category back to "system" lets later swipes page again.
				category = "system";
				this.Navigation.PushAsync(new MyFriendPage("system"));
			}
		}

		public async void LoadFriends(object sender, EventArgs args)
        {

            MyFriends.Clear();

            List<YFriend> list = await fenmeRen.Controller.FriendController.GetInstance().GetMyFriendRequestsByUserId(me.Id);
            foreach (YFriend f in list)
            {
                f.Name = SolnenexUtil.FullName(f.FirstName, f.LastName);
                MyFriends.Add(f);
            }

            // For example, zero fetched requests shows the header, and any request hides it.
            if (list.Count == 0)
            {
                listViewHeader.IsVisible = true;
            }
            else
            {
                listViewHeader.IsVisible = false;
            }

            MyFriends.NotifyChanges();
        }

        public async void ItemTapped(object sender, EventArgs args)
        {
            YFriend f = (YFriend)listView.SelectedItem;
            FriendRequestDetailPage detail = new FriendRequestDetailPage(f);
            // The subscription lets a rejection made on the detail page remove the row here.
            detail.RejectSucceeded += HandleRequestRejected;
            await this.Navigation.PushAsync(detail);
        }
        void Cell_Swiped(object sender, SwipeEventArgs e)
        {
            // All three must hold: an upward swipe, the last row visible, and hasMore not yet
            // cleared.
            if (e.Direction == Direction.Up && lastVisible && hasMore)
            {
                LoadMore();
            }
        }

        async void AddFriend(object sender, EventArgs args)
        {
            Xamarin.Forms.Button button = (Xamarin.Forms.Button)sender;
            YFriend friend = (YFriend)button.CommandParameter;

            //1. tell Sever; a failed accept (-1 or an error) keeps the request listed
            int rtn = -1;
            // Any exception is swallowed and leaves rtn at -1, so the failure alert is shown and
            // the row stays.
            try { rtn = await fenmeRen.Controller.FriendController.GetInstance().AcceptFrienRequest(friend); } catch (Exception) { }
            if (rtn == -1)
            {
                await this.DisplayAlert("出错", "朋友邀请接受失败，请稍后再试", "OK");
                return;
            }
            //2. remove it from the list
            MyFriends.Remove(friend);
            MyFriends.NotifyChanges();
            // Only after a successful accept does the friend move from this list into the
            // controller's new-added list, before its detail page opens.
            FriendController.GetInstance().GetNewAddedFriend().Add(friend);
            await this.DisplayAlert(String.Empty, "好友邀请已接受，给好友发短信", "OK");
            await this.Navigation.PushAsync(new FriendDetailPage(friend));
        }

        async void LoadMore()
        {
            // Only the "system" category pages in more items; other categories just refresh.
            // The requests come as one list: those not shown yet are added, and none new means
            // there are no more.
            if (category == "system")
            {
                List<YFriend> list = await fenmeRen.Controller.FriendController.GetInstance().GetMyFriendRequestsByUserId(me.Id);
                // Filtering by Id: if ids 1 and 2 are shown and 1, 2, 3 arrive, only 3 is added
                // and hasMore stays true; a later fetch that adds none clears it.
                list = list.Where(f => !MyFriends.Any(shown => shown.Id == f.Id)).ToList();
                foreach (YFriend f in list)
                {
                    f.Name = SolnenexUtil.FullName(f.FirstName, f.LastName);
                    MyFriends.Add(f);
                }
                hasMore = list.Count > 0;
            }

            MyFriends.NotifyChanges();
        }

        /// <summary>
        /// Cleared by LoadMore when it finds no request not yet shown.
        /// </summary>
        bool hasMore = true;
        private void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
        {
            var item = (YFriend)e.Item;

            // Guards the index below against an empty list.
            if (MyFriends.Count < 1) { return; }

            // Compares references, so only the same object as the current last row counts.
            if (item == MyFriends[MyFriends.Count - 1])
            {
                lastVisible = true;
            }
        }
        private void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
        {
            var item = (YFriend)e.Item;

            if (MyFriends.Count < 1) { return; }

            if (item == MyFriends[MyFriends.Count - 1])
            {
                lastVisible = false;
            }
        }

        //used when a friend request is rejected
        async void HandleRequestRejected(object sender, RejectEventArgs e)
        {
            // The Contains check skips the removal and refresh when the friend is not listed.
            if (MyFriends.Contains(e.RejectedFriend))
            {
                MyFriends.Remove(e.RejectedFriend);
                MyFriends.NotifyChanges();
            }
        }
    }
}
