/*
 * Maps one SQLite row holding a user's thumbnail and original avatar bytes.
 */
using SQLite;

namespace norteRa.SqliteDb
{
    public class UserAvatar
    {
        /// <summary>
        /// As primary key, each user id has at most one row.
        /// </summary>
        [PrimaryKey]
        public int UserId { set; get; }

        public byte[] ThumbnailBytes { set; get; }

        public byte[] OriginalBytes { set; get; }
    }
}
