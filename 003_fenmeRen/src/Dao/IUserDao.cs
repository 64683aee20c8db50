using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    //user dao
    /*
     * this dao is used to access user data object from user interface
     * thru user controller class. User controller class is never used 
     * by Different user interface directly
     * the major difference between this Dao and other Dao objects is
     * IUserDao change the user session and this this Dao always require
     * connection and authentication to the backend
     */
    public interface IUserDao
    {
        //will change user session
        Task<YUser> LoginUser(String login, String password);
        /// <summary>
        /// Lookups by login or id; per the header, they belong with the calls that change the
        /// session.
        /// </summary>
        Task<YUser> QueryUserByLogin(String login);
        Task<YUser> QueryUserById(int id);

        //require user authentication
        Task<YUser> RegisterUser(YUser user);
        /// <summary>
        /// Synchronous, unlike most calls here, so callers block until it returns.
        /// </summary>
        Boolean RetrievePasswordByEmail(String email);

        Task<YAccount> GetMyAccount(int meid);
        /// <summary>
        /// Takes no user id; paging is by offset and size.
        /// </summary>
        List<YTransaction> GetMyTransactions(int from, int size);

        Task<int> ResetPassword(String forEmail);

        void Logoff();

        Task<YUser> ChangeProfile(YUser u);

        /// <summary>
        /// Returns nothing, unlike ITransactionDao.ApplyTransactionToMyAccount, which returns the
        /// transaction.
        /// </summary>
        void ApplyTransactionToMyAccount(int meid, YTransaction tran);

        Task<List<YTag>> GetMyTags(int id);

        /// <summary>
        /// Adds or removes tags for user meid in bulk, by tag id.
        /// </summary>
        Task AddMyTags(int meid, List<int> tagids);
        Task RemoveMyTags(int meid, List<int> tagids);


        //user profile
        Task updateEducation(YUserEducation ue);
        /// <summary>
        /// Updates education from the data held on the given user.
        /// </summary>
        Task updateEducationFromUser(YUser user);


    }
}
