/*
 * Wraps one friend-related page in a carousel, choosing its title and single child from the page
 * name. "system", "invite", "recommend" and "search" pick their own pages, and any other name,
 * including null, shows the friend list.
 */
using Xamarin.Forms;

namespace norteRa.Friends
{
	public class MyFriendPage : CarouselPage
	{
		public MyFriendPage (string page)
		{
			this.Pagename = page;

			if (this.Pagename == "system") {
				Title = "好友请求"; 
			} else if (this.Pagename == "invite") {
				Title = "邀请好友";
			} else if (this.Pagename == "recommend") {
				Title = "好友推荐";
			} else if (this.Pagename == "search") {
				Title = "好友搜索";
			} else {
				Title = "我的好友"; 
			}

			// Its one page is the page it is named for.
			Children.Add (Pagename == "system" ? new FriendRequestPage () : Pagename == "invite" ? new FriendInvitePage ()
				: Pagename == "recommend" ? new RecommendedFriendPage () : Pagename == "search" ? new FriendSearchPage () : (ContentPage)new FriendMasterPage ());
		}

		public string Pagename { get; set;}


	}
}
