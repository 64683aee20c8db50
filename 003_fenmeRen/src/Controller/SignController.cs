/*
 * Singleton that asks the sign DAO for a sign string for a trade number and charge amount, using
 * the session's current user id.
 */
using System;
using fenmeRen.Dao;
using System.Threading.Tasks;

namespace fenmeRen.Controller
{
    public class SignController
    {
        public SignController()
        {
        }

        public static SignController GetInstance()
        {
            return instance;
        }
        
        public async Task<String> GetSign(string outTradeNo, string chargeAmount){
        	return await DaoFactory.GetSignDao().GetSign(SessionController.GetInstance().CurrentUser.Id, outTradeNo, chargeAmount);
        }

        /// <summary>
        /// Created once when the class is first used; the public constructor still allows other
        /// instances.
        /// </summary>
        private static SignController instance = new SignController();
    }
}
