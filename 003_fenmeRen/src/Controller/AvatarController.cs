/*
 * Exposes avatar reads and updates through one shared instance, passing each call straight to the
 * avatar data-access object from DaoFactory and returning its result unchanged. It also holds
 * static fields for the current appointment and live chat log, which any caller can read or
 * replace.
 */
using System;
using System.Threading.Tasks;
using fenmeRen.Dao;
using fenmeRen.Model;

namespace fenmeRen.Controller
{
    public class AvatarController
    {
        public AvatarController()
        {

        }

        public String ThumbnailUrl { get; set; }
        public static AvatarController GetInstance()
        {
            return instance;
        }

        static DateTime lastPollTime;
        /// <summary>
        /// Created when the type is first used; GetInstance returns this object, though the public
        /// constructor still allows more instances.
        /// </summary>
        private static AvatarController instance = new AvatarController();
        public static YAppointment currentAppointment = null;
        public static YChatLog currentLiveChatLog = null;
        public static string currentLiveChatLogStatus = String.Empty;

        public async Task<Avatar> GetAvatar(Int32 userId)
        {
            return await DaoFactory.GetAvatarDao().GetAvatar(userId);
        }

        public async Task<Avatar> GetThumbnailAvatar(Int32 userId)
        {
            return await DaoFactory.GetAvatarDao().GetThumbnailAvatar(userId);
        }
        public async Task<Int32> ChangeAvatar(Avatar avatar)
        {
            return await DaoFactory.GetAvatarDao().ChangeAvatar(avatar);
        }
    }
}
