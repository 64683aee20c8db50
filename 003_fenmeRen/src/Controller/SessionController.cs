/*
 * Keeps per-session state for the signed-in user in one shared instance. OnUserLogin stores the
 * user and password, and most later calls pass CurrentUser.Id to the data access objects, so they
 * need a login first. The first page of transactions is cached until ClearInfo runs or a refresh
 * event tagged "transaction" is popped. Removing a consultant posts a refresh event tagged
 * "consultant".
 */
using fenmeRen.Dao;
using fenmeRen.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace fenmeRen.Controller
{
    public class SessionController
    {
        /// <summary>
        /// Created when the type initializes and handed out by GetInstance.
        /// </summary>
        private static SessionController instance = new SessionController();
        private List<YUser> contacts;
        private YAccount account;
        private List<YTransaction> myTransactionsFirstPage;
        public YUser CurrentUser { get; set; }

        private List<YMyConsultant> myConsultants;

        public string Password;

        public SessionController()
        {
        }

        /// <summary>
        /// With the transaction cache set to null, the next GetMyTransactionsInFiratPage call
        /// fetches again.
        /// </summary>
        public void ClearInfo()
        {
            CurrentUser = null;  
            if (contacts != null)
            {
                contacts.Clear();
                contacts = null;
            }

            account = null;
            if (myTransactionsFirstPage != null)
            {
                myTransactionsFirstPage.Clear();
                myTransactionsFirstPage = null;
            }
        }


       
       public static SessionController  GetInstance()
        {
            return instance;
        }

        public void OnUserLogin(YUser u, string password)
        {
            CurrentUser = u;
            Password = password;
        }

        /// <summary>
        /// The account is the signed-in user's own, so its id is the user's.
        /// </summary>
        public int GetCurAccountId()
        {
            return CurrentUser.Id;
        }

        public async Task<YAccount> GetAccount()
        {
                // Each call queries again, and the result overwrites the account field.
                account = await DaoFactory.GetUserDao().GetMyAccount(this.CurrentUser.Id);

                // An absent account becomes a zero balance stamped with the current UTC time, so
                // callers never get null.
                if (account==null)
                    account = new YAccount() { Balance = 0 , LastUpdatedDtUtc = DateTime.UtcNow};

                return account;
        }

        public async Task<List<YTransaction>> GetMyTransactionsInFiratPage()
        {
            // Because of the short-circuit, PopEvent runs only when a cache exists, so a pending
            // refresh event stays queued on the first load.
            if (myTransactionsFirstPage == null || FrontEndEventManager.GetInstance().PopEvent(new FrontEndEvent(FrontEndEventCode.Refresh, "transaction")))
            {
                // Runs the query on a thread-pool thread, taking 10 items from offset 0.
                myTransactionsFirstPage = await Task.Run(() => DaoFactory.GetUserDao().GetMyTransactions(0, 10));
            }

            return myTransactionsFirstPage;
        }

        public async Task<List<YTransaction>> GetMyTransactionsInFiratPage(int from, int size)
        {
            // This overload skips the cache and fetches any page on each call.
            return await Task.Run(() => DaoFactory.GetUserDao().GetMyTransactions(from, size));
        }

        public async Task<List<YMyConsultant>> GetMyConsultants()
        {
            myConsultants = await DaoFactory.GetConsultantDao().QueryMyConsultantsList(this.CurrentUser.Id);
            return myConsultants;
        }

        public async Task<List<YUser>> GetMyStudents()
        {
            return null;
        }

        public async Task<bool> RemoveConsultantFromMyList(YConsultant yc)
        {
            bool removed = await DaoFactory.GetConsultantDao().RemoveConsultantFromMyList(this.CurrentUser.Id, yc);

            // The event is posted only when the removal succeeds.
            if (removed)
                FrontEndEventManager.GetInstance().AddEvent(new FrontEndEvent(FrontEndEventCode.Refresh, "consultant"));

            return removed;
        }

        public async Task<List<YTag>> GetMyTags()
        {
            return await DaoFactory.GetUserDao().GetMyTags(this.CurrentUser.Id);
        }
    }
}
