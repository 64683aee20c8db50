/*
 * Wraps the friend data-access object: every method fetches the DAO from DaoFactory at call time
 * and awaits its matching method, returning the result unchanged. A static singleton and two
 * static lists hold state shared by all FriendController objects.
 */
namespace fenmeRen.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using fenmeRen.Dao;
    using fenmeRen.Model;

    public class FriendController
    {
        public FriendController()
        {
        }

        /// <summary>
        /// Returns the object built by the static field initializer. The constructor is still
        /// public, so other instances can be created, but they share the same static lists.
        /// </summary>
        public static FriendController GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns the shared static list itself rather than a copy, so ids a caller adds or
        /// removes are seen by every other caller.
        /// </summary>
        public List<int> GetFriendRequestSent()
        {
            return FriendRequestSent;
        }

        public List<fenmeRen.Model.YFriend> GetNewAddedFriend()
        {
            return newAddedFriend;
        }

        /// <summary>
        /// The DAO is looked up again on each call, and its integer result passes back unchanged.
        /// </summary>
        public async Task<int> SendFriendRequest(YFriend friend)
        {
            return await DaoFactory.GetFriendDao().SendFriendRequest(friend);
        }

        public async Task<int> AcceptFrienRequest(YFriend friend)
        {
            return await DaoFactory.GetFriendDao().AcceptFrienRequest(friend);
        }

        public async Task<int> RejectFrienRequest(YFriend friend)
        {
            return await DaoFactory.GetFriendDao().RejectFrienRequest(friend);
        }

        public async Task<List<YFriend>> GetFriendsByUserId(int userId)
        {
            return await DaoFactory.GetFriendDao().GetFriendsByUserId(userId);
        }

        public async Task<List<YFriend>> GetRecommendedFriendsByUserId(int userId)
        {
            return await DaoFactory.GetFriendDao().GetRecommendedFriendsByUserId(userId);
        }

        public async Task<List<YFriend>> GetMyFriendRequestsByUserId(int userId)
        {
            return await DaoFactory.GetFriendDao().GetMyFriendRequestsByUserId(userId);
        }

        public async Task<int> SendInviteToFriend(Referral referral)
        {
            return await DaoFactory.GetFriendDao().SendInviteToFriend(referral);
        }

        public async Task<List<YMessage>> GetMyMessagesByUserId(int userId)
        {
            // Unlike its neighbours, this runs the DAO call through Task.Run, so it starts on a
            // thread-pool thread.
            return await Task.Run(() => DaoFactory.GetFriendDao().GetMyMessagesByUserId(userId));
        }

        /// <summary>
        /// Without paging arguments, the first page of 20 results is requested.
        /// </summary>
        public async Task<List<YFriend>> SearchFriendsByKeyword(int userId, string keyword, int userType, int pageIndex = 0, int pageSize = 20)
        {
            return await DaoFactory.GetFriendDao().SearchFriendsByKeyword(userId, keyword, userType, pageIndex, pageSize);
        }

        public async Task<int> DeleteFriend(int friendId)
        {
            return await DaoFactory.GetFriendDao().DeleteFriend(friendId);
        }

        public async Task<bool> IsFriend(int otherId, int meId)
        {
            return await DaoFactory.GetFriendDao().IsFriend(otherId, meId);
        }

        private static FriendController instance = new FriendController();
        private static List<int> FriendRequestSent = new List<int>();
        private static List<YFriend> newAddedFriend = new List<YFriend>();
    }
}
