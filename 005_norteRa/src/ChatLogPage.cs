/*
 * Page that keeps the YChatLog passed to its constructor in a settable ChatLog property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen.Model;


namespace norteRa
{
    public partial class ChatLogPage : ContentPage
    {
        public ChatLogPage(YChatLog chatLog)
        {
            ChatLog = chatLog;
        }

        public YChatLog ChatLog { get; set; }
    }
}
