/*
 * Tests two event mechanisms. FrontEndEventManager keeps events matched by code and parameter: it
 * adds, finds and pops them, and compares a registered view's refresh time with its stored event.
 * EventManagerTests is itself the listener for the login, logout and friend-request managers of
 * the shared EventManagerController. It counts the calls it receives and removes itself in
 * finally, so later tests in the collection see no leftover listener.
 */
using System;
using fenmeRen.Controller;
using fenmeRen.Event;
using fenmeRen.Model;
using Xunit;

namespace valraRex.Tests
{
	public class FrontEndEventTests
	{
		[Fact]
		public void EventsAreAddedFoundAndPoppedByCodeAndParameter()
		{
			var manager = new FrontEndEventManager();
			var first = new FrontEndEvent(FrontEndEventCode.Delete, "question");
			manager.AddEvent(first);
			// A second Delete/"question" event dated a day later; the assertion below shows one
			// entry remains, keeping the first event's time.
			manager.AddEvent(new FrontEndEvent(FrontEndEventCode.Delete, "question") { LastEventTime = first.LastEventTime.AddDays(1) });

			Assert.Equal(first.LastEventTime, Assert.Single(manager.Events).LastEventTime);
			// Matching uses code and parameter: a new object with the same pair is found, while
			// Refresh with the same parameter is not.
			Assert.True(manager.ContainsEvent(new FrontEndEvent(FrontEndEventCode.Delete, "question")));
			Assert.False(manager.ContainsEvent(new FrontEndEvent(FrontEndEventCode.Refresh, "question")));
			Assert.True(manager.PopEvent(new FrontEndEvent(FrontEndEventCode.Delete, "question")));
			// Pop removes the match and returns true; a second pop finds nothing and returns
			// false.
			Assert.False(manager.PopEvent(new FrontEndEvent(FrontEndEventCode.Delete, "question")));
			Assert.Empty(manager.Events);
		}

		[Fact]
		public void ARegisteredViewNeedsRefreshOnlyWhenItsEventIsNewer()
		{
			var manager = new FrontEndEventManager();
			manager.RegisterRefreshUIView("friends");
			// Registering the view adds an event, and its time serves as the baseline for later
			// checks.
			var lastRefresh = manager.Events[0].LastEventTime;

			Assert.False(manager.NeedRefreshUIView("friends", lastRefresh));
			// An unregistered view does not need a refresh, even when asked with a time before the
			// baseline.
			Assert.False(manager.NeedRefreshUIView("messages", lastRefresh.AddDays(-1)));

			var again = new FrontEndEvent(FrontEndEventCode.UIRefresh, "friends") { LastEventTime = lastRefresh.AddSeconds(1) };
			manager.AddEvent(again);
			// Adding the newer UIRefresh event still leaves one entry, yet the check against
			// lastRefresh now returns true.
			Assert.Single(manager.Events);
			Assert.True(manager.NeedRefreshUIView("friends", lastRefresh));
		}
	}

	[Collection("App")]
	public class EventManagerTests : LoginEventListener, LogoutEventListener, FriendRequestStateChangeListener
	{
		int logins, logouts;
		FriendRequestStateChangeEvent lastFriendEvent;

		public void Logedin(LoginEvent e) { logins++; }
		public void Logedout(LogoutEvent e) { logouts++; }
		public void FriendRequestStateChanged(FriendRequestStateChangeEvent e) { lastFriendEvent = e; }

		[Fact]
		public void ListenersAreToldOnceAndNoMoreAfterRemoval()
		{
			var managers = EventManagerController.Instance;
			managers.LoginEventManager.AddLoginEventListener(this);
			// The same listener is added twice, yet it receives one login call, as asserted below.
			managers.LoginEventManager.AddLoginEventListener(this);
			managers.LogoutEventManager.AddLogoutEventListener(this);
			managers.FriendRequestStateChangeEventManager.AddFriendRequestStateChangeListener(this);
			try
			{
				managers.LoginEventManager.NotifyLoginEventListeners(new LoginEvent());
				managers.LogoutEventManager.NotifyLogoutEventListeners(new LogoutEvent());
				var friend = new YFriend();
				managers.FriendRequestStateChangeEventManager.NotifyFriendRequestStateListeners(new FriendRequestStateChangeEvent(friend, true));
				Assert.Equal(1, logins);
				Assert.Equal(1, logouts);
				Assert.Same(friend, lastFriendEvent.Friend);
				Assert.True(lastFriendEvent.Accepted);
			}
			finally
			{
				managers.LoginEventManager.RemoveLoginEventListener(this);
				managers.LogoutEventManager.RemoveLogoutEventListener(this);
				managers.FriendRequestStateChangeEventManager.RemoveFriendRequestStateChangeListener(this);
			}
			// After removal, a further notify leaves the count at 1.
			managers.LoginEventManager.NotifyLoginEventListeners(new LoginEvent());
			Assert.Equal(1, logins);
		}
	}
}
