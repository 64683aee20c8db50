using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Media;
using fenmeRen.Chat;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Model;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json.Linq;
using SQLite;
using norteRa;
using norteRa.Chatroom;
using norteRa.Chatroom.Consulting;
using norteRa.Consultants;
using norteRa.Message;
using norteRa.MyAccount;
using norteRa.SqliteDb;
using valraRex.Droid.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;

namespace valraRex.Tests
{
	/// <summary>The consultant jobs from their pages: the app as one user, a plain hub connection as the other, against the in-process server.</summary>
	[Collection("App")]
	public class ConsultingTests : IDisposable
	{
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
		static SignalrChatController Chat => SignalrChatController.GetInstance();
		readonly BlockingCollection<(Page Page, string Message)> alerts = new BlockingCollection<(Page, string)>();
		Party other;

		public ConsultingTests()
		{
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => { alerts.Add((p, a.Message)); a.SetResult(true); });
			SignalrChatController.currentLiveChatLogStatus = string.Empty;
			Clear();
		}

		static void Clear()
		{
			Chat.ClearSubscriber();
			Chat.ClearCallSubscriber();
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			if (SessionController.GetInstance().CurrentUser != null)
				Assert.True(Chat.DisconnectFromServer().Wait(Wait));
			other?.Connection.Stop();
			Clear();
			SessionController.GetInstance().ClearInfo();
		}

		/// <summary>The other party, signed in, hearing the call signals only.</summary>
		static Party Caller(int id) => Party.SignedIn(id, "ReceiveCall", "CallAccepted", "CallCanceled", "CallRejected");

		/// <summary>The pages shown get their platform as renderers give it (a page's alerts wait for it); true when there were new ones.</summary>
		static bool Show() => Forms.RunOnMainThread(() => new[] { Application.Current.MainPage }.Concat(Application.Current.NavigationProxy.ModalStack)
			.SelectMany(All).OfType<Page>().Where(p => !p.IsPlatformEnabled).ToList().Select(p => p.IsPlatformEnabled = true).Count() > 0);

		/// <summary>Waits till the main thread is idle and every page shown has its platform.</summary>
		static void Idle()
		{
			var end = DateTime.UtcNow + Wait;
			while (!Forms.Pump(TimeSpan.FromMilliseconds(100)) | Show())
				Assert.True(DateTime.UtcNow < end, "main thread busy");
		}

		static void Ui(Action a) { Forms.RunOnMainThread(a); Idle(); }

		/// <summary>Waits for f to give something (checked on the main thread), then for the main thread to be idle.</summary>
		static T Until<T>(Func<T> f) where T : class
		{
			var end = DateTime.UtcNow + Wait;
			T found;
			for (; Show() | (found = Forms.RunOnMainThread(f)) == null; Thread.Sleep(20))
				Assert.True(DateTime.UtcNow < end, "timed out");
			Idle();
			return found;
		}

		static void Until(Func<bool> f) => Until(() => f() ? "" : null);

