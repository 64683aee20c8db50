/*
 * A single process-wide instance wraps one async sqlite-net connection, caching user avatars and
 * recording sent friend requests. SetDb must be called before any other method, since every query
 * goes through the stored connection. Saves use insert-or-replace, so a row whose primary key
 * already exists is overwritten.
 */
using SQLite;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace norteRa.SqliteDb
{
    //https://github.com/praeclarum/sqlite-net
    /*
https://github.com/praeclarum/sqlite-net/blob/master/README.md 
*/
    public class SqliteDbManager
    {
        private SQLiteAsyncConnection db;

        private static readonly SqliteDbManager instance = new SqliteDbManager();

        private SqliteDbManager()
        {
        }

        public static SqliteDbManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Calling this again swaps the connection for every caller of Instance.
        /// </summary>
        public void SetDb(SQLiteAsyncConnection db)
        {
            this.db = db;
        }

        public async Task<int> SaveUserAvatar(UserAvatar avatar)
        {
            return await db.InsertOrReplaceAsync(avatar);
        }

        public async Task<UserAvatar> GetUserAvatar(int userId)
        {
            // Yields null when no avatar is cached for the id; if several rows match, only the
            // first is returned.
            return await db.Table<UserAvatar>().Where(a => a.UserId.Equals(userId)).FirstOrDefaultAsync();
        }

        public async Task<int> SaveFrindRequestSent(FriendRequestSent request)
        {
            return await db.InsertOrReplaceAsync(request);
        }

        public async Task<bool> IsFriendRequestSent(int userId)
        {
            // A request counts as sent once any row for the user id exists.
            FriendRequestSent request = await db.Table<FriendRequestSent>().Where(a => a.UserId.Equals(userId)).FirstOrDefaultAsync();

            return (request != null);
        }
    }
}
