using Xamarin.Forms;

namespace norteRa.Chatroom.Consulting
{
	/// <summary>
	/// The chat room a consultant opens from the waiting room (ConsultingListener.OpenChatRoom);
	/// its BindingContext is the room's ChatroomPageMvvm.
	/// </summary>
	public class ConsultingChatroomPage : ContentPage
	{
	}
}
