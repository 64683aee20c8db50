/*
 * Gives the app one shared place to reach its friend-request, login and logout event managers,
 * each created once when the single instance is built.
 */
using fenmeRen.Event;

namespace fenmeRen.Controller
{
    public  class EventManagerController
    {
        /// <summary>
        /// Private, so the static instance below is the only one and every caller shares the same
        /// listener lists.
        /// </summary>
        private EventManagerController()
        {
            FriendRequestStateChangeEventManager = new FriendRequestStateChangeEventManager();
            LogoutEventManager = new LogoutEventManager();
            LoginEventManager = new LoginEventManager();
        }
        public FriendRequestStateChangeEventManager FriendRequestStateChangeEventManager { get; private set; }
        public LogoutEventManager LogoutEventManager { get; private set; }
        public LoginEventManager LoginEventManager { get; private set; }

        public static EventManagerController Instance {
            get{ return instance;}
        }
        private static EventManagerController instance = new EventManagerController();
    }
}
