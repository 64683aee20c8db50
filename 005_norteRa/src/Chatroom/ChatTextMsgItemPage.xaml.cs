/*
 * Page that loads its XAML, then shows the given text message in its text element.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace norteRa.Chatroom
{
    public partial class ChatTextMsgItemPage : ContentPage
    {

        public ChatTextMsgItemPage(string textMsg)
        {
            InitializeComponent();
            text.Text = textMsg;
        }
    }
}
