using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    /// <summary>
    /// Friend relationships and requests; int results come back from the backend.
    /// </summary>
    public interface IFriendDao
    {
        /// <summary>
        /// Per the inline note, recommended users to whom no request has been sent yet.
        /// </summary>
        Task<List<YFriend>> GetRecommendedFriendsByUserId(int userId); //recommended but not yet sent out a request
        Task<List<YFriend>> GetFriendsByUserId(int userId); //those who sent and acceptedFriend Request
        Task<List<YMessage>> GetMyMessagesByUserId(int userId);

        /// <summary>
        /// Requests addressed to the user that are still waiting for accept or reject.
        /// </summary>
        Task<List<YFriend>> GetMyFriendRequestsByUserId(int userId); //a list of friend request for me to decide: accept or reject

        Task<int> SendFriendRequest(YFriend friend);
        Task<int> AcceptFrienRequest(YFriend friend);
        Task<int> RejectFrienRequest(YFriend friend);

        /// <summary>
        /// Pages by index rather than offset, default first page of 20.
        /// </summary>
        Task<List<YFriend>> SearchFriendsByKeyword(int userId, String keyword, int userType, int pageIndex = 0, int pageSize = 20);
        Task<int> SendInviteToFriend(Referral referral);
        Task<int> DeleteFriend(int friendId);
        Task<Boolean> IsFriend(int otherId, int meId);
    }
}
