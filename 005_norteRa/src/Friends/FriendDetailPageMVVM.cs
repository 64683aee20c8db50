/*
 * Holds the friend and its thumbnail avatar bytes for the detail page to bind to.
 */
using Xamarin.Forms;

using XLabs.Data;

using fenmeRen.Model;

namespace norteRa.Friends
{
	public class FriendDetailPageMVVM : ObservableObject
	{
		public FriendDetailPageMVVM ()
		{
		}

		public YFriend Friend { get; set;}

		public byte[] ThumbnailAvatar { get; set;}
	
	}
}
