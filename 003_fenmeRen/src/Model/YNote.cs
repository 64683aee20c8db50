/*
 * Plain property bag for a note between two users: category, title and detail text, sender and
 * receiver ids, a nullable creation date, separate sender and receiver status codes, and the
 * recipient's name.
 */
using System;

namespace fenmeRen.Model
{
    public class YNote
    {
        public YNote()
        {
        }

        public int Id { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
        public int FromUserId { get; set; }
        public int ToUserId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int SenderStatus { get; set; }
        public int ReceiverStatus { get; set; }
        public string ToUserName { get; set; }
    }
}
