/*
 * Asynchronous contract for consultants: sample, text-search and available lists, a user's own
 * consultant list with add and remove, lookup by id, online status and saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface IConsultantDao
    {
        /// <summary>
        /// Takes the user id along with the from and size paging arguments.
        /// </summary>
        Task<List<YConsultant>> QuerySampleConsultantsList(int userId, int from, int size);
        Task<List<YMyConsultant>> QueryMyConsultantsList(int meid);
        Task<bool> RemoveConsultantFromMyList(int meid, YConsultant yc);
        Task<List<YConsultant>> QueryConsultantsList(String text, int from, int size);
        Task<bool> AddConsultant2MyList(int meid, YConsultant consultant);
        Task<YConsultant> GetConsultantById(int id);

        /// <summary>
        /// Fills education into the given user in place; the task carries no result.
        /// </summary>
        Task PopulateEducation(YUser user);

        Task<List<YConsultant>> GetAvailableConsultants(int from, int size);

        /// <summary>
        /// Online status comes back as an int code.
        /// </summary>
        Task<int> GetOnlineStatus(int userid);

        Task<bool> SaveConsultant(YConsultant yc);
    }
}
