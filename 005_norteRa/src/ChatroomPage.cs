/*
 * Chat room page keeping the chat log, user and avatar passed to its constructor in settable
 * properties. It hides the navigation bar every time it appears and leaves back-button handling to
 * the platform.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Autofac;
using fenmeRen.Chat;
using fenmeRen.Model;
using fenmeRen.Controller;
using Newtonsoft.Json;
using XLabs.Ioc;
using XLabs.Platform.Device;
using XLabs.Platform.Services.Media;
using norteRa.SqliteDb;
using FFImageLoading.Forms;
using fenmeRen.Utils;

namespace norteRa
{
    public partial class ChatroomPage : ContentPage
    {

        public ChatroomPage(YChatLog chatLog,YUser user,UserAvatar avatar)
        {
            ChatLog = chatLog;
            User = user;
            Avatar = avatar;
        }

        public YChatLog ChatLog { get; set; }
        public YUser User { get; set; }
        public UserAvatar Avatar { get; set; }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the default back navigation go ahead instead of cancelling it.
            return false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
