using SQLite;

namespace norteRa.SqliteDb
{
    public class UserAvatar
    {
        /// <summary>
        /// One row per user: UserId is the primary key.
        /// </summary>
        [PrimaryKey]
        public int UserId { get; set; }
        public byte[] ThumbnailBytes { get; set; }
        public byte[] OriginalBytes { get; set; }
    }
}
