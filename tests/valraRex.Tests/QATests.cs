/*
 * Exercises the question-and-answer pages by driving their controls on the main thread and then
 * checking TestServer's store: the home banner and search, the questions tab and its categories,
 * viewing, liking and answering, asking with pictures and tags, and my answers. Each test signs in
 * with ServerTests.SignIn and seeds questions through QuestionController, with titles that start
 * with this instance's kw so searches find only its own data. Every step goes through Ui, which
 * pumps and enables newly shown pages until idle and fails on unhandled exceptions. Until waits
 * for loads a handler starts without awaiting, and Raise calls handlers by name through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AdvancedTimer.Forms.Plugin.Abstractions;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.Home;
using norteRa.MyAccount;
using norteRa.QAs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XLabs.Platform.Device;
using XLabs.Platform.Services.Media;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;
using Gestures = MR.Gestures;

namespace valraRex.Tests
{
	/// <summary>The question-and-answer jobs (005 Home, QAs) from their pages, against the in-process server.</summary>
	[Collection("App")]
	public class QATests : IDisposable
	{
		/// <summary>
		/// Each alert is kept as title, colon, space, then message, which is the form the asserts
		/// compare against.
		/// </summary>
		readonly List<string> alerts = new List<string>();
		/// <summary>
		/// "k" plus eight hex digits of a new GUID, so each test's questions can be searched for
		/// apart from any others in the store.
		/// </summary>
		readonly string kw = "k" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public QATests()
		{
			// Registers the device service the pages ask DependencyService for.
			DependencyService.Register<IDevice, AndroidDevice>();
			// Every alert is answered true, whatever buttons it offers.
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => { alerts.Add(a.Title + ": " + a.Message); a.Result.TrySetResult(true); });
		}

		public void Dispose() => MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);

		/// <summary>
		/// Read and written by reflection with non-public flags included.
		/// </summary>
		static readonly PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		/// <summary>Marks the pages shown as their renderers do (a page's alerts wait for it); true when there were new ones.</summary>
		static bool Show() => Forms.RunOnMainThread(() => {
			// Only pages are walked, through Pages, so a page reached only through a non-page
			// element is not enabled.
			var hidden = new[] { Application.Current.MainPage }.Concat(Application.Current.NavigationProxy.ModalStack).SelectMany(Pages)
				.Where(p => !(bool)platformEnabled.GetValue(p)).ToList();
			hidden.ForEach(p => platformEnabled.SetValue(p, true));
			return hidden.Count > 0;
		});

		/// <summary>
		/// The page followed by its descendant pages, reached only through logical children that
		/// are themselves pages.
		/// </summary>
		static IEnumerable<Page> Pages(Page p) => new[] { p }.Concat(((IElementController)p).LogicalChildren.OfType<Page>().SelectMany(Pages));

		/// <summary>Runs on the main thread until it is idle, failing on anything it let through.</summary>
		static T Ui<T>(Func<T> f)
		{
			// A fresh list per call; the handler is removed in finally so an exception in one step
			// cannot be reported by another.
			var errors = new List<Exception>();
			Action<Exception> onError = errors.Add;
			Forms.UnhandledException += onError;
			try
			{
				// The result is taken before pumping, so it is whatever f returned, even if later
				// work changes the page.
				var result = Forms.RunOnMainThread(f);
				// Pumps until Show finds no new pages, because enabling a page can let waiting
				// alerts or loads continue.
				do Assert.True(Forms.Pump());
				while (Show());
				Assert.Empty(errors);
				return result;
			}
			finally { Forms.UnhandledException -= onError; }
		}

		/// <summary>
		/// Runs an action through the generic Ui, returning null.
		/// </summary>
		static void Ui(Action a) => Ui<object>(() => { a(); return null; });

		/// <summary>Raises a page's handler (often private) as its control would.</summary>
		static void Raise(object page, string handler) =>
			Ui(() => page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty }));

		/// <summary>Waits for work a handler started without awaiting (a list loading its next page).</summary>
		static void Until(Func<bool> done)
		{
			// Checks done on the main thread up to 200 times, 50 ms apart, which is about 10
			// seconds.
			for (int i = 0; i < 200 && !Forms.RunOnMainThread(done); i++)
				Thread.Sleep(50);
			// The last check must pass; the pump then lets any follow-on work of the load finish.
			Assert.True(Forms.RunOnMainThread(done));
			Assert.True(Forms.Pump());
		}

		static IEnumerable<Element> All(Element e) =>
			new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));

		/// <summary>
		/// The first button in tree order with exactly this text is clicked as its controller
		/// would.
		/// </summary>
		static void Tap(Element page, string text) => Ui(() => ((IButtonController)All(page).OfType<Button>().First(b => b.Text == text)).SendClicked());

		/// <summary>
		/// Text first, then the search press, the order a user produces.
		/// </summary>
		static void Search(SearchBar bar, string text) => Ui(() => { bar.Text = text; ((ISearchBarController)bar).OnSearchButtonPressed(); });

		/// <summary>The user scrolls to the last row and swipes up for more.</summary>
		static void SwipeUp(ListView list) => Ui(() => {
			// The last realized cell is reported as appearing before the upward swipe; an empty
			// list gives index -1 and throws.
			list.SendCellAppearing(list.TemplatedItems[list.TemplatedItems.Count - 1]);
			((Gestures.IGestureAwareElement)list).OnSwiped(new Gestures.SwipeEventArgs { Direction = Gestures.Direction.Up });
		});

		static NavigationPage Tab(App app, int i) => (NavigationPage)((TabbedPage)app.MainPage).Children[i];

		/// <summary>The app's questions tab, once its first page of questions has come.</summary>
		static (NavigationPage, QuestionDetailPage) QuestionsTab()
		{
			// Tab 1 is the questions tab; its root page starts loading without awaiting, so this
			// waits for the first rows.
			var tab = Tab(FormsAppTests.StartApp(), 1);
			var page = (QuestionDetailPage)tab.RootPage;
			Until(() => page.ListItems.Count > 0);
			return (tab, page);
		}

		static void Back(NavigationPage tab) => Ui(() => { tab.PopAsync(); });

		/// <summary>
		/// Creates n questions in sequence; by default the titles are kw followed by the index, 0
		/// to n-1.
		/// </summary>
		async Task<List<YQuestion>> Ask(int n, float reward = 0, string title = null)
		{
			var qs = new List<YQuestion>();
			for (int i = 0; i < n; i++)
				qs.Add(await QuestionController.GetInstance().CreateQuestion(new YQuestion { Title = title ?? kw + " " + i, Content = "c", Rewards = reward }));
			return qs;
		}

		/// <summary>
		/// Reads the shared store under its lock and returns only what read extracts.
		/// </summary>
		static T Stored<T>(Func<Server.Store, T> read)
		{
			var store = TestServer.Store;
			lock (store) return read(store);
		}

		[Fact]
		public async Task HomeTurnsTheBannerSearchesAndOpensPages()
		{
			await ServerTests.SignIn();
			await Ask(7);
			var tab = Tab(FormsAppTests.StartApp(), 0);
			var home = (QuestionHomePage)tab.RootPage;
			var timer = DependencyService.Get<IAdvancedTimer>();
			// Appearing starts the banner timer and disappearing stops it.
			Ui(() => ((IPageController)home).SendAppearing());
			Assert.True(timer.IsTimerEnabled);
			Ui(() => ((IPageController)home).SendDisappearing());
			Assert.False(timer.IsTimerEnabled);

			var banner = All(home).OfType<Gestures.Image>().Single();
			Func<string> shown = () => ((FileImageSource)banner.Source).File;
			// One tick moves the banner to the second image and a left swipe brings back the
			// first; the next tick after the swipe leaves the first in place.
			Ui(() => home.timerElapsed(timer, EventArgs.Empty));
			Assert.Equal("Carousel02.png", shown());
			Ui(() => ((Gestures.IGestureAwareElement)banner).OnSwiped(new Gestures.SwipeEventArgs { Direction = Gestures.Direction.Left }));
			Assert.Equal("Carousel01.png", shown());
			Ui(() => home.timerElapsed(timer, EventArgs.Empty));
			Assert.Equal("Carousel01.png", shown());

			// Seven questions match kw: the first page shows five, one swipe adds the last two and
			// a second swipe adds none.
			Search(home.FindByName<SearchBar>("searchText"), kw);
			var rows = ((QuestionHomePageMVVM)home.BindingContext).QueriedQuestions;
			Assert.Equal(5, rows.Count);
			var list = home.FindByName<ListView>("listView");
			SwipeUp(list);
			Assert.Equal(7, rows.Count);
			Assert.All(rows, q => Assert.StartsWith(kw, q.Title));
			SwipeUp(list);
			Assert.Equal(7, rows.Count);

			// Row 6 is the seventh and last row, so it opens the last question in rows.
			Ui(() => list.NotifyRowTapped(6, null));
			Assert.Same(rows[6], Assert.IsType<ViewQuestionPage>(tab.CurrentPage).mvvm.TheQuestion);
			Raise(home, "GotoMessages");
			Assert.IsType<norteRa.Message.MessageDetailPage>(tab.CurrentPage);
			Raise(home, "GotoRegister");
			Assert.IsType<ConsultantApplicationPage>(tab.CurrentPage);
		}

		[Fact]
		public async Task QuestionsTabListsCategoriesAndPagesASearch()
		{
			var me = await ServerTests.SignIn();
			// Seven rewarded questions titled with kw, then five unrewarded ones titled "other",
			// created later and so newest.
			var mine = await Ask(7, 1);
			await Ask(5, 0, "other");
			var (tab, page) = QuestionsTab();

			Tap(page, "最新");
			Assert.Equal("other", page.ListItems.First().Title);
			Tap(page, "悬赏");
			// The reward category fills a whole page of PageSize, all with a reward.
			Assert.Equal(AppConfig.PageSize, page.ListItems.Count);
			Assert.All(page.ListItems, q => Assert.True(q.Rewards > 0));
			Tap(page, "我的问题");
			Assert.Equal("我的问题", page.FindByName<Label>("headerLabel").Text);
			Assert.All(page.ListItems, q => Assert.Equal(me.Id, q.CreatedById));

			// Searching from my questions finds this user's seven kw questions, five at first.
			Search(page.FindByName<SearchBar>("searchText"), kw);
			Assert.Equal(5, page.ListItems.Count);
			var list = page.FindByName<ListView>("listView");
			SwipeUp(list);
			// The next page is loaded without awaiting, so Until waits for all seven.
			Until(() => page.ListItems.Count >= 7);
			Assert.Equal(mine.Select(q => q.Title).OrderBy(t => t), page.ListItems.Select(q => q.Title).OrderBy(t => t));
			SwipeUp(list);
			Assert.Equal(7, page.ListItems.Count);

			Tap(page, "提问");
			Assert.IsType<CreateQuestionPage>(tab.CurrentPage);
		}

		[Fact]
		public async Task ViewAQuestionLikeItAndAnswerIt()
		{
			var me = await ServerTests.SignIn();
			var q = await QuestionController.GetInstance().CreateQuestion(new YQuestion { Title = kw, Content = "c", QuestionTags = new List<YQuestionTag> { new YQuestionTag { Name = "Visa" } } });
			// One saved file asset on the question gives one picture on its page.
			await FileAssetController.GetInstance().SaveFileAsset(new YFileAsset { OwnerType = "question", OwnerId = q.Id, BinaryData = new byte[] { 1, 2 } });
			var a = await QuestionController.GetInstance().CreateAnswer(new YAnswer { QuestionId = q.Id, Content = "First" });
			var (tab, page) = QuestionsTab();
			Tap(page, "最新");
			Ui(() => page.FindByName<ListView>("listView").NotifyRowTapped(0, null));
			var view = Assert.IsType<ViewQuestionPage>(tab.CurrentPage);

			Assert.Contains(kw, All(view).OfType<Label>().Select(l => l.Text));
			Assert.Contains("#Visa", All(view).OfType<Label>().Select(l => l.Text));
			Assert.Single(view.FindByName<StackLayout>("PictureList").Children);
			var answers = All(view).OfType<AnswerRepeaterView>().Single();
			Assert.Equal("First", Assert.Single(view.mvvm.TheAnswers).Content);

			// Liking twice toggles: the store goes to one like and then back to none, and the
			// button shows the count.
			Raise(view, "LikeQuestion");
			Assert.Equal(1, Stored(s => s.Questions.Single(x => x.Id == q.Id).NumLikes));
			Assert.Contains(All(view).OfType<Button>(), b => b.Text == "赞 1");
			Raise(view, "LikeQuestion");
			Assert.Equal(0, Stored(s => s.Questions.Single(x => x.Id == q.Id).NumLikes));
			// The button in the first answer's view likes that answer for the signed-in user.
			Ui(() => ((IButtonController)All(answers.Children[0]).OfType<Button>().Single()).SendClicked());
			Assert.True(Stored(s => s.AnswerLikes.Contains((me.Id, a.Id))));

			// Submitting an empty reply raises an alert with an empty message and keeps the answer
			// editor open.
			Raise(view, "CreateReply");
			Tap(view, "提交回复");
			Assert.Equal("回复失败: ", alerts.Last());
			Assert.True(view.mvvm.IsAnswering);
			Ui(() => view.FindByName<Editor>("answerEditor").Text = "Second");
			// A reply with text adds a second answer view and is stored for the question.
			Tap(view, "提交回复");
			Assert.Equal(2, answers.Children.Count);
			Assert.Contains("谢谢回复: ", alerts);
			Assert.True(Stored(s => s.Answers.Any(x => x.QuestionId == q.Id && x.Content == "Second")));
		}

		[Fact]
		public async Task TwoUsersViewingAQuestionEachSeeTheirOwnLike()
		{
			var ann = await ServerTests.SignIn();
			var q = (await Ask(1))[0];
			await QuestionController.GetInstance().ILikeQuestion(q.Id);
			var bob = await ServerTests.SignIn();
			var (tab, page) = QuestionsTab();
			Tap(page, "最新");
			var list = page.FindByName<ListView>("listView");
			// The same question is opened once per user; QuestionLikeFlag follows only the viewing
			// user's own like.
			foreach (var (user, liked) in new[] { (ann, true), (bob, false) })
			{
				SessionController.GetInstance().OnUserLogin(user, "pw");
				Ui(() => list.NotifyRowTapped(page.ListItems.FindIndex(x => x.Id == q.Id), null));
				Assert.Equal(liked, Assert.IsType<ViewQuestionPage>(tab.CurrentPage).mvvm.TheQuestion.QuestionLikeFlag);
				Back(tab);
			}
		}

		[Fact]
		public async Task AskWithPicturesTagsAndRewardPostsTheQuestion()
		{
			var me = await ServerTests.SignIn();
			var (tab, page) = QuestionsTab();
			Tap(page, "提问");
			var ask = Assert.IsType<CreateQuestionPage>(tab.CurrentPage);

			// Submitting empty raises the content-required alert built from the resource strings.
			Tap(ask, "提交问题");
			Assert.Equal(norteRa.AppResources.question_detail_label + ": " + norteRa.AppResources.question_detail_on_enter_null, alerts.Last());

			Ui(() => {
				ask.FindByName<Editor>("txtEntry").Text = "About visas " + kw;
				// Picker index 1 is stored below as AnonymousType 1, and the numeric entry becomes
				// a reward of 20.
				All(ask).OfType<Picker>().Single().SelectedIndex = 1;
				All(ask).OfType<Entry>().Single(e => e.Keyboard == Keyboard.Numeric).Text = "20";
			});
			var picture = Path.GetTempFileName();
			File.WriteAllBytes(picture, Guid.NewGuid().ToByteArray());
			// Sixteen random bytes written to a temp file that AddPicture then adds to the grid.
			MediaPicker.PictureFile = picture;
			Raise(ask, "AddPicture");
			var grid = ask.FindByName<Gestures.Grid>("questionPictureGrid");
			Assert.Single(grid.Children);
			// A double tap on the grid opens the picture in an ImageViewerPage inside a modal
			// navigation page.
			Ui(() => ((Gestures.IGestureAwareElement)grid).OnDoubleTapped(new Gestures.TapEventArgs { Touches = new[] { new Point(10, 10) }, ViewPosition = new Rectangle(0, 0, 300, 300) }));
			var viewer = (ImageViewerPage)((NavigationPage)ask.Navigation.ModalStack.Last()).RootPage;
			Assert.Equal(picture, viewer.ImageSrc);
			Raise(viewer, "CloseViewer");
			Assert.Empty(ask.Navigation.ModalStack);
			Raise(ask, "ShowPointsInfoPage");
			Assert.IsType<PointsInfoPage>(tab.CurrentPage);
			Back(tab);

			// The first tag comes from the "Life" category's first row and the second from a
			// search for "Stan"; both return to the ask page.
			Raise(ask, "AddTag");
			var tags = (AddTagPage)tab.CurrentPage;
			var categories = tags.FindByName<ListView>("pickCategoryListview");
			Ui(() => categories.NotifyRowTapped(((IEnumerable<YTag>)categories.ItemsSource).ToList().FindIndex(t => t.Name == "Life"), null));
			Ui(() => tags.FindByName<ListView>("pickTagListview").NotifyRowTapped(0, null));
			Tap(tags, "添加");
			Raise(ask, "AddTag");
			tags = (AddTagPage)tab.CurrentPage;
			Tap(tags, "搜索标签");
			Search(All(tags).OfType<SearchBar>().Single(), "Stan");
			Ui(() => tags.FindByName<ListView>("queryTagsListview").NotifyRowTapped(0, null));
			Tap(tags, "添加");
			Assert.Same(ask, tab.CurrentPage);

			Tap(ask, "提交问题");
			Assert.IsType<SubmitQuestionSucessPage>(tab.CurrentPage);
			var q = Stored(s => s.Questions.Single(x => x.CreatedById == me.Id));
			// Content, reward and anonymity are compared together as one tuple.
			Assert.Equal(("About visas " + kw, 20f, 1), (q.Content, q.Rewards, q.AnonymousType.Value));
			Assert.Equal(new[] { "Visa", "Stanford University" }, q.QuestionTags.Select(t => t.Name));
			Assert.Equal(File.ReadAllBytes(picture), Stored(s => s.FileAssets.Single(f => f.OwnerType == "question" && f.OwnerId == q.Id)).BinaryData);
			File.Delete(picture);
		}

		[Fact]
		public async Task RemovingAPictureAndRetryingAFailedSubmitKeepTheQuestion()
		{
			var me = await ServerTests.SignIn();
			var (tab, page) = QuestionsTab();
			Tap(page, "提问");
			var ask = Assert.IsType<CreateQuestionPage>(tab.CurrentPage);
			// Four temp pictures, each with its own random bytes, are added in order.
			var pictures = Enumerable.Range(0, 4).Select(i => Path.GetTempFileName()).ToList();
			foreach (var p in pictures)
			{
				File.WriteAllBytes(p, Guid.NewGuid().ToByteArray());
				MediaPicker.PictureFile = p;
				Raise(ask, "AddPicture");
			}
			var grid = ask.FindByName<Gestures.Grid>("questionPictureGrid");
			// The tap at (50, 10) picks the picture that RemovePicture drops; the assert shows it
			// is the first, and the others move left to columns 0 to 2.
			Ui(() => ((Gestures.IGestureAwareElement)grid).OnTapped(new Gestures.TapEventArgs { Touches = new[] { new Point(50, 10) }, ViewPosition = new Rectangle(0, 0, 300, 300) }));
			Raise(ask, "RemovePicture");
			var kept = pictures.Skip(1).ToList();
			Assert.Equal(kept, grid.Children.Select(v => ((FileImageSource)((Image)v).Source).File));
			Assert.Equal(new[] { 0, 1, 2 }, grid.Children.Select(Grid.GetColumn));

			Ui(() => {
				// Content of a single space makes the submit fail with an alert while keeping the
				// tag and pictures.
				ask.FindByName<Editor>("txtEntry").Text = " ";
				All(ask).OfType<Picker>().Single().SelectedIndex = 0;
				ask.mvvm.QuestionTags.Add(new YQuestionTag { Name = "Visa" });
			});
			Tap(ask, "提交问题");
			Assert.Equal(norteRa.AppResources.popup_title + ": " + norteRa.AppResources.message_create_question_fail, alerts.Last());
			Ui(() => ask.FindByName<Editor>("txtEntry").Text = "c");
			// The retry with content succeeds, storing the same tag and the three pictures kept.
			Tap(ask, "提交问题");
			var q = Stored(s => s.Questions.Single(x => x.CreatedById == me.Id));
			Assert.Equal("Visa", Assert.Single(q.QuestionTags).Name);
			Assert.Equal(kept.Select(File.ReadAllBytes), Stored(s => s.FileAssets.Where(f => f.OwnerId == q.Id).Select(f => f.BinaryData).ToList()));
			pictures.ForEach(File.Delete);
		}

		[Fact]
		public async Task AnAnonymousQuestionShowsTheAnonymousNameInTheListAndOnItsPage()
		{
			var me = await ServerTests.SignIn();
			var (tab, page) = QuestionsTab();
			Tap(page, "提问");
			var ask = Assert.IsType<CreateQuestionPage>(tab.CurrentPage);
			Ui(() => {
				All(ask).OfType<Entry>().First().Text = kw;
				ask.FindByName<Editor>("txtEntry").Text = "c";
				// Picker index 1 makes the question anonymous, so it shows a fixed prefix followed
				// by the user's id instead of a name.
				All(ask).OfType<Picker>().Single().SelectedIndex = 1;
			});
			Tap(ask, "提交问题");
			Ui(() => { tab.PopToRootAsync(); });
			Tap(page, "最新");
			var list = page.FindByName<ListView>("listView");
			var row = page.ListItems.FindIndex(x => x.Title == kw);
			var name = "用户" + me.Id;
			// The first two labels of the row are the title and then the shown name.
			Assert.Equal(new[] { kw, name }, All(list.TemplatedItems[row]).OfType<Label>().Take(2).Select(l => l.Text));
			Ui(() => list.NotifyRowTapped(row, null));
			Assert.Contains(name, All(Assert.IsType<ViewQuestionPage>(tab.CurrentPage)).OfType<Label>().Select(l => l.Text));
		}

		[Fact]
		public async Task MyAnswersPageOnAndOpenTheirQuestion()
		{
			await ServerTests.SignIn();
			var q = (await Ask(1))[0];
			for (int i = 0; i < 6; i++)
				await QuestionController.GetInstance().CreateAnswer(new YAnswer { QuestionId = q.Id, Content = "a" + i });
			var tab = Tab(FormsAppTests.StartApp(), 4);
			// Tab 4 hosts the my-answers entry; the page shows five answers first and six after a
			// swipe.
			Raise(tab.RootPage, "ShowMyAnswers");
			var page = Assert.IsType<QAMyAnswersPage>(tab.CurrentPage);
			Assert.Equal(5, page.mvvm.Count);
			var list = page.FindByName<ListView>("listView");
			SwipeUp(list);
			Until(() => page.mvvm.Count == 6);
			SwipeUp(list);
			Assert.Equal(6, page.mvvm.Count);

			Ui(() => list.NotifyRowTapped(0, null));
			Assert.Equal(q.Id, Assert.IsType<ViewQuestionPage>(tab.CurrentPage).mvvm.TheQuestion.Id);
		}

		[Fact]
		public async Task NotLoggedInAskLikeAndReplyLeadToLogin()
		{
			await ServerTests.SignIn();
			var q = (await Ask(1))[0];
			// With the session cleared, asking and my questions both lead to the login page.
			SessionController.GetInstance().ClearInfo();
			var (tab, page) = QuestionsTab();
			Tap(page, "提问");
			Assert.IsType<LoginPage>(tab.CurrentPage);
			Back(tab);
			Tap(page, "我的问题");
			Assert.IsType<LoginPage>(tab.CurrentPage);
			Back(tab);

			Tap(page, "最新");
			Ui(() => page.FindByName<ListView>("listView").NotifyRowTapped(page.ListItems.FindIndex(x => x.Id == q.Id), null));
			var view = Assert.IsType<ViewQuestionPage>(tab.CurrentPage);
			Raise(view, "LikeQuestion");
			// Liking while signed out raises exactly one alert and stores no like, while replying
			// leads to login.
			Assert.Equal("需要登录: 请您先登录", alerts.Single());
			Assert.Equal(0, Stored(s => s.Questions.Single(x => x.Id == q.Id).NumLikes));
			Raise(view, "CreateReply");
			Assert.IsType<LoginPage>(tab.CurrentPage);
		}

		[Fact]
		public async Task PagesNothingOpensShowWhenPushed()
		{
			await ServerTests.SignIn();
			await Ask(1);
			var tab = Tab(FormsAppTests.StartApp(), 1);
			// The master-detail page is built and pushed in one step so md is the page actually on
			// the stack.
			var md = Ui(() => { var p = new QuestionMasterDetailPage(); tab.PushAsync(p); return p; });
			var detail = (QuestionDetailPage)md.Detail;
			Until(() => detail.ListItems.Count > 0);
			var menu = ((TableView)((StackLayout)((ContentPage)md.Master).Content).Children[0]).Root[0];
			// The first menu entry's command switches the detail to hot questions, matching the
			// controller's first page.
			Ui(() => ((TextCell)menu[0]).Command.Execute(null));
			Assert.Equal("热门", detail.Title);
			var hot = await QuestionController.GetInstance().GetHotQuestions(0, AppConfig.PageSize);
			Assert.Equal(hot.Select(x => x.Id), detail.ListItems.Select(x => x.Id));

			Ui(() => { tab.PushAsync(new QuestionInfoPage()); });
			Assert.Contains("提问须知", All(Assert.IsType<QuestionInfoPage>(tab.CurrentPage)).OfType<Label>().Select(l => l.Text));
		}
	}
}
