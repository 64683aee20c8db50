/*
 * Asynchronous contract for a user's messages: list by category or by friend, search by keyword,
 * send notes, and delete messages.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface IMessageDao
    {
        Task<List<YMessage>> GetMyMessagesByCategory(String category, int meid, int ifrom, int isize);
        Task DeleteMessage(YMessage message);
        Task<List<YMessage>> SearchMyMessages(String keyword, int myid, int ifrom, int isize);

        Task<List<YMessage>> GetMyReceivedMessageFromFriend(int userId, int friendId, int pageIndex, int pageSize);

        /// <summary>
        /// Sends a YNote rather than a YMessage and returns an int.
        /// </summary>
        Task<int> SendMessage(YNote message);

        /// <summary>
        /// Received and sent copies are deleted by separate calls, each by message id.
        /// </summary>
        Task<int> DeleteMyReceivedMessage(int messageId);
        Task<int> DeleteMySentMessage(int messageId);
    }
}
