using XLabs.Data;

using fenmeRen.Chat;

namespace norteRa.Chatroom
{
	/// <summary>
	/// Bindable state of a consulting chat room: the room it was opened for.
	/// </summary>
	public class ChatroomPageMvvm : ObservableObject{
		public ChatroomPageMvvm (SolnenexClientRoomInfo info)
		{
			Info = info;
		}

		public SolnenexClientRoomInfo Info{ get; private set; }
	}
}
