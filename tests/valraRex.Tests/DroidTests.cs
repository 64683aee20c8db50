/*
 * Drives the Android head through a simulated activity thread. Launch starts the shared test
 * server, stores the first_time_run preference and launches the assembly's launcher activity. The
 * first test walks the welcome pages and checks what carries over into a later start. The other
 * two tests skip the welcome flow and exercise the audio service and the IMyAppUtil helper. The
 * App collection keeps these tests from running in parallel with others that share the
 * process-wide Forms, preference and resolver state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Media;
using Android.Preferences;
using Android.Support.V4.View;
using Android.Widget;
using norteRa.Util;
using valraRex.Droid;
using valraRex.Droid.Utils;
using ViewPagerIndicator;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;

namespace valraRex.Tests
{
	/// <summary>The Android head (004) started from its launcher activity, as stubs/Device starts it.</summary>
	[Collection("App")]
	public class DroidTests
	{
		internal static Activity Launch(bool firstRun)
		{
			TestServer.EnsureStarted();
			var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
			// The preference is written before the launch so the splash reads it on start: true
			// shows the welcome pages.
			prefs.Edit().PutBoolean("first_time_run", firstRun).Apply();
			return ActivityThread.Launch(typeof(SplashScreen).Assembly);
		}

		/// <summary>
		/// Views are read on the main thread, and the first child's drawable name tells which
		/// welcome image is showing.
		/// </summary>
		static string Shown(ViewPager pager) => Forms.RunOnMainThread(() => ((ImageView)pager.GetChildAt(0)).Drawable.Name);

		[Fact]
		public void FirstRunShowsThreeWelcomePagesTheLastOneOpensTheAppAndALaterStartSkipsThem()
		{
			var splash = Assert.IsType<SplashScreen>(Launch(true));
			var pager = splash.FindViewById<ViewPager>(Resource.Id.viewpager);
			var indicator = splash.FindViewById<CirclePageIndicator>(Resource.Id.carousel_indicator);
			Assert.Equal("WelcomeOne", Shown(pager));

			// The indicator opens the app only from the last page.
			ActivityThread.Tap(indicator);
			Assert.Same(splash, ActivityThread.Current);
			// Each tap on the pager advances one page, from WelcomeOne to WelcomeTwo and then
			// WelcomeThree.
			ActivityThread.Tap(pager);
			Assert.Equal("WelcomeTwo", Shown(pager));
			ActivityThread.Tap(pager);
			Assert.Equal("WelcomeThree", Shown(pager));
			ActivityThread.Tap(indicator);

			// The splash (NoHistory) is gone; MainActivity loaded App with its five tabs.
			Assert.IsType<MainActivity>(Assert.Single(ActivityThread.Activities));
			// Finishing the welcome flow stored false, so the fallback default of true is not what
			// comes back.
			Assert.False(PreferenceManager.GetDefaultSharedPreferences(splash).GetBoolean("first_time_run", true));
			var app = Assert.IsType<App>(Xamarin.Forms.Application.Current);
			Assert.Equal(5, Assert.IsAssignableFrom<TabbedPage>(app.MainPage).Children.Count);
			// The head's services reach the pages through App's container.
			Assert.IsType<AndroidDevice>(Resolver.Resolve<IDevice>());
			Assert.IsType<MyAppUtil>(Resolver.Resolve<IMyAppUtil>());
			Assert.IsType<AudioService>(Resolver.Resolve<IAudio>());

			// The next start reads the kept preference and goes straight to the tabs.
			ActivityThread.Launch(typeof(SplashScreen).Assembly);
			Assert.IsType<MainActivity>(Assert.Single(ActivityThread.Activities));
			Assert.IsAssignableFrom<TabbedPage>(Xamarin.Forms.Application.Current.MainPage);
		}

		[Fact]
		public void AudioServiceRingsInALoopAndStops()
		{
			Launch(false);
			var audio = DependencyService.Get<IAudio>();
			// The static field is read by reflection to see the player the service keeps between
			// calls; null means it holds none.
			var player = typeof(AudioService).GetField("_mediaPlayer", BindingFlags.NonPublic | BindingFlags.Static);
			// Two rounds show that once Stop has cleared the field, the next PlayMp3File builds a
			// fresh player.
			for (int i = 0; i < 2; i++)
			{
				Assert.True(audio.PlayMp3File("notification_sound"));
				var ringing = (MediaPlayer)player.GetValue(null);
				Assert.True(ringing.IsPlaying && ringing.Looping);
				// The name passed in is not the file played: notification_sound plays
				// raw/personal_call.wav.
				Assert.EndsWith("raw/personal_call.wav", ringing.DataSource);
				Assert.True(audio.Stop());
				Assert.False(ringing.IsPlaying);
				Assert.Null(player.GetValue(null));
			}
		}

		[Fact]
		public async Task MyAppUtilDoesItsWork()
		{
			Launch(false);
			var util = Resolver.Resolve<IMyAppUtil>();

			// A picture scaled and compressed to PNG.
			var picture = typeof(SplashScreen).Assembly.GetManifestResourceStream("Resources/drawable/WelcomeOne.png");
			// 4 and 5 are the target width and height; decoding only the bounds reads them back
			// without building a bitmap.
			var png = util.CompressImage(picture, 4, 5);
			var bounds = new BitmapFactory.Options { InJustDecodeBounds = true };
			BitmapFactory.DecodeByteArray(png, 0, png.Length, bounds);
			Assert.Equal((4, 5), (bounds.OutWidth, bounds.OutHeight));

			var file = System.IO.Path.GetTempFileName();
			File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
			Assert.Equal(new byte[] { 1, 2, 3 }, await util.FileToByte(file));

			// Yes or no through a dialog that Back doesn't close.
			foreach (var (button, answer) in new[] { ("是", true), ("返回", false) })
			{
				// YesOrNo returns a task that finishes only on a button click; Back is sent while
				// it waits, and the dialog stays open.
				var asked = Forms.RunOnMainThread(() => util.YesOrNo("提示", "忽略提交？", "是", "返回"));
				ActivityThread.Back();
				var dialog = Assert.Single(ActivityThread.Dialogs);
				Assert.Equal(new[] { "是", "返回" }, dialog.Buttons);
				// Clicking the first button completes the task with true and the second with
				// false, and either click closes the dialog.
				Forms.RunOnMainThread(() => dialog.Click(button));
				Assert.Equal(answer, await asked);
				Assert.Empty(ActivityThread.Dialogs);
			}

			// Drains earlier intents so the next TakeSentOut holds only the one from OpenWebUrl.
			ActivityThread.TakeSentOut();
			Forms.RunOnMainThread(() => util.OpenWebUrl("https://app.example/useragreement_cn/"));
			var sent = Assert.Single(ActivityThread.TakeSentOut());
			Assert.Equal(("android.intent.action.VIEW", "https://app.example/useragreement_cn/"), (sent.Action, sent.Data.ToString()));

			// Log-off empties the cache folder (recorded and received voice files).
			var cache = ActivityThread.Current.CacheDir.AbsolutePath;
			// With a file in the folder, the emptiness check below shows that something was
			// actually deleted.
			File.WriteAllBytes(System.IO.Path.Combine(cache, "audio_file.3gpp"), new byte[1]);
			await util.OnUserLogoff();
			Assert.Empty(Directory.EnumerateFileSystemEntries(cache));
		}
	}
}
