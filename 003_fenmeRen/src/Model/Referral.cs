/*
 * Plain property bag for a referral record: the sending user id, the friend's email, a token,
 * nullable created and accepted dates, an integer status, and first, last and full names.
 */
using System;

namespace fenmeRen.Model
{
    public class Referral
    {
        public Referral()
        {
        }

        public int Id { get; set; }
        public int UserId { get; set; }
        public string ToFriendEmail { get; set; }
        public string Token { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? AcceptedDate { get; set; }
        public int Status { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
    }
}
