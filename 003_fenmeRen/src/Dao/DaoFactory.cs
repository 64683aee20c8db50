/*
 * Hands out one shared data-access object per interface. Each object is created once, in a static
 * field, when the class is first used, and every getter returns that same object, so any in-memory
 * state it holds is shared by all callers. Most fields hold dummy implementations; the question
 * store is the REST-backed one.
 */
namespace fenmeRen.Dao
{
	public class DaoFactory
	{
		
		private static IChatDao chatdao = new fenmeRen.Dummy.DummyChatDao();
		private static IAppointmentDao appointmentdao = new fenmeRen.Dummy.DummyAppointmentDao();
		
		private static IUserDao udao = new fenmeRen.Dummy.DummyUserDao();
		/// <summary>
		/// Declared with the concrete dummy type but handed out through IConsultantDao by
		/// GetConsultantDao.
		/// </summary>
		private static fenmeRen.Dao.Dummy.DummyConsultantDao cdao = new fenmeRen.Dao.Dummy.DummyConsultantDao();
		private static ITransactionDao transdao = new fenmeRen.Dummy.DummyTransactionDao();
		private static IArticleDao articleDao = new fenmeRen.Dummy.DummyArticleDao();
		/// <summary>
		/// Callers receive interface types, so swapping an implementation is a change made here.
		/// </summary>
		private static IQuestionDao questionDao =  new fenmeRen.Restful.RestfulQuestionDao ();
		private static IMessageDao messageDao=new fenmeRen.Dummy.DummyMessageDao();
		private static ITagDao tagDao = new fenmeRen.Dummy.DummyTagDao ();
		private static IFriendDao friendDao = new fenmeRen.Dao.Dummy.DummyFriendDao();
		private static IAvatarDao avatarDao = new fenmeRen.Dummy.DummyAvatarDao();
		private static  ISignDao signDao= new fenmeRen.Dummy.DummySignDao();
		
				
		/// <summary>
		/// All members are static, so callers need no instance.
		/// </summary>
		public DaoFactory ()
		{
		}
		
			
		public static IConsultantDao GetConsultantDao(){
			return cdao;
		}
		
		public static IUserDao GetUserDao(){
			return udao;
		}
		
		public static IChatDao GetChatDao(){
			return chatdao;
		}
		
		public static IAppointmentDao GetAppointmentDao(){
			return appointmentdao;
		}
		
		public static ITransactionDao GetTransactionDao(){
			return transdao;
		}
		
		public static IArticleDao GetArticleDao(){
			return articleDao;
		}
		
		public static IQuestionDao GetQuestionDao(){
			return questionDao;
		}
		
		public static IMessageDao GetMessageDao(){
			return messageDao;
		}
		
		public static ITagDao GetTagDao(){
			return tagDao;
		}
		
		public static IFriendDao GetFriendDao(){
			return friendDao;
		}
		
		public static IAvatarDao GetAvatarDao(){
			return avatarDao;
		}
		public static ISignDao GetSignDao(){
			return signDao;
		}
	}
}