		static IEnumerable<Element> All(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));

		static T Modal<T>() where T : Page => Until(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() as T);

		static void TapImage(Image image) => Ui(() => ((TapGestureRecognizer)image.GestureRecognizers[0]).SendTapped(image));

		static async Task LogIn(YUser u) =>
			SessionController.GetInstance().OnUserLogin((await UserController.GetInstance().ValidateUserLogin(u.LoginName, u.Password)).TheObject, u.Password);

		static void Tap(Element page, string text) => Ui(() => ((IButtonController)All(page).OfType<Button>().First(b => b.Text == text && b.IsVisible)).SendClicked());

		static string[] Texts(Element page) => Forms.RunOnMainThread(() => All(page).OfType<Label>().Where(l => l.IsVisible).Select(l => l.Text).ToArray());

		(Page Page, string Message) Alert()
		{
			Assert.True(alerts.TryTake(out var alert, Wait), "no alert");
			return alert;
		}

		static IEnumerable<int> Ids(IEnumerable<YConsultant> list) => list.Select(c => c.Id).ToList();

		static YConsultant Consultant(int i)
		{
			lock (TestServer.Store)
				return TestServer.Store.Users.OfType<YConsultant>().ElementAt(i);
		}

		static void Balance(YUser u, float value)
		{
			lock (TestServer.Store)
				TestServer.Store.Account(u.Id).CurrentBalance = value;
		}

		/// <summary>The app started as whoever is signed in, on its consultants tab.</summary>
		static (App, NavigationPage, ConsultantMasterPage) Start()
		{
			var app = FormsAppTests.StartApp();
			var tab = (NavigationPage)((TabbedPage)app.MainPage).Children[2];
			return (app, tab, (ConsultantMasterPage)tab.RootPage);
		}

		/// <summary>The consultant's detail page, opened from its row in the list.</summary>
		static ConsultantDetailPage Detail(NavigationPage tab, ConsultantMasterPage master, YConsultant c)
		{
			Ui(() => tab.PopToRootAsync());
			Until(() => master.Consultants.Any(x => x.Id == c.Id));
			var list = master.FindByName<ListView>("listView");
			Ui(() => list.NotifyRowTapped(master.Consultants.FindIndex(x => x.Id == c.Id), null));
			var detail = Assert.IsType<ConsultantDetailPage>(tab.CurrentPage);
			Until(() => detail.BindingContext != null);
			Ui(detail.SendAppearing);
			return detail;
		}

		/// <summary>A student with this balance, the consultant online on the hub, the student's ChatStartPage open.</summary>
		async Task<(YUser, YConsultant, NavigationPage, ChatStartPage)> CallStart(float balance)
		{
			var me = await ServerTests.SignIn();
			Balance(me, balance);
			var c = Consultant(2);
			other = Caller(c.Id);
			var (_, tab, master) = Start();
			var detail = Detail(tab, master, c);
			Until(() => Texts(detail).Contains("当前在线空闲"));
			Tap(detail, "立即咨询");
			var start = Assert.IsType<ChatStartPage>(tab.CurrentPage);
			Until(() => ((ChatStartPageMVVM)start.BindingContext).Balance != null);
			return (me, c, tab, start);
		}

		static void Choose(ConsultantMasterPage master, string tab) => Ui(() => master.ViewConsultantsCommand.Execute(tab));

		static Button RowButton(ListView list) => All(list.TemplatedItems[0]).OfType<Button>().First();

		[Fact]
		public async Task ConsultantListTabsSearchPagingFavouritesAndLogin()
		{
			var me = await ServerTests.SignIn();
			SessionController.GetInstance().ClearInfo();
			var pageSize = AppConfig.PageSize;
			AppConfig.PageSize = 2;
			try
			{
				var (_, tab, master) = Start();
				var list = master.FindByName<MR.Gestures.ListView>("listView");
				var all = Ids(await ConsultantController.GetInstance().GetRecommendedConsultants(0, 5));
				Until(() => Ids(master.Consultants).SequenceEqual(all.Take(2)));
				// The last row on screen and a swipe up bring the next page, once for two quick swipes.
				Ui(() => list.SendCellAppearing(list.TemplatedItems[1]));
				Ui(() => { for (int i = 0; i < 2; i++) list.OnSwiped(new MR.Gestures.SwipeEventArgs { Direction = MR.Gestures.Direction.Up }); });
				Until(() => Ids(master.Consultants).SequenceEqual(all));
				Assert.Equal(all, Ids(master.Consultants));
				// A page shorter than the page size is the end: a swipe after it loads nothing.
				AppConfig.PageSize = 5;
				Choose(master, "system");
				Until(() => Ids(master.Consultants).SequenceEqual(all));
				Ui(() => list.SendCellAppearing(list.TemplatedItems[all.Count() - 1]));
				Ui(() => list.OnSwiped(new MR.Gestures.SwipeEventArgs { Direction = MR.Gestures.Direction.Up }));
				Assert.Equal(all, Ids(master.Consultants));
				AppConfig.PageSize = 2;

				// A guest's favourites ask for a login; logged in, the list is back on the recommended tab.
				Choose(master, "favorite");
				var login = Until(() => tab.CurrentPage as LoginPage);
				Ui(() => { All(login).OfType<Entry>().First().Text = me.LoginName; All(login).OfType<Entry>().Last().Text = "pw"; });
				Tap(login, "登录");
				Until(() => tab.CurrentPage == master && ConsultantMasterPage.category == "system" && Ids(master.Consultants).SequenceEqual(all.Take(2)));

				// A row's button adds it to the favourites; in the favourite tab it removes it.
				var first = master.Consultants[0];
				Ui(() => ((IButtonController)RowButton(list)).SendClicked());
				Assert.Equal("添加成功", Alert().Message);
				Choose(master, "favorite");
				Until(() => Ids(master.Consultants).SequenceEqual(new[] { first.Id }));
				Assert.Equal("取消收藏", RowButton(list).Text);
				Ui(() => ((IButtonController)RowButton(list)).SendClicked());
				Assert.Equal("确实要删除?", Alert().Message);
				Until(() => master.Consultants.Count == 0);
				Assert.Empty(await ConsultantController.GetInstance().GetMyFavoriteConsultant());

				var search = master.FindByName<SearchBar>("searchText");
				Ui(() => { search.Text = "Finance"; search.OnSearchButtonPressed(); });
				Until(() => master.Consultants.Count > 0 && master.Consultants.All(c => c.Industry == "Finance"));
				other = Caller(Consultant(1).Id);
				Choose(master, "room");
				Until(() => Ids(master.Consultants).SequenceEqual(new[] { other.Id }));
				Choose(master, "history");
				Until(() => tab.CurrentPage as MyTransactionPage);
				Ui(() => tab.PopAsync());

				// Logging out resets the list to the recommended tab.
				Choose(master, "favorite");
				Until(() => ConsultantMasterPage.category == "favorite");
				Ui(() => UserController.GetInstance().Logoff());
				Until(() => ConsultantMasterPage.category == "system" && Ids(master.Consultants).SequenceEqual(all.Take(2)));
			}
			finally
			{
				AppConfig.PageSize = pageSize;
			}
		}

		[Fact]
		public void TheListShowsTheSeededPricesInDollars()
		{
			var (_, tab, master) = Start();
			Until(() => master.Consultants.Count == 3);
			var list = master.FindByName<ListView>("listView");
			Assert.Equal(new[] { "Alice $30.00", "Bob $25.00", "Carol $40.00" },
				Forms.RunOnMainThread(() => list.TemplatedItems.Select(cell => ((YConsultant)cell.BindingContext).NickName + " " + Texts(cell)[2]).OrderBy(x => x).ToList()));
		}

		[Fact]
		public async Task ConsultantDetailTabsFavouriteBookingAndFriendRequest()
		{
			var me = await ServerTests.SignIn();
			var c = Consultant(0);
			var (_, tab, master) = Start();
			var detail = Detail(tab, master, c);
			var mvvm = (ConsultantDetailPageMVVM)detail.BindingContext;
			Assert.Contains("当前不在线", Texts(detail));
			Tap(detail, "导师动态");
			Assert.Equal((false, true), (mvvm.ShowTab1, mvvm.ShowTab2));
			Ui(() => detail.FindByName<ListView>("ActivityListView").NotifyRowTapped(0, null));
			Assert.Equal(mvvm.Activities[0].Title, Assert.IsType<MessageDisplayPage>(tab.CurrentPage).Title);
			Ui(() => tab.PopAsync());
			Tap(detail, "用户评价");
			Assert.Equal((false, true), (mvvm.ShowTab2, mvvm.ShowTab3));
			Assert.Contains("服务次数 " + c.NumServices, Texts(detail));
			TapImage(detail.FindByName<Image>("Avatar"));
			TapImage(Modal<DisplayAvatarPage>().FindByName<Image>("avatar"));
			Assert.Empty(Application.Current.NavigationProxy.ModalStack);
			Tap(detail, "＋收藏");
			Assert.Equal("添加成功", Alert().Message);
			Assert.Contains(await ConsultantController.GetInstance().GetMyFavoriteConsultant(), x => x.Id == c.Id);

			// Offline: booking needs the price in the balance, then opens the booking address.
			Tap(detail, "立即预约");
			Assert.Equal("您的余额不够，请到账户充值", Alert().Message);
			Balance(me, c.Price.Value);
			Tap(detail, "立即预约");
			var opened = Device.PlatformServices.GetType().GetProperty("LastOpenedUri").GetValue(null);
			Assert.Equal(AppConfig.ScheduleURL + "?cid=" + c.Id + "&sid=" + me.Id, opened.ToString());

			// A consultant viewing another may ask to be friends; the request is remembered in the cache.
			var consultant = Consultant(1);
			await LogIn(consultant);
			new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "norteRa.db3")).Delete<FriendRequestSent>(c.Id);
			var sent = FriendController.GetInstance().GetFriendRequestSent();
			sent.Remove(c.Id);
			detail = Detail(tab, master, c);
			Assert.True(((ConsultantDetailPageMVVM)detail.BindingContext).IsMeConsultant);
			Assert.DoesNotContain("好友请求已发出", Texts(detail));
			Tap(detail, "加为好友");
			Assert.Equal("您的好友请求已发出， 请等待对方应答。", Alert().Message);
			lock (TestServer.Store)
				Assert.Contains(TestServer.Store.Friends, f => f.FromUserId == consultant.Id && f.ToUserId == c.Id);
			sent.Clear();
			Assert.Contains("好友请求已发出", Texts(Detail(tab, master, c)));
		}

		[Fact]
		public async Task StudentCallsAnOnlineConsultantWhoAcceptsAndTheEndShowsTheTransaction()
		{
			// A balance just over the price: enough for one call.
			var (me, c, tab, left) = await CallStart(Consultant(2).Price.Value + 1);
			// A start page left earlier has no part in the chat below.
			Ui(() => tab.PopAsync());
			Tap(tab.CurrentPage, "立即咨询");
			var start = Assert.IsType<ChatStartPage>(tab.CurrentPage);
			Until(() => ((ChatStartPageMVVM)start.BindingContext).Balance != null);
			string Money(float v) => "$" + (v / 100).ToString("0.00");
			var price = Money(c.Price.Value);
			Assert.Contains("账户余额 " + Money(c.Price.Value + 1), Texts(start));
			Assert.Contains("咨询价格 " + price + "/30分钟", Texts(start));
			Tap(start, "开始咨询");
			Assert.Equal(me.Id, (int)other.Next("ReceiveCall")[0]);
			var calling = Assert.IsType<CallingPage>(tab.CurrentPage);
			Assert.Contains("正在呼叫 " + c.Name + " 。。。", Texts(calling));

			other.Call("AcceptCall", c.Id, me.Id, c.Id, me.Id);
			var app = Application.Current;
			var room = Modal<ChatroomPage>();
			Until(() => tab.CurrentPage == start);
			Assert.Equal((c.Id, me.Id), (room.ChatLog.ConsultantId, room.ChatLog.StudentId));

			// The chat room (004's renderer) ends the call, closes and tells the pages.
			var tran = await Chat.SendEndCall(c.Id, room.ChatLog.Id).WaitAsync(Wait);
			Ui(() => { app.MainPage.Navigation.PopModalAsync(); MessagingCenter.Send(room, "ChatEnded", tran); });
			Assert.Contains(price, Texts(Until(() => tab.CurrentPage as TransactionDetailPage)));
			Assert.Empty(left.Navigation.NavigationStack);

			// Back on the start page the balance left shows, and it does not cover another call.
			Ui(() => tab.PopAsync());
			Assert.Contains("账户余额 " + Money(1), Texts(start));
			Tap(start, "开始咨询");
			Assert.Equal("您的余额不够，请到账户充值", Alert().Message);
			Assert.True(other.Quiet);
		}

		[Fact]
		public async Task TooLittleMoneyOfflineRejectedAndCancelledCallsEndOnTheStartPage()
		{
			var (me, c, tab, start) = await CallStart(1);
			Assert.Contains("您的余额不够，请到账户充值", Texts(start));
			Tap(start, "开始咨询");
			Assert.Equal("您的余额不够，请到账户充值", Alert().Message);
			Assert.True(other.Quiet);

			// Back on the detail page with money, the start page opens again.
			Balance(me, 10000);
			Ui(() => tab.PopAsync());
			Tap(tab.CurrentPage, "立即咨询");
			start = Assert.IsType<ChatStartPage>(tab.CurrentPage);
			Until(() => ((ChatStartPageMVVM)start.BindingContext).EnoughFund);
			Tap(start, "开始咨询");
			other.Next("ReceiveCall");
			other.Call("RejectCall", c.Id, me.Id);
			Until(() => tab.CurrentPage == start);
			Assert.Equal("呼叫被拒绝了", Alert().Message);

			Tap(start, "开始咨询");
			other.Next("ReceiveCall");
			Tap(tab.CurrentPage, "取消");
			Assert.Equal(me.Id, (int)other.Next("CallCanceled")[0]);
			Until(() => tab.CurrentPage == start);

			other.Connection.Stop();
			Assert.Equal(0, await ConsultantController.GetInstance().GetOnlineStatus(c.Id));
			Tap(start, "开始咨询");
			Assert.Equal("对方不在线或忙", Alert().Message);
			Assert.Same(start, tab.CurrentPage);
		}

		/// <summary>A consultant signed in to the app, a student on the hub.</summary>
		async Task<(App, YConsultant)> ConsultantApp()
		{
			var c = Consultant(1);
			var student = await ServerTests.SignIn();
			student.FirstName = "Sam";
			await UserController.GetInstance().UpdateUserProfile(student);
			other = Caller(student.Id);
			await LogIn(c);
			return (FormsAppTests.StartApp(), c);
		}

		CallingPage Called(YConsultant c)
		{
			other.Call("StartCall", other.Id, c.Id);
			return Modal<CallingPage>();
		}

		[Fact]
		public async Task ConsultantSetsAvailableInSettingsAndAcceptsACall()
		{
			var (app, c) = await ConsultantApp();
			Balance(c, 1250);
			Tap(((NavigationPage)((TabbedPage)app.MainPage).Children[2]).RootPage, "导师设置");
			var settings = Modal<ConsultantSettingsPage>();
			Until(() => Texts(settings).Contains("账户余额 $12.50"));
			Tap(settings, "设置空闲");
			Assert.Equal("可以接受咨询", Alert().Message);
			Assert.Empty(app.MainPage.Navigation.ModalStack);
			Assert.Equal(2, await ConsultantController.GetInstance().GetOnlineStatus(c.Id));

			// A call rings on the calling page; accepting opens the chat room and tells the caller.
			var calling = Called(c);
			Assert.Contains("Sam 正在呼叫您 。。。", Texts(calling));
			Ui(calling.SendAppearing);
			Assert.True(((MediaPlayer)typeof(AudioService).GetField("_mediaPlayer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).IsPlaying);
			Tap(calling, "接听");
			var log = other.Next("CallAccepted")[1].ToObject<YChatLog>();
			var room = Modal<ChatroomPage>();
			Assert.Equal((log.Id, other.Id), (room.ChatLog.Id, room.User.Id));

			// The waiting room's listener opens a consulting chat room for a customer's room.
			var info = new SolnenexClientRoomInfo();
			Ui(() => ConsultingManager.GetInstance().ConsultingListener.OpenChatRoom(info));
			var consulting = Assert.IsType<ConsultingChatroomPage>(app.MainPage.Navigation.ModalStack.Last());
			Assert.Same(info, ((ChatroomPageMvvm)consulting.BindingContext).Info);
			Assert.Same(consulting, ConsultingManager.GetInstance().CurrentChatroom);
		}

		[Fact]
		public async Task ConsultantAvailableFromTheAccountPageRejectsACallAndIsToldOfACancel()
		{
			var (app, c) = await ConsultantApp();
			var tab = ((MainTabbedPage)app.MainPage).AccountTab;
			var items = ((AboutMeHomePageMVVM)tab.RootPage.BindingContext).MenuItems;
			Ui(() => tab.RootPage.FindByName<ListView>("listView").NotifyRowTapped(items.IndexOf(items.First(m => m.Title == "我的账号")), null));
			var account = Assert.IsType<MyAccountPage>(tab.CurrentPage);
			Until(() => Texts(account).Length > 1);
			Tap(account, "设置空闲");
			Assert.Equal("可以接受咨询", Alert().Message);
			Assert.Contains("已设置空闲", Texts(account));

			// Rejecting tells the caller; a caller's cancel closes the page with a notice on the page shown.
			Tap(Called(c), "拒绝");
			Assert.Equal(c.Id, (int)other.Next("CallRejected")[0]);
			Assert.Empty(app.MainPage.Navigation.ModalStack);
			Called(c);
			other.Call("CancelCall", other.Id, c.Id);
			Assert.Equal((app.MainPage, "呼叫取消了"), Alert());
			Assert.Empty(app.MainPage.Navigation.ModalStack);

			// Logging out leaves the hub: the consultant is no longer offered as available.
			Assert.Contains(c.Id, Ids(await ConsultantController.GetInstance().GetAvailableConsultants(0, 100)));
			Ui(() => tab.PopToRootAsync());
			Ui(tab.RootPage.SendAppearing);
			Ui(() => tab.RootPage.FindByName<ListView>("listView").NotifyRowTapped(items.IndexOf(items.First(m => m.Title == "退出账号")), null));
			Assert.Equal("确认退出", Alert().Message);
			Until(() => SessionController.GetInstance().CurrentUser == null);
			Assert.DoesNotContain(c.Id, Ids(await ConsultantController.GetInstance().GetAvailableConsultants(0, 100)));
		}
	}
}
