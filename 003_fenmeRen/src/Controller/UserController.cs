/*
 * Mediates between callers and the user data layer by checking input, running the DAO calls from
 * DaoFactory and wrapping each result in a ResponseObject whose UserMessage carries either a
 * success text or an error code and message. Some DAO calls are pushed onto the thread pool with
 * Task.Run, while others are awaited directly. A single eagerly created instance is reached
 * through GetInstance, and it keeps a per-instance cache of users looked up by id. The tag,
 * profile and logoff methods read or clear SessionController's CurrentUser, so they expect a user
 * to be signed in first.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using fenmeRen.Model;
using fenmeRen.Dao;
using fenmeRen.Chat;
using System.Collections.Generic;

namespace fenmeRen.Controller
{
    public  class UserController
    {
        /// <summary>
        /// Created when the type is first used. The constructor is public, so other instances can
        /// exist, and each one has its own cache.
        /// </summary>
        private static UserController instance = new UserController();
        /// <summary>
        /// Keyed by the id written as a decimal string, so id 42 is stored under "42". No code in
        /// this class removes entries.
        /// </summary>
        private Dictionary<string, YUser> cachedUsers = new Dictionary<string, YUser>();

        public UserController()
        {

        }

        public static UserController GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Blank or null credentials return an input error before any DAO call. A null user from
        /// the DAO is thrown as an exception so that it reaches the same catch and error response
        /// as a DAO failure.
        /// </summary>
        public async Task<ResponseObject<YUser>> ValidateUserLogin(string login, string password)
        {
            UserMessage usermessage = null;
            ResponseObject<YUser> resObj = null;

            if (login == null || login.Equals(string.Empty) || password == null || password.Equals(string.Empty))
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT, "Username and password cannot be empty", null);
                resObj = new ResponseObject<YUser>(null, usermessage);
                return resObj;
            }


            IUserDao udao = DaoFactory.GetUserDao();
            YUser user = null;
            try
            {
                user = await Task.Run(() => udao.LoginUser(login, password));
                if(user == null){
                    throw new Exception("Login failed");
                }
                // Defaults to "student", so any type code other than 201 is labelled student,
                // including 101 and, for example, 102.
                user.UsertypeStr = "student";
                if(user.UserType == 101){
                    user.UsertypeStr = "student";
                }else if(user.UserType == 201){
                    user.UsertypeStr = "consultant";
                }
            }
            catch (System.Exception e)
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT, null, e.Message);
                resObj = new ResponseObject<YUser>(null, usermessage);
                return resObj;
            }


            if (user == null)
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT, null, "Login failed");
                resObj = new ResponseObject<YUser>(null, usermessage);
                return resObj;
            }

            usermessage = new UserMessage("Login Successful");
            resObj = new ResponseObject<YUser>(user, usermessage);
            return resObj;
        }

        /// <summary>
        /// Changes the caller's object in place. A null or zero LocationId becomes -1, and this
        /// happens even when the required-field check then fails.
        /// </summary>
        public async Task<ResponseObject<YUser>> RegisterUser(YUser user)
        {
            if (user.LocationId == null || user.LocationId.Value == 0)
            {
                user.LocationId = -1;
            }
            UserMessage usermessage = null;
            YUser registeredUser = null;

            if (string.IsNullOrEmpty(user.LoginName) || string.IsNullOrEmpty(user.Password) || string.IsNullOrEmpty(user.Email))
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT, null, "Required fields cannot be blank");
                return new ResponseObject<YUser>(null, usermessage);
            }

            // An unrecognised UsertypeStr leaves UserType as it was, and registration still goes
            // ahead.
            if (user.UsertypeStr == "student")
            {
                user.UserType = 101;
            }
            else if (user.UsertypeStr == "consultant")
            {
                user.UserType = 201;
            }
            else if (user.UsertypeStr == "parent")
            {
                user.UserType = 102;
            }

            try
            {
                // This DAO method already returns a task, so it is awaited directly rather than
                // through Task.Run.
                registeredUser = await DaoFactory.GetUserDao().RegisterUser(user);
            }
            catch (System.Exception e)
            {
                // The exception text is turned into a user-facing message by DisplayMessage, not
                // passed on raw.
                usermessage = new UserMessage(UserMessage.ERRORCODE_SERVICE, null, DisplayMessage(e.Message, user));
                return new ResponseObject<YUser>(null, usermessage);
            }

            usermessage = new UserMessage("Signup Successful");

            return new ResponseObject<YUser>(registeredUser, usermessage);
        }

        /// <summary>
        /// Maps a DAO error text to a display string by its prefix. Text starting with "Email"
        /// gives an already-registered-email message with the user's address, and text starting
        /// with "NickName" gives a nickname-taken message. Anything else gives a generic
        /// server-failure, try-again-later message.
        /// </summary>
        private String DisplayMessage(String text, YUser user)
        {
            if (text.StartsWith("Email"))
            {
                return "您输入的邮箱已注册: " + user.Email;
            }

            if (text.StartsWith("NickName"))
            {
                return "昵称已经使用: " + user.NickName;
            }

            return "服务器有问题, 注册失败, 请稍后再试。";

        }

        /// <summary>
        /// A blank email returns false with an input error. Otherwise the DAO's boolean is returned
        /// both as the value and inside the message text, for example "Response:True".
        /// </summary>
        public async Task<ResponseObject<bool>> RetrievePasswordByEmail(string email)
        {
            UserMessage usermessage = null;

            if (string.IsNullOrEmpty(email))
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT, null, "Email cannot be blank");
                return new ResponseObject<bool>(false, usermessage);
            }

            usermessage = new UserMessage("Retrieve Successful");

            try
            {
                bool retrieved = await Task.Run(() => DaoFactory.GetUserDao().RetrievePasswordByEmail(email));
                // Replaces the success message set just above, so the returned message always
                // carries the input error code.
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT,null,"Response:"+retrieved);
                return new ResponseObject<bool>(retrieved, usermessage);
            }
            catch (System.Exception e)
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_SERVICE, null, e.Message);
                return new ResponseObject<bool>(false, usermessage);
            }
        }

        /// <summary>
        /// Only newpassword is checked for blank. Both a blank password and a DAO exception give
        /// the value -1 with an error message.
        /// </summary>
        public async Task<ResponseObject<int>> ChangePassword(String oldpassword, String newpassword)
        {
            UserMessage usermessage = null;

            if (string.IsNullOrEmpty(newpassword))
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_USERINPUT, null, "Password cannot be blank");
                return new ResponseObject<int>(-1, usermessage);
            }

            usermessage = new UserMessage("Reset Successful");

            try
            {
                int result = await Task.Run(() => DaoFactory.GetUserDao().ResetPassword(newpassword));
                return new ResponseObject<int>(result, usermessage);
            }
            catch (System.Exception e)
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_SERVICE, null, e.Message);
                return new ResponseObject<int>(-1, usermessage);
            }
        }

        public async Task<ResponseObject<bool>> Logoff()
        {
            UserMessage usermessage = null;
            usermessage = new UserMessage("L Successful");
            // Leaves the chat hub while the user is still known, so a consultant is no longer offered as available.
            await SignalrChatController.GetInstance().DisconnectFromServer();
            // Runs after the chat disconnect. There is no catch here, so a failure in either step
            // reaches the caller before the session is cleared.
            await Task.Run(() => DaoFactory.GetUserDao().Logoff());
            // Listeners are notified only after the session is cleared, so anything they read from
            // SessionController already reflects the logged-off state.
            SessionController.GetInstance().ClearInfo();
            EventManagerController.Instance.LogoutEventManager.NotifyLogoutEventListeners(new Event.LogoutEvent());
            
            return new ResponseObject<bool>(true, usermessage);
        }

        /// <summary>
        /// Saves the profile first, then copies the avatar, email and names onto the session's
        /// current user so the in-memory copy matches. It throws if no user is signed in, and DAO
        /// exceptions are not caught.
        /// </summary>
        public async Task<ResponseObject<YUser>> ChangeProfile(YUser u)
        {
            UserMessage usermessage = null;
            usermessage = new UserMessage("Successful");
            YUser user = await Task.Run(() => DaoFactory.GetUserDao().ChangeProfile(u));
            YUser currentUser = SessionController.GetInstance().CurrentUser;
            currentUser.Avatardata = u.Avatardata;
            currentUser.Email = u.Email;
            currentUser.FirstName = u.FirstName;
            currentUser.LastName = u.LastName;

            return new ResponseObject<YUser>(user, usermessage);
        }

        public async Task<ResponseObject<YUser>> QueryUserByLogin(String login)
        {
            UserMessage usermessage = null;
            usermessage = new UserMessage("Successful");

            try
            {
                // A null from the DAO is still returned with the success message.
                YUser user = await Task.Run(() => DaoFactory.GetUserDao().QueryUserByLogin(login));

                return new ResponseObject<YUser>(user, usermessage);
            }
            catch (System.Exception e)
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_SERVICE, null, e.Message);
                return new ResponseObject<YUser>(null, usermessage);
            }

        }

        public async Task<ResponseObject<YUser>> QueryUserById(int id)
        {
            UserMessage usermessage = null;
            usermessage = new UserMessage("Successful");

            try
            {
                YUser user = null;
                // A cache hit skips the DAO call entirely, so later changes to that user in
                // storage are not seen by this instance.
                if(cachedUsers.ContainsKey(id + string.Empty)){
                    user = cachedUsers[id + string.Empty];
                }else{
                    user = await Task.Run(() => DaoFactory.GetUserDao().QueryUserById(id));
                    // The result is stored even when it is null, so later lookups for the same id
                    // return null without querying again.
                    cachedUsers[id + string.Empty] = user;
                }

                return new ResponseObject<YUser>(user, usermessage);
            }
            catch (System.Exception e)
            {
                usermessage = new UserMessage(UserMessage.ERRORCODE_SERVICE, null, e.Message);
                return new ResponseObject<YUser>(null, usermessage);
            }

        }

        /// <summary>
        /// All three tag methods use the signed-in user's id, and they throw if no session user is
        /// set.
        /// </summary>
        public async Task<List<YTag>> GetMyTags()
        {
            return await DaoFactory.GetUserDao().GetMyTags(SessionController.GetInstance().CurrentUser.Id);
        }

        public async Task AddMyTags(List<int> tagids)
        {
            await DaoFactory.GetUserDao().AddMyTags(SessionController.GetInstance().CurrentUser.Id, tagids);
        }

        public async Task RemoveMyTags(List<int> tagids)
        {
            await DaoFactory.GetUserDao().RemoveMyTags(SessionController.GetInstance().CurrentUser.Id, tagids);
        }

        /// <summary>
        /// The profile is saved before the education data, and the second call starts only after
        /// the first completes. UpdateUserProfile below saves only the profile.
        /// </summary>
        public async Task UpdateUser(YUser me)
        {
            await DaoFactory.GetUserDao().ChangeProfile(me);
            await DaoFactory.GetUserDao().updateEducationFromUser(me);
        }


        public async Task UpdateUserProfile(YUser me)
        {
            await DaoFactory.GetUserDao().ChangeProfile(me);
        }

        public async Task PopulateEducation(YUser user)
        {
            // Uses the consultant DAO, not the user DAO, to fill in the education data on the
            // given user.
            await DaoFactory.GetConsultantDao().PopulateEducation(user);
        }

        /// <summary>
        /// Returns the DAO's integer directly, with no ResponseObject wrapping and no exception
        /// handling.
        /// </summary>
        public async Task<int> ResetPassword(string email)
        {
            return await DaoFactory.GetUserDao().ResetPassword(email);
        }

    }
}
