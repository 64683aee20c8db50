/*
 * Shows one friend and lets the user view the friend's avatar, send a message or delete the
 * friendship. The constructor fills the view model before InitializeComponent, then binds to it.
 * The tap on Avatar is attached after InitializeComponent, once the named element exists. A
 * confirmed, successful delete raises DeleteSucceeded before the page pops itself, so a subscriber
 * can drop the friend from its own list.
 */
using System;
using fenmeRen.Controller;
using fenmeRen.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen;
using norteRa;
using ImageCircle.Forms.Plugin.Abstractions;

namespace norteRa.Friends
{
    public partial class FriendDetailPage : ContentPage
    {
        FriendDetailPageMVVM mvvm;

        public FriendDetailPage(YFriend friend)
        {
            mvvm = new FriendDetailPageMVVM();
            mvvm.Friend = friend;
            mvvm.ThumbnailAvatar = friend.ThumbnailAvatar;
            InitializeComponent();

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += async (sender, e) =>
            {
                YUser user = SessionController.GetInstance().CurrentUser;

                // A friendship record stores both ends, and the avatar shown is the end that is
                // not the current user. For example, current id 7 with FromUserId 7 and ToUserId
                // 12 gives 12.
                int userId = user.Id == friend.FromUserId ? friend.ToUserId : friend.FromUserId;
                await Navigation.PushModalAsync(new DisplayAvatarPage(userId));
            };

            Avatar.GestureRecognizers.Add(tap);

            BindingContext = mvvm;
        }

        public delegate void FriendDeleteEventHandler(object sender, DeleteEventArgs e);
        public event FriendDeleteEventHandler DeleteSucceeded;

        private void OnDeleteSucceeded(DeleteEventArgs eventArgs)
        {
            // With no subscribers the event is null, so it is not invoked.
            if (DeleteSucceeded != null)
            {
                DeleteSucceeded(this, eventArgs);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }

        public async void SendMessage(object sender, EventArgs args)
        {
            var messagePage = new MessagePage(mvvm.Friend);
            await Navigation.PushAsync(messagePage);
            // The handler is attached after the push completes. When the message page reports a
            // send, HandleSendSucceeded pops the page on top of the stack.
            messagePage.SendSucceeded += HandleSendSucceeded;
        }

        public async void Delete(object sender, EventArgs args)
        {
            bool deleteOK = await DisplayAlert("Delete Friend", "Do you wan't to delete this friend?", "Yes", "No");

            if (deleteOK)
            {
                int result = await FriendController.GetInstance().DeleteFriend(mvvm.Friend.Id);
                // -1 from DeleteFriend counts as failure, and any other value counts as success.
                if (result != -1)
                {
                    OnDeleteSucceeded(new DeleteEventArgs() { FriendDeleted = mvvm.Friend });
                    await Navigation.PopAsync();
                }
                else
                {
                    DisplayAlert("Failed", "Can't delete friend, please try again", "OK");
                }

            }
        }

        private void OnCancelButtonClicked(YConsultant item)
        {
        }

        private async void HandleSendSucceeded(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
