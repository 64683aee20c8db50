/*
 * SQLite table with only a UserId column, whose primary key allows one row per id.
 */
using SQLite;
using Xamarin.Forms;
using fenmeRen;


namespace norteRa.SqliteDb
{
    public class FriendRequestSent
    {
        public FriendRequestSent()
        {
        }

        [PrimaryKey]
        public int UserId { get; set; }
    }
}
