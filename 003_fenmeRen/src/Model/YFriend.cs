/*
 * Holds one friend link between a sender and a receiver user, identified by id and name, along
 * with the friend's contact and school details. It also holds a raw avatar thumbnail and an Added
 * flag. CreatedDate and Status are nullable, so either may be absent.
 */
using System;

namespace fenmeRen.Model
{
    public class YFriend
    {
        public YFriend() { }
        public int Id { get; set; }
        public int FromUserId { set; get; }
        public string FromUserName { set; get; }
        public int ToUserId { set; get; }
        public string ToUserName { set; get; }
        public DateTime? CreatedDate { set; get; }
        public int? Status { set; get; }
        public string Email { get; set; }
        public string WeChat { set; get; }
        public string NickName { set; get; }
        public string MobilePhone1 { set; get; }
        public string LastName { set; get; }
        public string FirstName { set; get; }
        public string Name { set; get; }
        public string CurrentSchool { set; get; }
        public string CurrentMajor { set; get; }
        public byte[] ThumbnailAvatar { set; get; }
        public bool Added { set; get; }
    }
}
