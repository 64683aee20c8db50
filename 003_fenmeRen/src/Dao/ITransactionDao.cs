/*
 * Contract for a user's transactions: paged listing, optionally narrowed to one consultant, lookup
 * by id, applying one to the account, and creating purchase or Alipay transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface ITransactionDao
    {
        Task<List<YTransaction>> QueryMyTransactionsWithPaging(int meid, int from, int size);
        Task<List<YTransaction>> QueryMyTransactionsWithConsultantIdWithPaging(int meid, int consultantid, int from, int size);

        /// <summary>
        /// Synchronous, unlike the other methods here.
        /// </summary>
        YTransaction ApplyTransactionToMyAccount(int meid, YTransaction tran);
        Task<YTransaction> GetTransactionById(int id);
        /// <summary>
        /// Both creators take a charge amount and an account amount as floats and return an int.
        /// </summary>
        Task<int> CreatePurchaseTransactionWithToken(int meid, String token, float chargeAmount, float accountAmount);
        Task<int> CreateAlipayTransaction(int meid, String outTradeNo, float chargeAmount, float accountAmount);
    }
}
