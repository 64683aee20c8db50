/*
 * Shows chat image bytes in a modal page that CloseWin dismisses by popping the modal stack.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace norteRa.Chatroom
{
    public partial class ChatImageMsgItemPageTest : ContentPage
    {
        public ChatImageMsgItemPageTest (byte[] imageByteArray)
        {
            InitializeComponent ();
            // The factory wraps the same array in a new MemoryStream each time it is called.
            chatPicture.Source = ImageSource.FromStream (() => new MemoryStream (imageByteArray));
        }
        public async void CloseWin (object sender, EventArgs e)
        {
            await Navigation.PopModalAsync ();
        }
    }
}
