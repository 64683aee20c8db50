/*
 * Forwards transaction queries and creation requests to the transaction DAO from DaoFactory,
 * adding the current user's id from SessionController to each call except lookup by id. One shared
 * instance is available through GetInstance, though the public constructor also allows separate
 * instances. Calls that read CurrentUser.Id need a signed-in session first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using fenmeRen.Model;
using fenmeRen.Dao;


namespace fenmeRen.Controller
{
    public class TransactionController
    {
        public TransactionController() { }

        /// <summary>
        /// Created once, when the class is first initialized.
        /// </summary>
        private static TransactionController instance = new TransactionController();
        public static TransactionController GetInstance() { return instance; }


        /// <summary>
        /// The from and size values pass to the DAO unchanged, so the DAO decides what they mean.
        /// </summary>
        public async Task<List<YTransaction>> QueryMyTransactionsWithPaging(int from,int size)
        {
            return await DaoFactory.GetTransactionDao().QueryMyTransactionsWithPaging(SessionController.GetInstance().CurrentUser.Id ,  from,  size);
        }

        public async Task<List<YTransaction>> QueryMyTransactionsWithConsultantIdWithPaging(int consultantid, int from, int size)
        {
            return await DaoFactory.GetTransactionDao().QueryMyTransactionsWithConsultantIdWithPaging(SessionController.GetInstance().CurrentUser.Id, consultantid, from, size);
        }

        /// <summary>
        /// Unlike the other members this is synchronous, so the DAO work blocks the caller.
        /// </summary>
        public YTransaction ApplyTransactionToMyAccount(YTransaction tran)
        {
            return DaoFactory.GetTransactionDao().ApplyTransactionToMyAccount(SessionController.GetInstance().CurrentUser.Id  , tran);
        }

        /// <summary>
        /// The query is not limited to the current user, so any transaction id can be looked up.
        /// </summary>
        public async Task<YTransaction> GetTransactionById(int id)
        {
            return await DaoFactory.GetTransactionDao().GetTransactionById(id);
        }

        /// <summary>
        /// The charge amount and the account amount are passed separately, so they may differ.
        /// </summary>
        public async Task<int> CreatePurchaseTransactionWithToken(string token, float chargeAmount, float accountAmount)
        {
            return await DaoFactory.GetTransactionDao().CreatePurchaseTransactionWithToken(SessionController.GetInstance().CurrentUser.Id, token, chargeAmount, accountAmount);
        }

        public async Task<int> CreateAlipayTransaction(string outTradeNo, float chargeAmount, float accountAmount)
        {
            return await DaoFactory.GetTransactionDao().CreateAlipayTransaction(SessionController.GetInstance().CurrentUser.Id, outTradeNo, chargeAmount, accountAmount);
        }
    }
}
