/*
 * Fronts the consultant data layer for UI code: each method gets the consultant DAO from
 * DaoFactory and awaits one call on it, passing the signed-in user's id from SessionController
 * where the DAO needs one. Lookups by id are cached in a static dictionary shared by every
 * instance. UserController adds education data to each consultant loaded fresh from the DAO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using fenmeRen.Dao;
using System.Threading.Tasks;

namespace fenmeRen.Controller
{
    public class ConsultantController
    {
        public ConsultantController()
        {
        }

        #region 单件模式
        /// <summary>
        /// Created eagerly when the class is first used; GetInstance returns this one object,
        /// though the public constructor still allows others.
        /// </summary>
        private static ConsultantController instance = new ConsultantController();
        public static ConsultantController GetInstance()
        {
            return instance;
        }
        #endregion

        /// <summary>
        /// Keyed by the id turned into a string, so id 42 is stored under "42"; entries are added
        /// but never removed here, so a hit returns the object as first loaded.
        /// </summary>
        private static Dictionary<string, YConsultant> cachedConsultants = new Dictionary<string, YConsultant>();
        public async Task<YConsultant> GetConsultantById(int id)
        {
            if (cachedConsultants.ContainsKey(id + ""))
            {
                // A cache hit returns at once, skipping both the DAO and PopulateEducation.
                return cachedConsultants[id + ""];
            }

            YConsultant c = await DaoFactory.GetConsultantDao().GetConsultantById(id);
            // Only non-null results are cached, so a consultant the DAO does not find is queried
            // again on every call.
            if (c != null)
            {
                cachedConsultants[id + ""] = c;
            }

            UserController.GetInstance().PopulateEducation(c);
            return c;
        }
        public async Task<List<YConsultant>> SearchConsultants(string text, int from, int size)
        {
            return await DaoFactory.GetConsultantDao().QueryConsultantsList(text, from, size);
        }
        public async Task<bool> Add2MyConsultant(YConsultant consultant)
        {
            // CurrentUser is dereferenced without a check here and in the two methods below, so a
            // user must be signed in; true is returned whenever the awaited call completes.
            await DaoFactory.GetConsultantDao().AddConsultant2MyList(SessionController.GetInstance().CurrentUser.Id, consultant);
            return true;
        }
        public async Task<bool> RemoveMyConsultant(YConsultant consultant)
        {
            return await DaoFactory.GetConsultantDao().RemoveConsultantFromMyList(SessionController.GetInstance().CurrentUser.Id, consultant);
        }
        public async Task<List<YConsultant>> GetMyFavoriteConsultant()
        {
            List<YMyConsultant> myConsultants = await DaoFactory.GetConsultantDao().QueryMyConsultantsList(SessionController.GetInstance().CurrentUser.Id);

            List<YConsultant> consultants = new List<YConsultant>();
            // Unwraps each favorite link record to its consultant, keeping the DAO's order.
            foreach (YMyConsultant mc in myConsultants)
            {
                consultants.Add(mc.TheConsultant);
            }
            return consultants;
        }
        public async Task<List<YConsultant>> GetRecommendedConsultants(int from, int size)
        {
            // Falls back to user id 0 when nobody is signed in, so this call works without a
            // session.
            int suid = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                suid = SessionController.GetInstance().CurrentUser.Id;
            }

            return await DaoFactory.GetConsultantDao().QuerySampleConsultantsList(suid, from, size);
        }
        public async Task<List<YConsultant>> GetAvailableConsultants(int from, int size)
        {
            return await DaoFactory.GetConsultantDao().GetAvailableConsultants(from, size);
        }
        public async Task<int> GetOnlineStatus(int userid)
        {
            return await DaoFactory.GetConsultantDao().GetOnlineStatus(userid);
        }
        public async Task<bool> SaveConsultant(YConsultant yc)
        {
            return await DaoFactory.GetConsultantDao().SaveConsultant(yc);
        }
    }
}
