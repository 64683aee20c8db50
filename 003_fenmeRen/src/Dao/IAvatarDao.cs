/*
 * Asynchronous contract to change a user's avatar and to fetch it in full or thumbnail form by
 * user id.
 */
using fenmeRen.Model;
using System.Net.Http;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface IAvatarDao
    {
        Task<int> ChangeAvatar(Avatar avatar);

        Task<Avatar> GetAvatar(int userId);

        Task<Avatar> GetThumbnailAvatar(int userId);
    }
}
