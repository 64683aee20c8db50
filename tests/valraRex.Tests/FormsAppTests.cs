/*
 * Starts the Forms app as MainActivity does, then checks its first screen and its value
 * converters. StartApp brings up the test server and initialises Forms. It then builds and starts
 * App on the main thread and pumps until idle, collecting any exceptions the main thread reports.
 * The tab test signs in and creates a question first, so the home page has hot questions to show.
 * The converter test restores the static page and session state it changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.Consultants;
using norteRa.Home;
using norteRa.MyAccount;
using norteRa.Util;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;

namespace valraRex.Tests
{
	/// <summary>The Forms app (001, 005) on the stand-in platform, started as MainActivity does.</summary>
	[Collection("App")]
	public class FormsAppTests
	{
		/// <summary>
		/// Forms.Init, new App() and its start on the main thread; returns once the main thread is idle,
		/// failing on anything the main thread let through meanwhile.
		/// </summary>
		internal static App StartApp()
		{
			TestServer.EnsureStarted();
			var errors = new List<Exception>();
			Action<Exception> onError = errors.Add;
			// The handler is removed in finally, so later starts don't add into this list.
			Forms.UnhandledException += onError;
			try
			{
				Forms.Init(new Android.Content.Context(), null);
				// App is constructed and sent its start on the main thread, as the platform would
				// do.
				var app = Forms.RunOnMainThread(() => { var a = new App(); a.SendStart(); return a; });
				// Pump returns true once the main thread is idle; any errors raised meanwhile are
				// checked next.
				Assert.True(Forms.Pump());
				Assert.Empty(errors);
				return app;
			}
			finally
			{
				Forms.UnhandledException -= onError;
			}
		}

		[Fact]
		public async Task StartsOnFiveTabsWithHotQuestions()
		{
			// AndroidDevice is registered before the app starts, and the last assertion shows
			// Resolver hands it back.
			DependencyService.Register<IDevice, AndroidDevice>();
			await ServerTests.SignIn();
			// Creating a question after sign-in gives the hot list at least one entry, so the
			// NotEmpty check below means something.
			await QuestionController.GetInstance().CreateQuestion(new YQuestion { Title = "Which school?", Content = "c" });

			var app = StartApp();

			var root = Assert.IsAssignableFrom<TabbedPage>(app.MainPage);
			var pages = root.Children.Select(t => Assert.IsType<NavigationPage>(t).RootPage.GetType().Name);
			Assert.Equal(new[] { "QuestionHomePage", "QuestionDetailPage", "ConsultantMasterPage", "FriendMasterPage", "AboutMeHomePage" }, pages);
			Assert.Same(root.Children[0], root.CurrentPage);
			var home = (QuestionHomePage)((NavigationPage)root.Children[0]).RootPage;
			var shown = ((QuestionHomePageMVVM)home.BindingContext).QueriedQuestions.Select(q => q.Title);
			// The page's list is compared with a fresh fetch of the first hot page: page 0,
			// AppConfig.PageSize items.
			var hot = (await QuestionController.GetInstance().GetHotQuestions(0, AppConfig.PageSize)).Select(q => q.Title);
			Assert.NotEmpty(shown);
			Assert.Equal(hot, shown);
			Assert.IsType<AndroidDevice>(Resolver.Resolve<IDevice>());
		}

		[Fact]
		public void ConvertersHoldTheirRules()
		{
			var culture = CultureInfo.InvariantCulture;
			// 1250 points become $12.50, which matches dividing by 100 and formatting two
			// decimals.
			Assert.Equal("$12.50", new Point2MoneyConverter().Convert(1250f, typeof(string), null, culture));

			var avatar = new AvatarImageSourceConverter();
			// Null gives profile.png, an empty array with parameter "station" gives photo.png, and
			// any bytes give a stream image.
			Assert.Equal("profile.png", avatar.Convert(null, typeof(ImageSource), null, culture));
			Assert.Equal("photo.png", avatar.Convert(new byte[0], typeof(ImageSource), "station", culture));
			Assert.IsType<StreamImageSource>(avatar.Convert(new byte[] { 1 }, typeof(ImageSource), null, culture));

			var empty = new CheckEmptyListConverter();
			Assert.Equal(true, empty.Convert(new List<int>(), typeof(bool), null, culture));
			// Null counts as empty, the same as an empty list.
			Assert.Equal(true, empty.Convert(null, typeof(bool), null, culture));
			Assert.Equal(false, empty.Convert(new[] { 1 }, typeof(bool), null, culture));

			var trans = new TransTextConverter();
			Assert.Equal("咨询记录", trans.Convert("Consulting transaction", typeof(string), null, culture));
			// Text with no mapping passes through unchanged.
			Assert.Equal("Top-up", trans.Convert("Top-up", typeof(string), null, culture));

			var text = new TextBoolConverter();
			// Text that parses to a nonzero number gives 1, while "0" and unparsable text both
			// give 0.
			Assert.Equal(1, text.Convert("12.5", typeof(int), null, culture));
			Assert.Equal(0, text.Convert("0", typeof(int), null, culture));
			Assert.Equal(0, text.Convert("abc", typeof(int), null, culture));

			var favorite = new AddRemoveFavoriteConverter();
			SessionController.GetInstance().CurrentUser = null;
			// With no signed-in user, the label is empty.
			Assert.Equal(string.Empty, favorite.Convert(7, typeof(string), null, culture));
			SessionController.GetInstance().CurrentUser = new YUser { Id = 1 };
			var category = ConsultantMasterPage.category;
			var saved = ConsultantMasterPage.MyFavoriteConsultantList;
			try
			{
				ConsultantMasterPage.category = "favorite";
				// In the favorite category every id gets 取消收藏; in any other category it depends on
				// MyFavoriteConsultantList, which holds 7 but not 8.
				Assert.Equal("取消收藏", favorite.Convert(7, typeof(string), null, culture));
				ConsultantMasterPage.category = "room";
				ConsultantMasterPage.MyFavoriteConsultantList = new List<YConsultant> { new YConsultant { Id = 7 } };
				Assert.Equal("取消收藏", favorite.Convert(7, typeof(string), null, culture));
				Assert.Equal("+收藏", favorite.Convert(8, typeof(string), null, culture));
			}
			finally
			{
				ConsultantMasterPage.category = category;
				ConsultantMasterPage.MyFavoriteConsultantList = saved;
				SessionController.GetInstance().CurrentUser = null;
			}

			var entry = new Entry();
			// With MaxLength 4, non-numeric text turns red, and longer text is cut to four
			// characters with the default color back.
			entry.Behaviors.Add(new AmountCheckValidator { MaxLength = 4 });
			entry.Text = "12a";
			Assert.Equal(Color.Red, entry.TextColor);
			entry.Text = "123456";
			Assert.Equal("1234", entry.Text);
			Assert.Equal(Color.Default, entry.TextColor);
		}
	}
}
