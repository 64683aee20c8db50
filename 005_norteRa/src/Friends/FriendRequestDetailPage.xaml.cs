/*
 * Shows one pending friend request through a view model that holds the request and its avatar, and
 * lets the user view the other person's avatar, accept or reject the request. Accepting notifies
 * friend-request listeners and opens the friend's detail page. Rejecting raises RejectSucceeded
 * and pops back to the caller. The tab handlers only record which tab index is current.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen.Controller;
using fenmeRen.Model;

namespace norteRa.Friends
{
    public partial class FriendRequestDetailPage : ContentPage
    {
        /// <summary>
        /// Subscribers get the rejected request in the event args, so the opening page can update
        /// its own list.
        /// </summary>
        public delegate void RequestRejectEventHandler(object sender, RejectEventArgs e);
        public event RequestRejectEventHandler RejectSucceeded;

        private FriendRequestDetailPageMVVM mvvm;

        public FriendRequestDetailPage(YFriend friend)
        {
            // The view model is filled before InitializeComponent, and BindingContext is set only
            // at the end of the constructor.
            mvvm = new FriendRequestDetailPageMVVM();
            mvvm.Friend = friend;
            mvvm.ThumbnailAvatar = friend.ThumbnailAvatar;
            InitializeComponent();
			TapGestureRecognizer avatarTap = new TapGestureRecognizer();
			avatarTap.Tapped += async (sender, e) => 
			{
				YUser user = SessionController.GetInstance().CurrentUser;
				// The avatar shown is whichever side of the request is not the current user. For
				// example, if the current user is 5, FromUserId is 5 and ToUserId is 9, it opens
				// 9.
				int friendUserId = (user.Id == friend.FromUserId) ? friend.ToUserId : friend.FromUserId;
				await this.Navigation.PushModalAsync(new DisplayAvatarPage(friendUserId));
			};
			Avatar.GestureRecognizers.Add(avatarTap);
            BindingContext = mvvm;
        }

        private void OnRejectSucceeded(RejectEventArgs eventArgs)
        {
            // The null check avoids an exception when nobody has subscribed.
            if (RejectSucceeded != null)
                RejectSucceeded(this, eventArgs);
        }

        public void ShowDetails(object sender, EventArgs args)
        {
            // lasttab holds 0 for details, 1 for activities and 2 for rating, and starts at 0.
            // HideLastTab gets the old index before the new one is stored.
            if (lasttab != 0)
            {
                HideLastTab(lasttab);
                lasttab = 0;
            }
        }
        public void ShowActivities(object sender, EventArgs args)
        {
            if (lasttab != 1)
            {
                HideLastTab(lasttab);
                lasttab = 1;
            }
        }
        public void ShowRating(object sender, EventArgs args)
        {
            if (lasttab != 2)
            {
                HideLastTab(lasttab);
                lasttab = 2;
            }
        }

        public async void AcceptFriendRequest(object sender, EventArgs args)
        {
            // rtn stays -1 when the call throws, so an exception and a -1 result both lead to the
            // error alert.
            int rtn = -1;
            try { rtn = await FriendController.GetInstance().AcceptFrienRequest(mvvm.Friend); } catch (Exception) { }
            if(rtn != -1)                       
            {
                // Listeners are told the request was accepted (true) before the detail page is
                // pushed.
                EventManagerController.Instance.FriendRequestStateChangeEventManager
                                              .NotifyFriendRequestStateListeners(new fenmeRen.Event.FriendRequestStateChangeEvent(mvvm.Friend,true));

                FriendDetailPage friendDetailPage = new FriendDetailPage(mvvm.Friend);
                await this.Navigation.PushAsync(friendDetailPage);
            }
            else
                await this.DisplayAlert("出错", "朋友邀请接受失败，请稍后再试", "OK");
        }
        public async void RejectFriendRequest(object sender, EventArgs args)
        {
            // The event fires and the page pops after the call returns, with no check of its
            // result.
            await FriendController.GetInstance().RejectFrienRequest(mvvm.Friend);
            this.OnRejectSucceeded(new RejectEventArgs { RejectedFriend = mvvm.Friend });
            await this.Navigation.PopAsync();
        }
        public void Cell_ActivitySwiped(object sender, EventArgs args)
        {
        }
        public void ViewActivityDetails(object sender, EventArgs args)
        {
        }
        private void HideLastTab(int lasttab)
        {
        }
        public async void InviteFriend()
        {
            MessagePage messagePage = new MessagePage(mvvm.Friend);    
            await this.Navigation.PushAsync(messagePage);            
        }
        private void OnCancelButtonClicked(YConsultant item)
        {
        }
        /// <summary>
        /// Pops this page after a send succeeds.
        /// </summary>
        private async void HandleSendSucceeded(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
		private int lasttab;
    }
}
