/*
 * View model for a recommended friend's detail page that holds the friend, avatar bytes and an
 * action label; only the Action property raises a change notice.
 */
using System;
using Xamarin.Forms;
using fenmeRen.Model;

namespace norteRa.Friends
{
    public class RecommendedFriendDetailPageMVVM : XLabs.Data.ObservableObject
    {
        
        /// <summary>
        /// Default label for the action; writing this public field directly skips the notice the
        /// Action setter raises.
        /// </summary>
        public string action ="加为好友";
        public RecommendedFriendDetailPageMVVM()
        {

        }

       public YFriend Friend 
        {
            get;
            set;
        }

       public byte[] ThumbnailAvatar
       {
           get;
           set;
       }

       

       public string Action
       {
           get { return action; }
           set
           {
               action = value;
               NotifyPropertyChanged(() => Action);
           }
       }
    }
}
