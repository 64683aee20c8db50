/*
 * Lists the current user's friends in a FriendList and keeps it in step with session and
 * friend-request events. The constructor binds the page to itself, hooks list visibility handlers,
 * registers for friend-request, login and logout events, and starts a load. OnAppearing sends a
 * logged-out user to the login page; otherwise it loads once, tracked by loaded, and appends
 * friends the controller reports as newly added. Detail pages opened from a row report deletions
 * through DeleteSucceeded, which removes that friend here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Windows.Input;
using fenmeRen.Model;
using fenmeRen;
using fenmeRen.Controller;
using XLabs.Data;
using XLabs.Forms.Controls;
using XLabs.Ioc;
using XLabs.Platform.Device;

using Xamarin;
using ImageCircle.Forms.Plugin.Abstractions;
using fenmeRen.Event;

using ListView = MR.Gestures.ListView;


namespace norteRa.Friends
{
	public partial class FriendMasterPage : ContentPage, FriendRequestStateChangeListener,LogoutEventListener, LoginEventListener
	{
		public FriendList MyFriends { get; set; }
		public string category { get; set;}
		private bool lastVisible;
		private bool hasMore = true;
		private bool loaded = false;

		public FriendMasterPage ()
		{
			MyFriends = new FriendList ();

			InitializeComponent ();

			// The command passes its string parameter to ShowFriends as the view name.
			ViewFriendsCommand = new Command<string>((string t)=>{ShowFriends(t);});

			this.BindingContext = this;

			listView.ItemAppearing += OnItemAppearing;
			listView.ItemDisappearing += OnItemDisappearing;

			// This is set before the first LoadFriends, which only queries the controller when
			// category is "system".
			category = "system";

			EventManagerController.Instance.FriendRequestStateChangeEventManager.AddFriendRequestStateChangeListener (this);

			EventManagerController.Instance.LogoutEventManager.AddLogoutEventListener (this);
			EventManagerController.Instance.LoginEventManager.AddLoginEventListener (this);

			// Not awaited. With no logged-in user it only clears the list.
			LoadFriends(null, null);
		}

		public ICommand ViewFriendsCommand { get; set;}

		public async void ShowFriends(string viewname)
		{	
			YUser user = SessionController.GetInstance ().CurrentUser;
			// Every view needs a logged-in user, and a view name matching none of the four pushes
			// nothing.
			if (user == null) {
				await SolnenexUtil.HandleUserNotLoggedIn (this.Navigation);
				return;
			}
			if (viewname == "invite") {
				await this.Navigation.PushAsync (new FriendInvitePage ());
			} else if (viewname == "recommend") {	
				await this.Navigation.PushAsync (new RecommendedFriendPage ());
			} else if (viewname == "search") {	
				await this.Navigation.PushAsync (new FriendSearchPage ());
			} else if (viewname == "system") {	
				this.category = "system";
				await this.Navigation.PushAsync (new FriendRequestPage ());
			}
		}
			
		public async void LoadFriends(object sender, EventArgs args)
		{
			// The list is cleared before the user check, so a logged-out user is left with an
			// empty list.
			MyFriends.Clear ();

			YUser user = SessionController.GetInstance ().CurrentUser;
			if (user == null) {
				return;
			}

			if (this.category == "system") {
				List<YFriend> friends = await FriendController.GetInstance ().GetFriendsByUserId (user.Id);
				// Cleared again once the friends arrive, so loads that overlap leave one copy of each.
				MyFriends.Clear ();
				foreach (YFriend friend in friends) {
					// Name is overwritten with the first and last name joined by
					// SolnenexUtil.FullName.
					friend.Name = SolnenexUtil.FullName (friend.FirstName, friend.LastName);
					MyFriends.Add (friend);
				}

			}
			// Called once after all adds. It is also called when the category is not "system" and
			// nothing was fetched.
			MyFriends.NotifyChanges ();

		}

		public async void ItemTapped(object sender, EventArgs args)
		{

			// The detail page gets the selected friend and has its delete event subscribed before
			// it is pushed.
			YFriend friendSelected = (YFriend) listView.SelectedItem;

			FriendDetailPage detailPage = new FriendDetailPage (friendSelected);
			detailPage.DeleteSucceeded += OnFriendDeleteSucceeded;
			await Navigation.PushAsync (detailPage);
		}

		void Cell_Swiped(object sender, MR.Gestures.SwipeEventArgs e)
		{

		}

		void ShowMessages(object sender, EventArgs args)
		{
			Button button = (Button)sender;
			YFriend friend = (YFriend) button.CommandParameter;
			Navigation.PushAsync (new MessagePostPage (friend));
		}

		void SendMessage(object sender, EventArgs args)
		{
			Button button = (Button)sender;
			YFriend friend = (YFriend) button.CommandParameter;
			Navigation.PushAsync (new MessagePage (friend));
		}

		private async void DeleteFriend(object sender, EventArgs args)
		{
			Button button = (Button)sender;
			YFriend friend = (YFriend) button.CommandParameter;

			FriendDetailPage detailPage = new FriendDetailPage (friend);
			detailPage.DeleteSucceeded += OnFriendDeleteSucceeded;
			await Navigation.PushAsync (detailPage);
		}
						
		/// <summary>
		/// The event carries the same instance this page handed to the detail page, so Remove can
		/// find it in the list.
		/// </summary>
		private void OnFriendDeleteSucceeded(object sender, DeleteEventArgs eventArgs)
		{
			MyFriends.Remove (eventArgs.FriendDeleted);
			MyFriends.NotifyChanges ();
		}

		/// <summary>
		/// Appends the current user's fetched friends to the existing list without clearing it or
		/// setting Name. It reads user.Id without a null check.
		/// </summary>
		async void LoadMore ()
		{
			YUser user = SessionController.GetInstance ().CurrentUser;
			if (this.category == "system") {
				List<YFriend> friends = await FriendController.GetInstance ().GetFriendsByUserId (user.Id);
				foreach (YFriend friend in friends) {
					MyFriends.Add (friend);
				}
			}
			MyFriends.NotifyChanges ();
		}

		async void OnItemAppearing (Object Sender, ItemVisibilityEventArgs e)
		{
			try {
				YFriend friend = (YFriend)e.Item;
				// An empty list has no last row to compare against.
				if (this.MyFriends.Count < 1) {
					return;
				}
					
				// Records that the final row of the list has come into view.
				if (friend == this.MyFriends [this.MyFriends.Count - 1]) {
					lastVisible = true;
				}
			} catch (Exception ex) {
				throw;
			}
		}

		async void OnItemDisappearing (Object Sender, ItemVisibilityEventArgs e)
		{
			try {
			} catch (Exception ex) {
				throw;
			}
		}
							
		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Clearing on logout keeps the previous user's friends from showing, and resetting
			// loaded makes the next appearance after login reload.
			if (SessionController.GetInstance ().CurrentUser == null) {
				if (MyFriends.Count > 0) {
					MyFriends.Clear ();
					MyFriends.NotifyChanges ();
					loaded = false;
				}
				var loginPage = new norteRa.MyAccount.LoginPage ();
				this.Navigation.PushAsync (loginPage);
			} else {
				if (!loaded) {
					LoadFriends(null, null);
					loaded = true;
				}
				// Friends added elsewhere are appended, and the returned list is then cleared
				// after use.
				List<YFriend> newFriends = FriendController.GetInstance ().GetNewAddedFriend ();
				if (newFriends.Count > 0) {
					foreach (YFriend friend in newFriends) {
						MyFriends.Add (friend);
					}
					newFriends.Clear ();
					MyFriends.NotifyChanges ();
				}
			}
		}

		public void FriendRequestStateChanged(FriendRequestStateChangeEvent e)
		{
			// Only accepted requests add a friend, and only when the list does not already contain
			// it.
			if (e.Accepted) {
				if (MyFriends.Contains (e.Friend) == false) {
					MyFriends.Add (e.Friend);
					MyFriends.NotifyChanges ();
				}
			}
		}

		public void Logedin(LoginEvent e)
		{
			// After login, a LoginPage left on top of this page's stack is popped without
			// animation.
			int numPages = Navigation.NavigationStack.Count;
			if (numPages > 0) {
				Page page = Navigation.NavigationStack [numPages - 1];
				if (page is norteRa.MyAccount.LoginPage) {
					Navigation.PopAsync (false);
				}
			}
		}

		public void Logedout(LogoutEvent e)
		{
			if (MyFriends.Count > 0) {
				MyFriends.Clear ();
				MyFriends.NotifyChanges ();
			}
			// Reset even when the list was already empty, so OnAppearing reloads for whoever logs
			// in next.
			loaded = false;
		}

	}

}
