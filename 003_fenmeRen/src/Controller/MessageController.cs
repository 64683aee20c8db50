/*
 * Forwards message requests to the message DAO, which it fetches from DaoFactory on every call,
 * and adds no logic of its own except supplying the current user's id from SessionController for
 * the "my messages" queries. Callers reach it through the shared static instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using fenmeRen.Model;
using fenmeRen.Dao;


namespace fenmeRen.Controller
{
    public class MessageController
    {
        /// <summary>
        /// Created when the class is first used. The constructor is public, so other instances can
        /// still be made, but they hold no state and behave the same.
        /// </summary>
        private static MessageController instance = new MessageController();

        public MessageController()
        {

        }

        public static MessageController GetInstance()
        {
            return instance;
        }

        public async Task<List<YMessage>> GetMyMessagesByCategory(string category, int ifrom, int isize)
        {
            // Falls back to 0 when nobody is signed in, so the DAO receives 0 as the user id and
            // no exception is raised here.
            int userId = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                userId = SessionController.GetInstance().CurrentUser.Id;
            }


            return await DaoFactory.GetMessageDao().GetMyMessagesByCategory(category, userId, ifrom, isize);
        }

        public async Task DeleteMessage(YMessage message)
        {
            await DaoFactory.GetMessageDao().DeleteMessage(message);
        }


        public async Task<List<YMessage>> SearchMyMessages(string keyword, int ifrom, int isize)
        {
            int userId = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                userId = SessionController.GetInstance().CurrentUser.Id;
            }

            return await DaoFactory.GetMessageDao().SearchMyMessages(keyword, userId, ifrom, isize);
        }

        /// <summary>
        /// Unlike the other queries, this one takes the user id from the caller rather than from
        /// the session.
        /// </summary>
        public async Task<List<YMessage>> GetMyReceivedMessageFromFriend(int userId, int friendId, int pageIndex,
            int pageSize)
        {
            return await DaoFactory.GetMessageDao().GetMyReceivedMessageFromFriend(userId, friendId, pageIndex, pageSize);
        }

        //发送留言
        public async Task<int> SendMessage(YNote message)
        {
            return await DaoFactory.GetMessageDao().SendMessage(message);

        }


        //删除我收到的留言
        public async Task<int> DeleteMyReceivedMessage(int messageId)
        {
            return await DaoFactory.GetMessageDao().DeleteMyReceivedMessage(messageId);
        }


        public async Task<int> DeleteMySentMessage(int messageId)
        {
            return await DaoFactory.GetMessageDao().DeleteMySentMessage(messageId);
        }
    }
}
