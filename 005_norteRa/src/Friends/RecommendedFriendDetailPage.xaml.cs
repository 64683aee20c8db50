/*
 * Shows one recommended friend and lets the current user send that friend a request. The
 * constructor copies the YFriend into the view model and makes a tap on the Avatar element open
 * DisplayAvatarPage modally for the other party. It then binds the view model and marks the action
 * as already sent if FriendController's sent-request collection holds the friend's Id.
 * SendFriendRequest checks the same collection to avoid repeating a request. Otherwise it builds a
 * new request from the current user to the friend, and on success updates the label and raises
 * AddSucceeded with the friend.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen.Controller;
using fenmeRen.Model;

namespace norteRa.Friends
{	
	public partial class RecommendedFriendDetailPage : ContentPage
	{
        RecommendedFriendDetailPageMVVM mvvm;
        public RecommendedFriendDetailPage(YFriend friend)
		{
            mvvm = new RecommendedFriendDetailPageMVVM();
            mvvm.Friend = friend;
            // The thumbnail is copied onto the view model as its own property, separate from
            // Friend.
            mvvm.ThumbnailAvatar = friend.ThumbnailAvatar;

			InitializeComponent ();
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += async (sender, e) =>
            {
                YUser user = SessionController.GetInstance().CurrentUser;
                // The id shown is whichever side of the friendship is not the current user; for
                // example, with user 7, FromUserId 7 and ToUserId 12, the avatar for 12 opens. The
                // user is read at tap time, not at page creation.
                int userId = user.Id == friend.FromUserId ? friend.ToUserId : friend.FromUserId;
                await Navigation.PushModalAsync(new DisplayAvatarPage(userId));
            };
            this.Avatar.GestureRecognizers.Add(tap);
            
            BindingContext = mvvm;	
            // Checking at load makes a request sent earlier show as already sent before the user
            // taps anything.
            if (FriendController.GetInstance().GetFriendRequestSent().Contains(mvvm.Friend.Id))
            {
                mvvm.Action = "请求已发出";
            }
        }

        /// <summary>
        /// AddSucceeded handlers receive an AddEventArgs whose AddedFriend is the friend shown on
        /// this page.
        /// </summary>
        public delegate void AddEventHandler(object sender, AddEventArgs e);

        public event AddEventHandler AddSucceeded;
        void OnAddSucceeded(AddEventArgs eventArgs)
        {
            if (AddSucceeded != null)
            {
                AddSucceeded(this, eventArgs);
            }
        }

        public async void SendFriendRequest(object sender, EventArgs args)
        {
            // A repeated tap for a friend already in the sent collection only resets the label; no
            // second request is sent.
            if (FriendController.GetInstance().GetFriendRequestSent().Contains(mvvm.Friend.Id))
            {
                mvvm.Action = "请求已发出";
            }
            else
            { 
                YFriend request = new YFriend();
                request.FromUserId = SessionController.GetInstance().CurrentUser.Id;
                // The request's target is the Id of the displayed friend record.
                request.ToUserId = mvvm.Friend.Id;
                request.CreatedDate = DateTime.UtcNow;
                request.Status = (int)FriendStatus.ADD;
                // Status 1 is set on every new request; the label and AddSucceeded follow only
                // once the request is sent, so a failure (-1 or an error) leaves both unchanged.
                int rtn = -1;
                try { rtn = await FriendController.GetInstance().SendFriendRequest(request); } catch (Exception) { }
                if (rtn == -1)
                {
                    await this.DisplayAlert("添加好友", "好友请求发送失败，请稍后再试", "关闭");
                    return;
                }

                mvvm.Action = "请求已发出";
                OnAddSucceeded(new AddEventArgs() { AddedFriend = mvvm.Friend });
            }
        }
        private void OnCancelButtonClicked(YConsultant item)
        {
        }

        /// <summary>
        /// Pops this page off the navigation stack; it has the EventHandler signature, so it can be
        /// attached to events of that type.
        /// </summary>
        async void HandleSendSucceeded(object sender, EventArgs e)
        {
            await this.Navigation.PopAsync();
        }
    }
}
