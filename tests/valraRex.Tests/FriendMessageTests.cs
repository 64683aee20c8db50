/*
 * Drives the app's friend, friend-request, invitation, message and article pages on the main
 * thread and checks both what the pages show and what ends up in TestServer.Store. Each test makes
 * users with ServerTests.SignIn and sets up state through the controllers directly. It then starts
 * the app with FormsAppTests.StartApp and presses buttons, taps rows and swipes through the
 * helpers below. Every UI step goes through Ui, which runs the step, pumps until idle and fails on
 * any exception Forms reported. Alerts are captured and answered at once, so asserts can read
 * their text afterwards. Reads of the store are done under a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using fenmeRen.Controller;
using fenmeRen.Model;
using ImageCircle.Forms.Plugin.Abstractions;
using MR.Gestures;
using norteRa;
using norteRa.Articles;
using norteRa.Friends;
using norteRa.Home;
using norteRa.Message;
using norteRa.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using Button = Xamarin.Forms.Button;
using Forms = Xamarin.Forms.Platform.Android.Forms;
using ListView = Xamarin.Forms.ListView;

namespace valraRex.Tests
{
	/// <summary>Friends and messages (Friends, Message, Articles pages) through the app's pages against the server; alerts are answered yes.</summary>
	[Collection("App")]
	public class FriendMessageTests : IDisposable
	{
		/// <summary>
		/// Message text of every alert raised while this instance is subscribed, in order; asserts
		/// use Contains and Count on it, so repeats are kept.
		/// </summary>
		readonly List<string> alerts = new List<string>();
		/// <summary>
		/// Exceptions Forms reports as unhandled; the list is never cleared, so once one arrives
		/// every later Ui call in the same test also fails.
		/// </summary>
		readonly List<Exception> errors = new List<Exception>();
		/// <summary>
		/// Fetched on each use rather than cached, so it is always the controller instance the app
		/// itself uses.
		/// </summary>
		static FriendController Friends => FriendController.GetInstance();

		public FriendMessageTests()
		{
			// Each alert is recorded and resolved immediately: the result is true only when the
			// alert offered an accept button, so two-button confirmations are accepted and
			// one-button notices resolve false.
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => { alerts.Add(a.Message); a.Result.TrySetResult(a.Accept != null); });
			// Subscribed per instance; Dispose removes both hooks so a later test's alerts and
			// errors do not land in this instance's lists.
			Forms.UnhandledException += errors.Add;
		}

		public void Dispose()
		{
			// Without these two removals, the static MessagingCenter and UnhandledException would
			// keep feeding earlier instances after their test ends.
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			Forms.UnhandledException -= errors.Add;
		}

		/// <summary>Runs on the main thread till idle; the pages on screen get their platform as renderers give it (a page's alerts wait for it).</summary>
		void Ui(Action act)
		{
			// Runs act and waits for it, then pumps the main loop.
			Forms.RunOnMainThread(act);
			// Pump must succeed each round; Show then enables any page still without a platform,
			// which can release alerts or loads waiting on it, so pumping repeats until Show finds
			// nothing new.
			do Assert.True(Forms.Pump());
			while (Forms.RunOnMainThread(Show));
			// Checked after the loop so an exception thrown by work the step started still fails
			// this step.
			Assert.Empty(errors);
		}

		static bool Show()
		{
			// Walks the main page, every modal page and all their logical descendants and keeps
			// the pages not yet platform-enabled; with a tabbed main page this covers every tab's
			// navigation stack.
			var hidden = new[] { Application.Current.MainPage }.Concat(Application.Current.NavigationProxy.ModalStack).SelectMany(All).OfType<Page>().Where(p => !p.IsPlatformEnabled).ToList();
			foreach (var p in hidden)
				p.IsPlatformEnabled = true;
			// True tells Ui that another pump round is needed.
			return hidden.Count > 0;
		}

		/// <summary>
		/// Searches depth-first from root for the first button with exactly this text; First throws
		/// when none exists, so a missing button fails here.
		/// </summary>
		void Click(Element root, string text) => Ui(() => All(root).OfType<Button>().First(b => b.Text == text).SendClicked());

		/// <summary>
		/// Searches only inside the realized cell of that row, so same-text buttons in other rows
		/// are not hit.
		/// </summary>
		void ClickRow(ListView list, int row, string text) => Click(list.TemplatedItems[row], text);

		/// <summary>
		/// Sets the text and then presses search, in the order a user would type and submit.
		/// </summary>
		void Search(Page page, string text) => Ui(() => { var bar = All(page).OfType<SearchBar>().First(); bar.Text = text; bar.OnSearchButtonPressed(); });

		/// <summary>Scrolls to the last row and swipes as the list view reports it.</summary>
		void SwipeAtEnd(ListView list, Direction direction) => Ui(() => {
			// Reports the last realized cell as appearing before raising the swipe, the order a
			// scroll followed by a swipe produces; an empty list makes the index -1 and throws.
			list.SendCellAppearing(list.TemplatedItems[list.TemplatedItems.Count - 1]);
			((IGestureAwareElement)list).OnSwiped(new SwipeEventArgs { Direction = direction });
		});

		/// <summary>
		/// Pre-order, depth-first and lazy: the element first, then each logical child's subtree in
		/// child order.
		/// </summary>
		static IEnumerable<Element> All(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));

		static IEnumerable<string> Texts(Element e) => All(e).OfType<Label>().Select(l => l.Text);

		static ListView List(Element page) => All(page).OfType<ListView>().First();

		/// <summary>
		/// Casts the list's ItemsSource as it stands, so it reflects rows added or removed since
		/// the page loaded.
		/// </summary>
		static IEnumerable<T> Rows<T>(ListView list) => ((IEnumerable<object>)list.ItemsSource).Cast<T>();

		/// <summary>
		/// Index in ItemsSource order of the first match, or -1 when none matches.
		/// </summary>
		static int RowOf(ListView list, Func<YFriend, bool> pick) => Rows<YFriend>(list).ToList().FindIndex(f => pick(f));

		/// <summary>
		/// Always uses the password "pw", the one tests put back after setting a wrong one.
		/// </summary>
		static void As(YUser u) => SessionController.GetInstance().OnUserLogin(u, "pw");

		/// <summary>
		/// Signs in a new user and saves the names so the app shows them as, for example, "Ann
		/// Lee".
		/// </summary>
		static async Task<YUser> User(string first)
		{
			var u = await ServerTests.SignIn();
			u.FirstName = first;
			u.LastName = "Lee";
			await UserController.GetInstance().UpdateUserProfile(u);
			return u;
		}

		/// <summary>
		/// Sends the request as from, then accepts it as to; Single requires exactly one pending
		/// request from from. The session is left signed in as to.
		/// </summary>
		static async Task Befriend(YUser from, YUser to)
		{
			As(from);
			await Friends.SendFriendRequest(new YFriend { FromUserId = from.Id, ToUserId = to.Id, Status = 1 });
			As(to);
			await Friends.AcceptFrienRequest((await Friends.GetMyFriendRequestsByUserId(to.Id)).Single(f => f.FromUserId == from.Id));
		}

		/// <summary>
		/// Status of the friend row between the two users in either direction, or null when none
		/// exists; the tests expect 0 after a request, 1 after accepting, 2 after rejecting and
		/// null after deleting.
		/// </summary>
		static int? Relation(YUser a, YUser b)
		{
			var store = TestServer.Store;
			lock (store)
				return store.Friends.FirstOrDefault(f => (f.FromUserId == a.Id && f.ToUserId == b.Id) || (f.FromUserId == b.Id && f.ToUserId == a.Id))?.Status;
		}

		/// <summary>
		/// The main page is a tabbed page of navigation pages; the tests use index 3 for friends
		/// and 0 for home.
		/// </summary>
		static NavigationPage Tab(App app, int i) => (NavigationPage)((TabbedPage)app.MainPage).Children[i];

		[Fact]
		public async Task MyFriendsListOpenDeleteAndFollowLogin()
		{
			YUser ann = await User("Ann"), bob = await User("Bob"), cat = await User("Cat");
			await Befriend(bob, ann);
			await Befriend(cat, ann);
			// Signed out, so showing the friends tab must first send the user to the login page.
			SessionController.GetInstance().ClearInfo();
			var tab = Tab(FormsAppTests.StartApp(), 3);
			var page = (FriendMasterPage)tab.RootPage;

			Ui(page.SendAppearing);
			var login = Assert.IsType<LoginPage>(tab.CurrentPage);
			Ui(() => { var entries = All(login).OfType<Entry>().ToList(); entries[0].Text = ann.LoginName; entries[1].Text = "pw"; });
			Click(login, "登录");
			Assert.Same(page, tab.CurrentPage);
			// Showing the page again after login makes it load the list as the signed-in user.
			Ui(() => { page.SendDisappearing(); page.SendAppearing(); });
			var list = List(page);
			Assert.Equal(new[] { "Bob Lee", "Cat Lee" }, Rows<YFriend>(list).Select(f => f.Name).OrderBy(n => n));

			// Rows are found by name because only the sorted names are asserted, not the order.
			Ui(() => list.NotifyRowTapped(RowOf(list, f => f.Name == "Bob Lee"), null));
			var detail = Assert.IsType<FriendDetailPage>(tab.CurrentPage);
			Assert.Contains("Bob Lee", Texts(detail));
			Ui(() => { var avatar = All(detail).OfType<CircleImage>().First(); avatar.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(avatar); });
			Assert.IsType<DisplayAvatarPage>(detail.Navigation.ModalStack.Last());
			Ui(() => detail.Navigation.PopModalAsync());
			Click(detail, "删除好友");
			Assert.Same(page, tab.CurrentPage);
			// Deleting removes the server row, pops back to the list and drops that friend from
			// it.
			Assert.Null(Relation(ann, bob));
			Assert.Equal(new[] { "Cat Lee" }, Rows<YFriend>(list).Select(f => f.Name));

			ClickRow(list, 0, "消息");
			Assert.Equal(cat.Id, Assert.IsType<MessagePostPage>(tab.CurrentPage).Friend.FromUserId);
			Ui(() => tab.PopAsync());
			ClickRow(list, 0, "发消息");
			Assert.Equal(cat.Id, Assert.IsType<MessagePage>(tab.CurrentPage).mvvm.Message.ToUserId);
			Ui(() => tab.PopAsync());

			// Counts change events to show Logoff empties the same MyFriends collection the page
			// binds to.
			int told = 0;
			page.MyFriends.CollectionChanged += (s, e) => told++;
			// Logoff runs on the main thread; one pump then lets its changes reach the page.
			await Forms.RunOnMainThread(() => UserController.GetInstance().Logoff());
			Assert.True(Forms.Pump());
			Assert.Empty(page.MyFriends);
			Assert.True(told > 0);
		}

		[Fact]
		public async Task FriendRequestsAcceptRejectAndPageOn()
		{
			YUser ann = await User("Ann"), bob = await User("Bob"), cat = await User("Cat"), dan = await User("Dan");
			// These requests carry only ToUserId, unlike Befriend, which also sets FromUserId and
			// Status.
			foreach (var from in new[] { bob, cat })
			{
				As(from);
				await Friends.SendFriendRequest(new YFriend { ToUserId = ann.Id });
			}
			As(ann);
			var tab = Tab(FormsAppTests.StartApp(), 3);
			var friends = (FriendMasterPage)tab.RootPage;
			Click(friends, "好友请求");
			var requests = Assert.IsType<FriendRequestPage>(tab.CurrentPage);
			var list = List(requests);
			Assert.Equal(new[] { "Bob Lee", "Cat Lee" }, Rows<YFriend>(list).Select(f => f.Name).OrderBy(n => n));

			// Dan's request arrives after the list is shown; the first swipe picks it up and the
			// second must add no duplicates.
			As(dan);
			await Friends.SendFriendRequest(new YFriend { ToUserId = ann.Id });
			As(ann);
			SwipeAtEnd(list, Direction.Up);
			Assert.Equal(new[] { "Bob Lee", "Cat Lee", "Dan Lee" }, Rows<YFriend>(list).Select(f => f.Name).OrderBy(n => n));
			SwipeAtEnd(list, Direction.Up);
			Assert.Equal(3, Rows<YFriend>(list).Count());

			Ui(() => list.NotifyRowTapped(RowOf(list, f => f.FromUserId == bob.Id), null));
			Click(tab.CurrentPage, "加为好友");
			Assert.Equal(1, Relation(ann, bob));
			Assert.Contains("Bob Lee", Texts(Assert.IsType<FriendDetailPage>(tab.CurrentPage)));
			Assert.Contains(friends.MyFriends, f => f.FromUserId == bob.Id);
			// Accepted already: accepting again on its page or its row still listed is refused and told.
			Ui(() => tab.PopAsync());
			// Pressing accept again on the detail page of the already accepted request.
			Click(tab.CurrentPage, "加为好友");
			Ui(() => tab.PopAsync());
			ClickRow(list, RowOf(list, f => f.FromUserId == bob.Id), "接受");
			Assert.Same(requests, tab.CurrentPage);
			// Each of the two repeat accepts raises the same failure alert once.
			Assert.Equal(2, alerts.Count(a => a == "朋友邀请接受失败，请稍后再试"));
			// The requests page is opened afresh so its list comes back from the server.
			Ui(() => tab.PopToRootAsync());
			Click(friends, "好友请求");
			requests = (FriendRequestPage)tab.CurrentPage;
			list = List(requests);

			Ui(() => list.NotifyRowTapped(RowOf(list, f => f.FromUserId == cat.Id), null));
			Click(tab.CurrentPage, "拒绝");
			Assert.Same(requests, tab.CurrentPage);
			// Rejecting returns to the requests page, stores status 2 and removes the row.
			Assert.Equal(2, Relation(ann, cat));
			Assert.DoesNotContain(Rows<YFriend>(list), f => f.FromUserId == cat.Id);

			// Accepting from a row goes on to the friend's detail page and shows a success alert.
			ClickRow(list, RowOf(list, f => f.FromUserId == dan.Id), "接受");
			Assert.Equal(1, Relation(ann, dan));
			Assert.Contains("好友邀请已接受，给好友发短信", alerts);
			Assert.IsType<FriendDetailPage>(tab.CurrentPage);
		}

		[Fact]
		public async Task RecommendationsAndSearchSendRequests()
		{
			YUser ann = await User("Ann"), bob = await User("Bob");
			As(ann);
			var tab = Tab(FormsAppTests.StartApp(), 3);
			Click(tab.RootPage, "好友推荐");
			var recommended = Assert.IsType<RecommendedFriendPage>(tab.CurrentPage);
			var list = List(recommended);
			var shown = Rows<YFriend>(list).ToList();
			// The page lists the controller's recommendations in the same order.
			Assert.Equal((await Friends.GetRecommendedFriendsByUserId(ann.Id)).Select(f => f.Id), shown.Select(f => f.Id));
			SessionController.GetInstance().Password = "wrong";   // the server refuses the request
			ClickRow(list, 0, "加为好友");
			Assert.Contains("好友请求发送失败，请稍后再试", alerts);
			// A refused request leaves the row's Added flag false, so it can be sent again.
			Assert.False(shown[0].Added);
			SessionController.GetInstance().Password = "pw";
			ClickRow(list, 0, "加为好友");
			// A request that succeeds stores status 0 and marks the shown row as added.
			Assert.Equal(0, Relation(ann, TestServer.Store.User(shown[0].Id)));
			Assert.True(shown[0].Added);
			Assert.Contains("您的好友请求已发出", alerts);
			Ui(() => tab.PopAsync());

			Click(tab.RootPage, "好友搜索");
			var search = Assert.IsType<FriendSearchPage>(tab.CurrentPage);
			// Neither search leaves the search page; the one matching nobody sets the error text.
			Search(search, "");
			Search(search, "no-such-user-" + Guid.NewGuid());
			Assert.Same(search, tab.CurrentPage);
			Assert.Equal("No results found", search.mvvm.Errors);
			Search(search, bob.LoginName);
			// Search results are shown on a RecommendedFriendPage pushed onto the tab.
			list = List(Assert.IsType<RecommendedFriendPage>(tab.CurrentPage));
			Assert.Equal(new[] { "Bob Lee" }, Rows<YFriend>(list).Select(f => f.Name));
			Ui(() => list.NotifyRowTapped(0, null));
			var detail = Assert.IsType<RecommendedFriendDetailPage>(tab.CurrentPage);
			SessionController.GetInstance().Password = "wrong";
			Click(detail, "加为好友");
			Assert.Null(Relation(ann, bob));
			SessionController.GetInstance().Password = "pw";
			Click(detail, "加为好友");
			// The button's text changes once the request has gone.
			Assert.Contains("请求已发出", All(detail).OfType<Button>().Select(b => b.Text));
			Assert.Equal(0, Relation(ann, bob));
			Assert.True(Rows<YFriend>(list).Single().Added);
		}

		[Fact]
		public async Task InvitationIsValidatedThenSent()
		{
			var ann = await User("Ann");
			var tab = Tab(FormsAppTests.StartApp(), 3);
			Click(tab.RootPage, "邀请好友");
			var invite = Assert.IsType<FriendInvitePage>(tab.CurrentPage);
			// The user id makes the address unique, so the referral lookup matches only this
			// invitation.
			var email = "eve" + ann.Id + "@friends.example";
			Func<List<Referral>> sent = () => { lock (TestServer.Store) return TestServer.Store.Referrals.Where(r => r.UserId == ann.Id).ToList(); };

			// Each failed attempt sets an error, and the second, with an email but no names, still
			// sends nothing.
			Click(invite, "发出邀请");
			Assert.NotEmpty(invite.mvvm.Errors);
			Ui(() => All(invite).OfType<Entry>().Last().Text = email);
			Click(invite, "发出邀请");
			Assert.NotEmpty(invite.mvvm.Errors);
			Assert.Empty(sent());

			Ui(() => { var entries = All(invite).OfType<Entry>().ToList(); entries[0].Text = "Eve"; entries[1].Text = "Lee"; });
			Click(invite, "发出邀请");
			Assert.Equal(email, sent().Single().ToFriendEmail);
			Assert.Contains("好友邀请已发", alerts);
			// A sent invitation returns the tab to its root page.
			Assert.Same(tab.RootPage, tab.CurrentPage);
		}

		[Fact]
		public async Task MessagesWithAFriendSendPageOnAndDelete()
		{
			YUser ann = await User("Ann"), bob = await User("Bob");
			// Befriend leaves the session signed in as bob, so messages below go from bob to ann.
			await Befriend(ann, bob);
			FormsAppTests.StartApp();
			NavigationPage tab;
			lock (TestServer.Store)   // the server answers once the friends tab is shown: the start's load is not back yet
				tab = Forms.RunOnMainThread(() => { var t = Tab(new App(), 3); t.RootPage.SendAppearing(); return t; });
			// The empty step only pumps now that the lock is released, letting the held server
			// calls answer.
			Ui(() => { });
			var friends = (FriendMasterPage)tab.RootPage;
			Assert.Single(friends.MyFriends);
			ClickRow(List(friends), 0, "发消息");
			var write = Assert.IsType<MessagePage>(tab.CurrentPage);
			// Sending with an empty editor is refused with a validation error.
			Click(write, "发送");
			Assert.Equal("Content can not be blank.", write.mvvm.Errors);
			Ui(() => All(write).OfType<Editor>().Single().Text = "hello 0");
			Click(write, "发送");
			Assert.Contains("消息已经发送", alerts);
			// Twenty more messages make 21 from bob to ann, one more than the first page shows.
			for (int i = 1; i <= 20; i++)
				await MessageController.GetInstance().SendMessage(new YNote { Category = "friend", ToUserId = ann.Id, Detail = "hello " + i, Title = "t" + i });
			lock (TestServer.Store)
				Assert.Equal(21, TestServer.Store.Notes.Count(n => n.FromUserId == bob.Id && n.ToUserId == ann.Id));

			// Now ann reads; the friends list is refreshed before opening bob's messages.
			As(ann);
			Ui(() => tab.PopToRootAsync());
			Click(friends, "刷新");
			ClickRow(List(friends), 0, "消息");
			var posts = Assert.IsType<MessagePostPage>(tab.CurrentPage);
			var list = List(posts);
			// Two swipes bring the 21st message, and Distinct shows no row was loaded twice.
			Assert.Equal(20, Rows<YMessage>(list).Count());
			SwipeAtEnd(list, Direction.Up);
			SwipeAtEnd(list, Direction.Up);
			var all = Rows<YMessage>(list).ToList();
			Assert.Equal(21, all.Select(m => m.Id).Distinct().Count());
			Assert.Equal(21, all.Count);
			Assert.All(all, m => Assert.Equal(bob.Id, m.FromUserId));

			Ui(() => list.NotifyRowTapped(3, null));
			Assert.Contains(all[3].Detail, Texts(tab.CurrentPage));
			// Deleting returns to the list and removes the row; the server keeps the note and sets
			// ReceiverStatus to 1.
			Click(tab.CurrentPage, "删除");
			Assert.Same(posts, tab.CurrentPage);
			Assert.DoesNotContain(all[3], Rows<YMessage>(list));
			lock (TestServer.Store)
				Assert.Equal(1, TestServer.Store.Notes.Single(n => n.Id == all[3].Id).ReceiverStatus);
		}

		[Fact]
		public async Task MyMessagesByCategorySearchOpenAndDelete()
		{
			YUser ann = await User("Ann"), bob = await User("Bob");
			// A six-character word unique to this run, put only into message index 4 below.
			var word = "w" + Guid.NewGuid().ToString("N").Substring(0, 6);
			// Four system notes with no recipient, added straight into the store under its lock.
			lock (TestServer.Store)
				for (int i = 0; i < 4; i++)
					TestServer.Store.Notes.Add(new YNote { Id = TestServer.Store.NextId(), Category = "system", Title = "s" + i, Detail = "d", CreatedDate = DateTime.UtcNow });
			As(bob);
			for (int i = 0; i < 6; i++)
				await MessageController.GetInstance().SendMessage(new YNote { Category = "friend", ToUserId = ann.Id, Title = "t" + i, Detail = i == 4 ? word : "d" });
			SessionController.GetInstance().ClearInfo();
			var tab = Tab(FormsAppTests.StartApp(), 0);
			// GotoMessages is invoked by reflection with the arguments an event handler gets.
			Ui(() => typeof(QuestionHomePage).GetMethod("GotoMessages").Invoke(tab.RootPage, new object[] { null, EventArgs.Empty }));
			var page = Assert.IsType<MessageDetailPage>(tab.CurrentPage);
			var list = List(page);
			// The page's first load is not awaited by its constructor: its rows come when they come.
			Assert.True(SpinWait.SpinUntil(() => Forms.RunOnMainThread(() => Rows<YMessage>(list).Any()), 10000));
			// The first page holds the first five system messages, in the controller's order.
			Assert.Equal((await MessageController.GetInstance().GetMyMessagesByCategory("system", 0, 5)).Select(m => m.Title), Rows<YMessage>(list).Select(m => m.Title));

			// Signed out, both deleting and switching to friend messages lead to the login page.
			ClickRow(list, 0, "删除");
			Assert.IsType<LoginPage>(tab.CurrentPage);
			Ui(() => tab.PopAsync());
			Click(page, "好友");
			Assert.IsType<LoginPage>(tab.CurrentPage);
			Ui(() => tab.PopAsync());
			// A right swipe at the end loads the next page, making ten system messages.
			SwipeAtEnd(list, Direction.Right);
			Assert.Equal((await MessageController.GetInstance().GetMyMessagesByCategory("system", 0, 10)).Select(m => m.Title), Rows<YMessage>(list).Select(m => m.Title));

			As(ann);
			Click(page, "好友");
			// As ann, the friend category shows the five newest messages, newest first.
			Assert.Equal(new[] { "t5", "t4", "t3", "t2", "t1" }, Rows<YMessage>(list).Select(m => m.Title));
			SwipeAtEnd(list, Direction.Right);
			Assert.Equal(6, Rows<YMessage>(list).Count());
			// With all six loaded the list reports that no more are available.
			Assert.False(page.Messages.hasMore);

			// Searching narrows the list to the one message holding the word.
			Search(page, word);
			Assert.Equal(new[] { "t4" }, Rows<YMessage>(list).Select(m => m.Title));
			Ui(() => list.NotifyRowTapped(0, null));
			Assert.Contains(word, Texts(Assert.IsType<MessageDisplayPage>(tab.CurrentPage)));
			Ui(() => tab.PopAsync());
			// Deleting from the row empties the filtered list and marks the note ReceiverStatus 1.
			ClickRow(list, 0, "删除");
			Assert.Empty(Rows<YMessage>(list));
			lock (TestServer.Store)
				Assert.Equal(1, TestServer.Store.Notes.Single(n => n.ToUserId == ann.Id && n.Detail == word).ReceiverStatus);
		}

		[Fact]
		public async Task ASystemMessageDeletedLeavesOnlyThatUsersList()
		{
			// Two fresh users who both see the same system messages.
			YUser ann = await ServerTests.SignIn(), bob = await ServerTests.SignIn();
			As(ann);
			var tab = Tab(FormsAppTests.StartApp(), 0);
			Ui(() => typeof(QuestionHomePage).GetMethod("GotoMessages").Invoke(tab.RootPage, new object[] { null, EventArgs.Empty }));
			var page = Assert.IsType<MessageDetailPage>(tab.CurrentPage);
			var list = List(page);
			// First requires the list to have at least one system message.
			var title = Rows<YMessage>(list).First().Title;
			ClickRow(list, 0, "删除");
			Click(page, "系统");
			Assert.DoesNotContain(title, Rows<YMessage>(list).Select(m => m.Title));
			As(bob);
			Click(page, "系统");
			Assert.Contains(title, Rows<YMessage>(list).Select(m => m.Title));
		}

		[Fact]
		public async Task PagesNothingOpensShowTheirContentWhenPushed()
		{
			var ann = await User("Ann");
			var tab = Tab(FormsAppTests.StartApp(), 3);

			// Pages built directly here are pushed to check they load content without any menu
			// leading to them.
			var mine = new MyFriendPage("recommend");
			Ui(() => tab.PushAsync(mine));
			var list = List(mine.Children[0]);
			Assert.Equal((await Friends.GetRecommendedFriendsByUserId(ann.Id)).Select(f => f.Id), Rows<YFriend>(list).Select(f => f.Id));
			Ui(() => list.NotifyRowTapped(0, null));
			Assert.IsType<RecommendedFriendDetailPage>(tab.CurrentPage);

			var messages = new MessageMasterDetailPage();
			Ui(() => tab.PushAsync(messages));
			// The message page's master menu is a table whose first section carries this title.
			Assert.Equal("Web Services", ((TableView)((ContentPage)messages.Master).Content).Root[0].Title);
			Assert.NotEmpty(Rows<YMessage>(List(messages.Detail)));

			var articles = new ArticleMasterDetailPage();
			Ui(() => tab.PushAsync(articles));
			list = List(articles.Master);
			// Articles load five at a time: five at first and ten after Load More.
			Assert.Equal(5, Rows<YArticle>(list).Count());
			Ui(() => list.SelectedItem = Rows<YArticle>(list).First());
			Assert.Contains(Rows<YArticle>(list).First().Title, Texts(articles.Detail));
			Click(articles.Master, "Load More");
			Assert.Equal(10, Rows<YArticle>(list).Count());
			Assert.IsType<ArticleCell>(list.TemplatedItems[0]);
		}
	}
}
