namespace norteRa
{
	public class ConsultingManager
	{
		public norteRa.Chatroom.ConsultingListener ConsultingListener{
			get;
			set;
		}

		/// <summary>
		/// The chat room the listener opened last.
		/// </summary>
		public norteRa.Chatroom.Consulting.ConsultingChatroomPage CurrentChatroom{
			get;
			set;
		}

		/// <summary>
		/// One shared instance is created when the type is first used. The private constructor
		/// prevents any others.
		/// </summary>
		public static ConsultingManager GetInstance()
		{
			return instance;
		}

		static ConsultingManager instance	=	new ConsultingManager();

		ConsultingManager()
		{
		}
	}
}
