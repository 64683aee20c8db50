/*
 * Drives the app's account pages end to end through their own controls against the in-process
 * server, then checks the alerts shown, the pages reached, the server's store and the local SQLite
 * cache. Each test starts the app with Start and acts only through Tap, Type, Menu and row taps,
 * each wrapped in Ui, which runs the action on the main thread and pumps until no newly shown page
 * is left to mark. Every alert is recorded and answered with true, so confirmations go ahead. The
 * picker is pointed at a temp file, so each photo pick yields that file. The constructor and
 * Dispose set this up and undo it for each test, and Dispose also clears the signed-in session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using FFImageLoading.Forms.Sample.Pages;
using fenmeRen.Controller;
using fenmeRen.Event;
using fenmeRen.Model;
using norteRa;
using norteRa.MyAccount;
using norteRa.Payment;
using norteRa.QAs;
using norteRa.SqliteDb;
using norteRa.User;
using norteRa.Util;
using Server;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XLabs.Platform.Services.Media;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;

namespace valraRex.Tests
{
	/// <summary>The account jobs (005 MyAccount, Payment, User, the avatar crop flow) from their pages, against the in-process server.</summary>
	[Collection("App")]
	public class AccountTests : IDisposable, LogoutEventListener
	{
		/// <summary>
		/// Messages of every alert in the order shown; tests compare the whole list to prove which
		/// checks fired and in what order.
		/// </summary>
		readonly List<string> alerts = new List<string>();
		/// <summary>
		/// pictureBefore keeps the picker's static file setting so Dispose can restore it for other
		/// tests.
		/// </summary>
		readonly string picture = Path.GetTempFileName(), pictureBefore = MediaPicker.PictureFile;
		/// <summary>
		/// Counted by Logedout while this test is registered as a logout listener; one logout must
		/// give exactly 1.
		/// </summary>
		int logouts;

		public AccountTests()
		{
			// Answering each alert with true accepts confirmations such as the logout prompt; the
			// page's awaited alert completes only once SetResult is called.
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => { alerts.Add(a.Message); a.SetResult(true); });
			// Sixteen random bytes, unique to this test, later compared with what the server and
			// the cache hold.
			File.WriteAllBytes(picture, Guid.NewGuid().ToByteArray());
			MediaPicker.PictureFile = picture;
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			// Clears the session so the next test does not start signed in as this test's user.
			SessionController.GetInstance().ClearInfo();
			File.Delete(picture);
			MediaPicker.PictureFile = pictureBefore;
		}

		public void Logedout(LogoutEvent e) => logouts++;

		/// <summary>
		/// Looked up as public or non-public, since MarkShown must set it by reflection.
		/// </summary>
		static readonly PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

		/// <summary>Runs on the main thread till idle, marking the pages shown as the platform's renderers do (a page's alerts wait for it).</summary>
		static T Ui<T>(Func<T> f)
		{
			var result = Forms.RunOnMainThread(f);
			// At most 20 rounds: each pump must report true, then MarkShown marks pages that
			// appeared; when none did, the UI is idle and the loop stops early.
			for (int i = 0; i < 20; i++)
			{
				Assert.True(Forms.Pump());
				if (!Forms.RunOnMainThread(MarkShown))
					break;
			}
			return result;
		}

		static bool MarkShown()
		{
			// Takes the main page, every modal page and all their descendants, keeping only pages
			// not yet marked; it returns true only if it marked some, telling Ui to pump again for
			// what those pages now do.
			var pages = new[] { Application.Current.MainPage }.Concat(Application.Current.NavigationProxy.ModalStack).SelectMany(All)
				.OfType<Page>().Where(p => !(bool)platformEnabled.GetValue(p)).ToList();
			foreach (var p in pages)
				platformEnabled.SetValue(p, true);
			return pages.Count > 0;
		}

		static void Ui(Action a) => Ui<object>(() => { a(); return null; });

		static IEnumerable<Element> All(Element root)
		{
			// Iterative depth-first walk; seen skips nulls and any element met twice.
			var seen = new HashSet<Element>();
			var stack = new Stack<Element>(new[] { root });
			while (stack.Count > 0)
			{
				var e = stack.Pop();
				if (e == null || !seen.Add(e))
					continue;
				yield return e;
				// Children are pushed reversed so the first child pops first, giving document
				// order; a ViewCell's View is appended so the walk reaches into cells, and the
				// null appended for other elements is skipped on pop. Example: children A, B push
				// B, A, null; null pops and is skipped, then A with its subtree, then B.
				foreach (var c in ((IElementController)e).LogicalChildren.Reverse().Append(e is ViewCell cell ? cell.View : null))
					stack.Push(c);
			}
		}

		/// <summary>
		/// The first button with that text anywhere under the element; First throws when there is
		/// none, failing the test.
		/// </summary>
		static void Tap(Element page, string text) => Ui(() => ((IButtonController)All(page).OfType<Button>().First(b => b.Text == text)).SendClicked());

		/// <summary>
		/// Fields are found by their placeholder text, so tests name an entry by what it shows when
		/// empty.
		/// </summary>
		static void Type(Page page, string placeholder, string text) => Ui(() => All(page).OfType<Entry>().First(e => e.Placeholder == placeholder).Text = text);

		static string[] Texts(Page page) => All(page).OfType<Label>().Select(l => l.Text).ToArray();

		/// <summary>
		/// Item i as bound to its cell, in the list's display order.
		/// </summary>
		static T Row<T>(ListView list, int i) => (T)list.TemplatedItems[i].BindingContext;

		/// <summary>The app started signed in as a new user (or as nobody), on its account tab.</summary>
		static async Task<(YUser, NavigationPage, AboutMeHomePage)> Start(bool signedIn = true)
		{
			// A new user is signed in even when signedIn is false, so signed-out tests still get
			// an existing account's email and nickname to reuse.
			var me = await ServerTests.SignIn();
			if (!signedIn)
				SessionController.GetInstance().ClearInfo();
			// The account tab is a NavigationPage whose root is the home page.
			var tab = ((MainTabbedPage)FormsAppTests.StartApp().MainPage).AccountTab;
			return (me, tab, (AboutMeHomePage)tab.RootPage);
		}

		/// <summary>Taps the menu row; opened sees the page it opens before that page's loads come back.</summary>
		static Page Menu(NavigationPage tab, AboutMeHomePage home, string title, Action<Page> opened = null)
		{
			var list = home.FindByName<ListView>("listView");
			var items = ((AboutMeHomePageMVVM)home.BindingContext).MenuItems;
			// opened runs in the same main-thread call as the tap, before Ui pumps, so it can hook
			// the new page before its loads finish; MyTransactionsListedAndOpened counts list rows
			// this way.
			Ui(() => { list.NotifyRowTapped(items.IndexOf(items.First(m => m.Title == title)), null); opened?.Invoke(tab.CurrentPage); });
			return tab.CurrentPage;
		}

		[Fact]
		public async Task LogInWithTheAvatarCachedThenLogOut()
		{
			var (me, tab, home) = await Start();
			var thumb = Guid.NewGuid().ToByteArray();
			await AvatarController.GetInstance().ChangeAvatar(new Avatar { UserID = me.Id, Thumbnail = thumb });
			// Signed out so the login has to go through the page.
			SessionController.GetInstance().ClearInfo();
			// Ids start again with each server: drop what an earlier run cached under this one.
			using (var db = new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "norteRa.db3")))
				db.Delete<UserAvatar>(me.Id);
			EventManagerController.Instance.LogoutEventManager.AddLogoutEventListener(this);

			Tap(home, "登录");
			var login = Assert.IsType<LoginPage>(tab.CurrentPage);
			Type(login, "Email", me.LoginName);
			Type(login, "密码", "nope");
			Tap(login, "登录");
			// Single proves the wrong password gives exactly one alert, and no user is signed in.
			Assert.Equal("登录失败", alerts.Single());
			Assert.Null(SessionController.GetInstance().CurrentUser);

			// The test expects "pw" to be this user's password, so this login succeeds and returns
			// to the home page.
			Type(login, "密码", "pw");
			Tap(login, "登录");
			Assert.Same(home, tab.CurrentPage);
			Assert.Equal(me.Id, SessionController.GetInstance().CurrentUser.Id);
			// The cached row was deleted above, so a matching thumbnail here proves the login
			// fetched it again.
			Assert.Equal(thumb, (await SqliteDbManager.Instance.GetUserAvatar(me.Id)).ThumbnailBytes);
			Ui(() => home.SendAppearing());
			Assert.Contains(me.Email, Texts(home));

			// The confirmation is accepted by the constructor's handler, so the logout happens
			// within this Menu call.
			Menu(tab, home, "退出账号");
			// Removed before the asserts; the event has already fired during Menu.
			EventManagerController.Instance.LogoutEventManager.RemoveLogoutEventListener(this);
			Assert.Equal("确认退出", alerts.Last());
			Assert.Null(SessionController.GetInstance().CurrentUser);
			Assert.Equal(1, logouts);
			Assert.False(((AboutMeHomePageMVVM)home.BindingContext).IsLoggedIn);
		}

		[Fact]
		public async Task RegisterRefusesTakenEmailAndNickname()
		{
			var (taken, tab, home) = await Start(signedIn: false);
			Tap(home, "登录");
			Tap(tab.CurrentPage, "注册新用户");
			var page = Assert.IsType<UserRegistrationPage>(tab.CurrentPage);
			var name = "r" + Guid.NewGuid().ToString("N").Substring(0, 8);
			foreach (var (field, value) in new[] { ("Email", taken.Email), ("密码", "pw"), ("确认密码", "px"), ("姓", "Li"), ("名", "Ann"), ("昵称", name) })
				Type(page, field, value);
			// The email is taken and the passwords differ ("pw" against "px"), yet only the
			// mismatch alert comes, so the password check runs before the email check.
			Tap(page, "注册");
			// Each later submit fixes one fault and meets the next: taken email, taken nickname,
			// then success, one alert per tap.
			Type(page, "确认密码", "pw");
			Tap(page, "注册");
			Type(page, "Email", name + "@students.example");
			Type(page, "昵称", taken.NickName);
			Tap(page, "注册");
			Type(page, "昵称", name);
			Tap(page, "注册");
			Assert.Equal(new[] { "两个密码不匹配", "您输入的邮箱已注册: " + taken.Email, "昵称已经使用: " + taken.NickName, "注册成功，请返回登录" }, alerts);
			var user = TestServer.Store.Users.Single(u => u.Email == name + "@students.example");
			// The server stores the registered user with type 101 and the typed names.
			Assert.Equal((name, "Ann", 101), (user.NickName, user.FirstName, user.UserType));
			Assert.IsType<LoginPage>(tab.CurrentPage);
			// After success the app is back on LoginPage; the same registration page is pushed
			// again to reach the agreement link.
			Ui(() => tab.PushAsync(page));
			Tap(page, "用户协议");
			Assert.IsType<SOLNENEXContractPage>(tab.CurrentPage);
		}

		[Fact]
		public async Task ResetPasswordOnlyForAKnownEmail()
		{
			var (me, tab, home) = await Start(signedIn: false);
			Tap(home, "登录");
			Tap(tab.CurrentPage, "忘记密码");
			var page = Assert.IsType<ResetPasswordPage>(tab.CurrentPage);
			Type(page, "Email", "nobody@students.example");
			Tap(page, "重置密码");
			// An unknown email alerts and keeps the page open; a known one alerts and returns to
			// the login page.
			Assert.Same(page, tab.CurrentPage);
			Type(page, "Email", me.Email);
			Tap(page, "重置密码");
			Assert.Equal(new[] { "查无此邮箱号码", "请稍后查看邮箱， 按指示重置密码" }, alerts);
			Assert.IsType<LoginPage>(tab.CurrentPage);
			// The controller reports false in TheObject for an address the server does not know.
			Assert.False((await UserController.GetInstance().RetrievePasswordByEmail("a@a.com")).TheObject);
		}

		[Fact]
		public async Task ApplyAsConsultant()
		{
			var (me, tab, home) = await Start(signedIn: false);
			// Consultant sign-up starts from the first tab's root page, not from the account tab.
			var homeTab = (NavigationPage)((TabbedPage)Application.Current.MainPage).Children[0];
			Tap(homeTab.RootPage, "导师注册");
			var page = Assert.IsType<ConsultantApplicationPage>(homeTab.CurrentPage);
			var email = "c" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@consultants.example";
			foreach (var (field, value) in new[] { ("Email", email), ("密码", "pw"), ("确认密码", "pw"), ("昵称", email), ("姓", "Wang"), ("名", "Lei"),
				("毕业学校", "Columbia University"), ("专业", "Finance"), ("学位", "MBA") })
				Type(page, field, value);
			Tap(page, "提交申请");
			// With every text filled but no picker chosen, the sex check fires first.
			Assert.Equal("请选择性别", alerts.Last());
			// Index 0 in each of the three pickers; the server then records Sex "M" and USStatus
			// 0, as asserted below.
			Ui(() => { foreach (var p in new[] { "sexPicker", "visaPicker", "orgPicker" }) page.FindByName<Picker>(p).SelectedIndex = 0; });
			Tap(page, "提交申请");
			Assert.Equal("启明团队将尽快与您联系,进一步办理导师注册手续,请您耐心等候。", alerts.Last());
			var user = TestServer.Store.Users.Single(u => u.Email == email);
			var application = TestServer.Store.Applications.Single(a => a.Email == email);
			Assert.Equal((user.Id, "M", "Columbia University", 0), (application.UserId, application.Sex, application.USUniversity, application.USStatus));
			// After the success alert the home tab is back on its root page.
			Assert.Same(homeTab.RootPage, homeTab.CurrentPage);
		}

		[Fact]
		public async Task ProfileShowsMeSavesEditsAndShowsAPickedPicture()
		{
			var (me, tab, home) = await Start();
			var page = Menu(tab, home, "编辑个人信息");
			Assert.Contains(me.Email, Texts(page));
			Type(page, "名", "Mei");
			Type(page, "微信", "mei_wx");
			Tap(page, "保存");
			Assert.Equal("您的信息已保存", alerts.Single());
			var saved = TestServer.Store.User(me.Id);
			Assert.Equal(("Mei", "mei_wx"), (saved.FirstName, saved.WeChat));

			Tap(page, "选择头像");
			// GetTempFileName gives a full path, so it matches the stub's Path.GetFullPath of the
			// picked file.
			Assert.Equal(picture, ((FileImageSource)page.FindByName<Image>("MyAvatar").Source).File);
		}

		[Fact]
		public async Task CroppedAvatarIsSavedAndShownFromTheProfile()
		{
			var (me, tab, home) = await Start();
			var profile = Menu(tab, home, "编辑个人信息");
			var avatar = profile.FindByName<Image>("MyAvatar");
			// Tapping the avatar replaces Application.Current.MainPage with a NavigationPage
			// holding the crop flow.
			Ui(() => ((TapGestureRecognizer)avatar.GestureRecognizers[0]).SendTapped(avatar));
			var crop = (NavigationPage)Application.Current.MainPage;
			var menu = All(crop.RootPage).OfType<ListView>().Single();
			// Group 0, row 1 of the crop menu's only list, which leads to CropTransformationPage.
			Ui(() => menu.NotifyRowTapped(0, 1, null));
			Tap(Assert.IsType<CropTransformationPage>(crop.CurrentPage), "确认");

			// Confirming restores the tabbed main page with the account tab current and the
			// profile page still on its stack.
			var root = Assert.IsType<MainTabbedPage>(Application.Current.MainPage);
			Assert.Same(root.AccountTab, root.CurrentPage);
			Assert.Equal(new[] { "AboutMeHomePage", "MyProfilePage" }, root.AccountTab.Navigation.NavigationStack.Select(p => p.GetType().Name));
			// The same bytes must reach the server's thumbnail, the cache's original bytes and the
			// session user's avatar data.
			var bytes = File.ReadAllBytes(picture);
			Assert.Equal(bytes, TestServer.Store.Avatars[me.Id].Thumbnail);
			Assert.Equal(bytes, (await SqliteDbManager.Instance.GetUserAvatar(me.Id)).OriginalBytes);
			Assert.Equal(bytes, SessionController.GetInstance().CurrentUser.Avatardata);

			var show = Ui(() => { var p = new DisplayAvatarPage(me.Id); root.AccountTab.CurrentPage.Navigation.PushModalAsync(p); return p; });
			// Appearing loads the avatar from a stream; tapping the image closes the modal.
			Ui(() => show.SendAppearing());
			var image = show.FindByName<Image>("avatar");
			Assert.IsType<StreamImageSource>(image.Source);
			Ui(() => ((TapGestureRecognizer)image.GestureRecognizers[0]).SendTapped(image));
			Assert.Empty(Application.Current.NavigationProxy.ModalStack);
		}

		[Fact]
		public async Task BalanceTopUpPagesAndReceiptsBackToTheAccount()
		{
			var (me, tab, home) = await Start();
			var account = Menu(tab, home, "我的账号");
			Assert.Contains("账户余额 $0.00", Texts(account));
			// The first two buttons stay disabled with no amount and with "12a"; "10" lets the
			// top-ups below be tapped.
			var pay = All(account).OfType<Button>().Take(2).ToArray();
			Assert.All(pay, b => Assert.False(b.IsEnabled));
			Type(account, "充值金额", "12a");
			Assert.All(pay, b => Assert.False(b.IsEnabled));

			Type(account, "充值金额", "10");
			Tap(account, "信用卡充值");
			var stripe = Assert.IsType<StripePage>(tab.CurrentPage);
			Assert.Equal(10, stripe.Amount);
			// BillingPays is set only around this direct purchase and reset at once, so the
			// setting does not carry into later calls or tests.
			Store.BillingPays = true;
			// 1000 points appear later as $10.00, so 100 points make a dollar; the same scale
			// turns 250 into -$2.50 and 100 into -$1.00 in the transactions test.
			var id = await TransactionController.GetInstance().CreatePurchaseTransactionWithToken("tok_visa", 10, 1000);
			Store.BillingPays = false;
			// A receipt is pushed by hand as a modal; its return button must clear the modal and
			// land on the account page.
			var receipt = Ui(() => { var r = new ReceiptPage(new YReceipt { Points = 1000, TransactionId = id, Token = "tok_visa" }); stripe.Navigation.PushModalAsync(r); return r; });
			Assert.Contains("金额 $10", Texts(receipt));
			Assert.Contains("交易号 " + id, Texts(receipt));
			Tap(receipt, "返回账户");
			Assert.Empty(Application.Current.NavigationProxy.ModalStack);
			Assert.Same(account, tab.CurrentPage);
			// Appearing reloads the balance, now the 1000 points bought above.
			Ui(() => account.SendAppearing());
			Assert.Contains("账户余额 $10.00", Texts(account));
			Assert.Equal("$10.00", new Point2MoneyConverter().Convert((await SessionController.GetInstance().GetAccount()).Balance, typeof(string), null, null));

			Tap(account, "支付宝充值");
			var alipay = Assert.IsType<AlipayPage>(tab.CurrentPage);
			Assert.Equal(10, alipay.Amount);
			// TransactionId 7 is arbitrary; only the way back is checked.
			var alireceipt = Ui(() => { var r = new AlipayReceiptPage(new YReceipt { Points = 1000, TransactionId = 7 }); alipay.Navigation.PushModalAsync(r); return r; });
			Tap(alireceipt, "返回账户");
			Assert.Same(account, tab.CurrentPage);
			Assert.Empty(Application.Current.NavigationProxy.ModalStack);
		}

		[Fact]
		public async Task MyTransactionsListedAndOpened()
		{
			var (me, tab, home) = await Start();
			Store.BillingPays = true;
			var topUp = await TransactionController.GetInstance().CreatePurchaseTransactionWithToken("tok_visa", 10, 1000);
			Store.BillingPays = false;
			var store = TestServer.Store;
			YConsultant c;
			YChatLog log;
			lock (store)
			{
				c = store.Users.OfType<YConsultant>().First();
				// The store is shared with the in-process server, so rows are added under its
				// lock.
				store.ChatLogs.Add(log = new YChatLog { Id = store.NextId(), StudentId = me.Id, ConsultantId = c.Id });
				// Dated a minute ahead so it lists first; the transfer below, a minute back, lists
				// last, with the top-up between them.
				store.Transactions.Add(new YTransaction { Id = store.NextId(), StudentId = me.Id, ConsultantId = c.Id, ChatLogId = log.Id, Amount = 250,
					DeductAddType = "deduct", TransactionType = 4, TransactionDate = DateTime.UtcNow.AddMinutes(1) });
				// A transfer to someone the server no longer knows.
				store.Transactions.Add(new YTransaction { Id = store.NextId(), StudentId = me.Id, ConsultantId = int.MaxValue, Amount = 100,
					TransactionType = 2, TransactionDate = DateTime.UtcNow.AddMinutes(-1) });
			}

			int shown = 0;
			// Hooked before the page's loads come back; shown ends as the row count after the last
			// change.
			var page = Menu(tab, home, "我的咨询", p => { var l = p.FindByName<ListView>("listView"); l.TemplatedItems.CollectionChanged += (s, e) => shown = l.TemplatedItems.Count; });
			var list = page.FindByName<ListView>("listView");
			Assert.Equal(3, shown);
			var rows = Enumerable.Range(0, 3).Select(i => Row<TransactionRecord>(list, i)).Select(r => (r.TransactInOut, r.AmountText, r.Description));
			// The transfer's unknown recipient leaves the payee name empty.
			Assert.Equal(new[] { ("咨询消费", "-$2.50", "咨询导师：" + c.Name), ("账户收款", "+$10.00", "初始款"), ("账户转帐", "-$1.00", "收款方: ") }, rows);

			// Row 0, the consultation, opens its chat log; row 1, the top-up, opens the
			// transaction detail.
			Ui(() => list.NotifyRowTapped(0, null));
			Assert.Equal(log.Id, Assert.IsType<ChatLogPage>(tab.CurrentPage).ChatLog.Id);
			Ui(() => tab.PopAsync());
			Ui(() => list.NotifyRowTapped(1, null));
			var detail = Assert.IsType<TransactionDetailPage>(tab.CurrentPage);
			Assert.Contains("存入", Texts(detail));
			Assert.Contains("$10.00", Texts(detail));
			Assert.Equal(topUp, Row<TransactionRecord>(list, 1).Transaction.Id);
		}

		[Fact]
		public async Task MyTagsAddedAndRemovedOnTheServer()
		{
			var (me, tab, home) = await Start();
			var university = (await TagController.GetInstance().GetRootTags()).Single(t => t.Name == "University").Leaftags;
			var old = university.First(t => t.Name != "Stanford University");
			// A non-Stanford tag is on the server before the page opens, so the list starts with
			// it.
			await UserController.GetInstance().AddMyTags(new() { old.Id });

			// Saved at once, before the page's tags come: nothing to send.
			Ui(() => { foreach (var b in new[] { "我的标签", "保存" }) ((IButtonController)All(tab.CurrentPage).OfType<Button>().First(x => x.Text == b)).SendClicked(); });
			var page = Assert.IsType<MyUserTagPage>(tab.CurrentPage);
			Tap(page, "添加标签");
			var add = Assert.IsType<AddTagPage>(tab.CurrentPage);
			var search = All(add).OfType<SearchBar>().Single();
			// The first search result is tapped and added, which returns to the tag page.
			Ui(() => { search.Text = "Stan"; ((ISearchBarController)search).OnSearchButtonPressed(); });
			Ui(() => add.FindByName<ListView>("queryTagsListview").NotifyRowTapped(0, null));
			Tap(add, "添加");
			Assert.Same(page, tab.CurrentPage);

			var list = All(page).OfType<ListView>().Single();
			Assert.Equal(new[] { old.Name, "Stanford University" }, Enumerable.Range(0, 2).Select(i => Row<YQuestionTag>(list, i).Name));
			// Tapping inside a cell works because All walks into a ViewCell's View; this removes
			// the old tag.
			Tap(list.TemplatedItems[0], "删除");
			Tap(page, "保存");
			Assert.Equal(new[] { "记录保存成功", "记录保存成功" }, alerts);
			// After the save the server holds only the added tag.
			Assert.Equal(new[] { "Stanford University" }, (await UserController.GetInstance().GetMyTags()).Select(t => t.Name));
		}

		[Fact]
		public async Task VerificationPicturesSubmittedAndContactPageShown()
		{
			var (me, tab, home) = await Start();
			var page = Ui(() => { var p = new UserVerificationPage(); tab.PushAsync(p); return p; });
			Tap(page, "添加图片");
			// Each tap picks the same test picture and adds one cell to the grid.
			Tap(page, "添加图片");
			Assert.Equal(2, page.FindByName<Grid>("pictureGrid").Children.Count);
			Tap(page, "提交认证");
			var files = TestServer.Store.FileAssets.Where(f => f.OwnerType == "user" && f.OwnerId == me.Id).ToList();
			Assert.Equal(2, files.Count);
			Assert.All(files, f => Assert.Equal(File.ReadAllBytes(picture), f.BinaryData));
			// Both uploads carry the picture's bytes, owner type "user" and metadata "1".
			Assert.All(files, f => Assert.Equal("1", f.Metadata));
			// Submitting shows a modal NavigationPage rooted at the confirmation page.
			var shown = (NavigationPage)Application.Current.NavigationProxy.ModalStack.Last();
			Assert.IsType<VerificationPageSubmited>(shown.RootPage);

			var contact = Ui(() => { var p = new DisplayContactPage(); tab.PushAsync(p); return p; });
			Assert.Equal("https://campus-portal.example/useragreement_cn/", ((UrlWebViewSource)contact.FindByName<WebView>("webView").Source).Url);
		}
	}
}
