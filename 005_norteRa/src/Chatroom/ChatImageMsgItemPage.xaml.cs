/*
 * Modal page showing an image built from a byte array. CloseWin removes it with PopModalAsync, so
 * the page must be pushed modally.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;

namespace norteRa.Chatroom
{
    public partial class ChatImageMsgItemPage : ContentPage
    {

        public ChatImageMsgItemPage(byte[] imageByteArray)
        {
            InitializeComponent();
            // The factory makes a new MemoryStream over the same array each time the image source
            // asks for a stream, so no stream is shared between loads.
            chatPicture.Source = ImageSource.FromStream(() =>
            {
                return new MemoryStream(imageByteArray);
            });
        }

        async public void CloseWin(object sender, EventArgs e)
        {
            await this.Navigation.PopModalAsync();
        }
    }
}
