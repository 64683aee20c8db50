/*
 * Asynchronous contract that returns a sign string for a user's trade number and amount.
 */
using System;
using fenmeRen.Model;
using System.Threading.Tasks;
using System.Net.Http;

namespace fenmeRen.Dao
{
    public interface ISignDao
    {
        Task<String> GetSign(int userId, String outTradeNo, String amount);
    }
}
