/*
 * Holds one friend request's friend, avatar bytes, activity messages and an action label for a
 * detail view. Only Action raises change notifications, and it starts from a fixed default text.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using XLabs.Data;

namespace norteRa.Friends
{
    public class FriendRequestDetailPageMVVM : ObservableObject
    {
        public YFriend Friend { get;set;}
       public byte[] ThumbnailAvatar { get; set; }
        public string action = "加为好友";
        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                NotifyPropertyChanged(() => Action);
            }
        }

		public List<YMessage> Activities { get; set; }
    }
}
