/*
 * Drives the Android chat room and chat log screens through their renderers. The app is launched
 * for a signed-in student, while a second hub connection, the Party, acts as the consultant. Room
 * builds the shared starting state: a funded student, a consultant copy with a generated PNG
 * avatar, and a call placed from the start page and accepted by the other party; it returns the
 * open ChatroomPage and its renderer. Tests then read and tap Android views by resource id,
 * reaching them through Forms.RunOnMainThread. The constructor and Dispose save and restore the
 * session minutes and the picture file, and disconnect the hub, so later tests in the App
 * collection start from the same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using fenmeRen.Chat;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Model;
using GestureSample.Views;
using Newtonsoft.Json.Linq;
using norteRa;
using norteRa.Chatroom;
using norteRa.Consultants;
using norteRa.MyAccount;
using Plugin.Media;
using valraRex.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;
using Id = valraRex.Droid.Resource.Id;
using Application = Xamarin.Forms.Application;
using View = Android.Views.View;

namespace valraRex.Tests
{
	/// <summary>The chat room and the chat log as 004's renderers draw them, the app started as stubs/Device starts it, a plain hub connection as the consultant.</summary>
	[Collection("App")]
	public class ChatRendererTests : IDisposable
	{
		/// <summary>
		/// The upper bound for every wait here: polling in Until and the hub disconnect in Dispose.
		/// </summary>
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
		static SignalrChatController Chat => SignalrChatController.GetInstance();
		/// <summary>
		/// Captured at construction so Dispose can undo a test that changes the session length,
		/// such as the countdown test setting it to 0.
		/// </summary>
		readonly int minutes = AppConfig.ConsultingMinutesPerSession;
		/// <summary>
		/// A fresh temp file that MediaImplementation.PictureFile points at during the test, with
		/// the earlier path kept so Dispose can restore it. The photo step writes a PNG here, and
		/// the recorder step also uses it as an output path.
		/// </summary>
		readonly string picture = Path.GetTempFileName(), pictureBefore = MediaImplementation.PictureFile;
		/// <summary>
		/// The consultant-side connection, set by Room. It stays null in the chat log test, hence
		/// the null-conditional stop in Dispose.
		/// </summary>
		Party other;

		public ChatRendererTests()
		{
			// Reset so each test begins with no live-chat status left from an earlier one.
			SignalrChatController.currentLiveChatLogStatus = string.Empty;
			MediaImplementation.PictureFile = picture;
			// Drains toasts left by earlier tests, so the countdown test's TakeToasts sees only
			// its own two.
			ActivityThread.TakeToasts();
		}

		public void Dispose()
		{
			AppConfig.ConsultingMinutesPerSession = minutes;
			MediaImplementation.PictureFile = pictureBefore;
			File.Delete(picture);
			// Only a signed-in session is disconnected. The wait result is asserted, so a
			// disconnect that does not finish in time fails the test.
			if (SessionController.GetInstance().CurrentUser != null)
				Assert.True(Chat.DisconnectFromServer().Wait(Wait));
			other?.Connection.Stop();
			// Subscribers are cleared after disconnecting, so the next test starts with none
			// registered.
			Chat.ClearSubscriber();
			Chat.ClearCallSubscriber();
			SessionController.GetInstance().ClearInfo();
		}

		/// <summary>
		/// Runs the action on the main thread, then calls Forms.Pump so work it queued, such as
		/// navigation, has run before the test goes on.
		/// </summary>
		static void Ui(Action a) { Forms.RunOnMainThread(a); Forms.Pump(); }

		/// <summary>Waits for f to give something (checked on the main thread), then for the main thread to settle.</summary>
		static T Until<T>(Func<T> f) where T : class
		{
			// Polls every 20 ms until f returns non-null and fails once Wait has passed. The final
			// Pump lets the main thread finish work triggered by the change that made f succeed.
			var end = DateTime.UtcNow + Wait;
			T found;
			while ((found = Forms.RunOnMainThread(f)) == null)
			{
				Assert.True(DateTime.UtcNow < end, "timed out");
				Thread.Sleep(20);
			}
			Forms.Pump();
			return found;
		}

		/// <summary>
		/// Turns a condition into the reference form Until needs: an empty string for true and null
		/// for false.
		/// </summary>
		static void Until(Func<bool> f) => Until(() => f() ? "" : null);

		/// <summary>
		/// Snapshots the layout's children in index order. The list does not follow later
		/// additions, so tests read it again after waiting on ChildCount.
		/// </summary>
		static List<View> Rows(ViewGroup group) => Forms.RunOnMainThread(() => Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).ToList());

		static string Text(View view, int id) => Forms.RunOnMainThread(() => view.FindViewById<TextView>(id).Text);

		static void Tap(View view, int id) => ActivityThread.Tap(Forms.RunOnMainThread(() => view.FindViewById(id)));

		static byte[] Png(int width, int height)
		{
			using (var stream = new MemoryStream())
			{
				// Encodes a width×height PNG with no alpha channel. Only its size matters here:
				// Png(1600, 1600) feeds the downscale check, and Png(40, 30) gives the width read
				// back from the shown bitmap.
				BigGustave.PngBuilder.Create(width, height, false).Save(stream);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The topmost modal page, or null when the modal stack is empty. It is used to see which
		/// page a tap opened and that the room closed.
		/// </summary>
		static Page Modal => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();

		static YConsultant Consultant()
		{
			// Reads under the same store lock used for every store access here. Index 2 picks the
			// third consultant, the one every room test calls.
			lock (TestServer.Store)
				return TestServer.Store.Users.OfType<YConsultant>().ElementAt(2);
		}

		/// <summary>A student with money calls the consultant (with an avatar) from the start page; the consultant accepts: the room is open.</summary>
		async Task<(YUser Me, YConsultant C, NavigationPage Tab, ChatroomPage Room, ChatroomRenderer Renderer)> Room()
		{
			var me = await ServerTests.SignIn();
			// The JSON round trip yields a separate YConsultant, so setting its avatar leaves the
			// stored consultant unchanged.
			var c = JObject.FromObject(Consultant()).ToObject<YConsultant>();
			c.ThumbnailAvatar = Png(150, 150);
			// A balance of 10000 lets the EnoughFund wait below finish.
			lock (TestServer.Store)
				TestServer.Store.Account(me.Id).CurrentBalance = 10000;
			// The consultant side signs in before the app launches, so it is on the hub when the
			// student calls.
			other = Party.SignedIn(c.Id, Party.Everything);
			DroidTests.Launch(false);
			var tab = (NavigationPage)((TabbedPage)Application.Current.MainPage).Children[2];
			var start = Forms.RunOnMainThread(() => new ChatStartPage(c));
			Ui(() => tab.PushAsync(start));
			// The start button is clicked only after the page reports enough funds.
			Until(() => ((ChatStartPageMVVM)start.BindingContext).EnoughFund);
			Ui(() => ((IButtonController)start.FindByName<Xamarin.Forms.Button>("btnStartCall")).SendClicked());
			// The call must reach the consultant, with the caller's id as its first argument,
			// before AcceptCall is sent.
			Assert.Equal(me.Id, (int)other.Next("ReceiveCall")[0]);
			// Passes consultant, student, consultant and student ids in that order. The room then
			// appears as a modal page.
			other.Call("AcceptCall", c.Id, me.Id, c.Id, me.Id);
			var room = Until(() => Modal as ChatroomPage);
			// The renderer can appear after the page does, so it is waited for separately.
			return (me, c, tab, room, Until(() => Platform.GetRenderer(room) as ChatroomRenderer));
		}

		YChatLogMessage Received(string itemType)
		{
			// Takes the next message the consultant side received and checks its type. For
			// example, Received("image") follows the photo tap.
			var m = other.Next("ReceiveChatMessage")[0].ToObject<YChatLogMessage>();
			Assert.Equal(itemType, m.ItemType);
			return m;
		}

		[Fact]
		public async Task RoomSendsAndShowsMessagesBothWaysAndTheExitEndsTheCall()
		{
			var (me, c, tab, room, renderer) = await Room();
			var area = Forms.RunOnMainThread(() => renderer.FindViewById<LinearLayout>(Id.area));
			Assert.Equal(c.Name, Text(renderer, Id.name));
			// A timer reading that starts with 29: shows the countdown display is running.
			Until(() => Text(renderer, Id.timer).StartsWith("29:"));

			// Typed text goes out with the send button and shows as a sent row.
			Ui(() => renderer.FindViewById<EditText>(Id.et_sendmessage).Text = "你好");
			Tap(renderer, Id.btn_send);
			var sent = Received("text");
			// The sent message carries the room's chat log id, tying it to the call accepted in
			// Room.
			Assert.Equal(("你好", room.ChatLog.Id), (sent.StringData, sent.ChatLogId));
			Assert.Equal("你好", Text(Rows(area).Single(), Id.message_textview));

			// What the other party sends shows as received rows with its avatar.
			var voice = Encoding.ASCII.GetBytes("#!AMR\n|||");
			// Three messages from the consultant: text, a 40×30 image, and audio bytes starting
			// with the AMR header. Each gets the room's log id, the sender and a time before it is
			// sent.
			foreach (var m in new[] { new YChatLogMessage { ItemType = "text", StringData = "hi" }, new YChatLogMessage { ItemType = "image", BinaryData = Png(40, 30) },
				new YChatLogMessage { ItemType = "audio", BinaryData = voice } })
			{
				m.ChatLogId = room.ChatLog.Id;
				m.FromUserId = c.Id;
				m.SentDtUtc = DateTime.UtcNow;
				other.Call("SendChatMessage", me.Id, m);
			}
			// One sent row plus the three received ones gives four children.
			Until(() => area.ChildCount == 4);
			var rows = Rows(area);
			Assert.Equal("hi", Text(rows[1], Id.message_textview));
			// Rows 1 to 3 are the received rows, and each must show the consultant's avatar set in
			// Room.
			Assert.All(rows.Skip(1), r => Assert.NotNull(Forms.RunOnMainThread(() => r.FindViewById<ImageView>(Id.avatar_imageview).Bitmap)));
			Assert.Equal(40, Forms.RunOnMainThread(() => rows[2].FindViewById<ImageView>(Id.image).Bitmap.Width));
			Tap(rows[3], Id.chatting_voice_ic_playing);
			// Playing writes the audio bytes unchanged to musicfile.3gp in the cache directory, so
			// the file must equal what was sent.
			Assert.Equal(voice, File.ReadAllBytes(Path.Combine(ActivityThread.Current.CacheDir.AbsolutePath, "musicfile.3gp")));
			Tap(rows[2], Id.image);
			Assert.IsType<ContentPageXaml>(Modal);
			Ui(() => Application.Current.MainPage.Navigation.PopModalAsync());
			// Closing the image viewer must return to the same renderer, not a new one.
			Assert.Same(renderer, Platform.GetRenderer(room));

			// A picked photo is scaled down, sent and shown.
			File.WriteAllBytes(picture, Png(1600, 1600));
			// With PictureFile pointing at the 1600×1600 PNG, the more button sends it. The sent
			// image is expected to be 800 wide, half the source.
			Tap(renderer, Id.btn_more);
			var photo = Received("image");
			Assert.Equal(800, Android.Graphics.BitmapFactory.DecodeByteArray(photo.BinaryData, 0, photo.BinaryData.Length, new Android.Graphics.BitmapFactory.Options()).Width);
			Until(() => area.ChildCount == 5);
			Assert.NotNull(Forms.RunOnMainThread(() => Rows(area)[4].FindViewById<ImageView>(Id.iv_sendPicture).Bitmap));

			// Push-to-talk records and sends the voice.
			Tap(renderer, Id.btn_set_mode_voice);
			Assert.Equal(ViewStates.Visible, Forms.RunOnMainThread(() => renderer.FindViewById(Id.btn_press_to_speak).Visibility));
			// While another app records, the recorder can't start: the press sends nothing.
			var otherApp = new Android.Media.MediaRecorder();
			otherApp.SetOutputFile(picture);
			otherApp.Start();
			Tap(renderer, Id.btn_press_to_speak);
			otherApp.Stop();
			Tap(renderer, Id.btn_press_to_speak);
			// Only one audio message is taken here, and the row count then reaches six, one more
			// than after the photo.
			Assert.StartsWith("#!AMR\n", Encoding.ASCII.GetString(Received("audio").BinaryData));
			Until(() => area.ChildCount == 6);

			// The exit dialog ends the call: the student leaves the hub, the room closes, the start page shows the transaction.
			Tap(renderer, Id.right_back);
			// The dialog is clicked inside Ui, so the click and the navigation it starts run on
			// the main thread.
			Ui(() => Assert.True(ActivityThread.Dialogs.Last().Click("是")));
			Assert.Equal(me.Id, (int)other.Next("CallEnded")[0]);
			var detail = Until(() => tab.CurrentPage as TransactionDetailPage);
			Assert.Equal(room.ChatLog.Id, ((TransactionDetailPageMVVM)detail.BindingContext).Record.Transaction.ChatLogId);
			Assert.Null(Modal);
			Assert.Null(Platform.GetRenderer(room));
			// The hub connection is closed after the exit. Dispose still calls
			// DisconnectFromServer, since the user stays signed in.
			Assert.False(Chat.IsConnected);
		}

		[Fact]
		public async Task CountdownWarnsAndEndsTheChatAtZero()
		{
			// The session is cut to nothing once the room is open: the room's next tick is past its end.
			var (me, _, tab, room, _) = await Room();
			AppConfig.ConsultingMinutesPerSession = 0;
			// The consultant side is told the call ended, with the student's id first, before the
			// page switch is checked.
			Assert.Equal(me.Id, (int)other.Next("CallEnded")[0]);
			Until(() => tab.CurrentPage is TransactionDetailPage);
			// Both warnings, at 5 and at 1 minute, are still expected as toasts, in that order,
			// before the chat ends.
			Assert.Equal(new[] { "提醒您本次咨询还有5分钟", "提醒您本次咨询还有1分钟" }, ActivityThread.TakeToasts());
			Assert.Null(Platform.GetRenderer(room));
		}

		[Fact]
		public async Task TheOtherPartyLeavingClosesTheRoomWithANotice()
		{
			var (me, c, tab, room, _) = await Room();
			var start = tab.CurrentPage;
			// Ends the call from the consultant side with an amount of 5. The student's app closes
			// the modal room and shows a dialog, leaving the tab on the start page.
			other.Call("EndCall", c.Id, me.Id, room.ChatLog.Id, 5f);
			Until(() => Modal == null && ActivityThread.Dialogs.Count > 0);
			Assert.Equal("对方已退出咨询室", ActivityThread.Dialogs.Last().Message);
			Assert.Same(start, tab.CurrentPage);
			Assert.Null(Platform.GetRenderer(room));
		}

		[Fact]
		public async Task ChatLogFromTheTransactionsListShowsEachRowWithItsOwnTime()
		{
			var me = await ServerTests.SignIn();
			var c = Consultant();
			// A fixed UTC start. Message i is sent i minutes later, so each row can be matched to
			// its own time.
			var t0 = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
			var voice = Encoding.ASCII.GetBytes("#!AMR\n||");
			var store = TestServer.Store;
			lock (store)
			{
				// The log, its four messages and the transaction are added straight to the store
				// under one lock, so the app finds them all once launched.
				var log = new YChatLog { Id = store.NextId(), StudentId = me.Id, ConsultantId = c.Id, StartDtUtc = t0 };
				store.ChatLogs.Add(log);
				var i = 0;
				foreach (var m in new[] { new YChatLogMessage { FromUserId = c.Id, ItemType = "text", StringData = "question?" },
					new YChatLogMessage { FromUserId = me.Id, ItemType = "text", StringData = "answer" },
					new YChatLogMessage { FromUserId = c.Id, ItemType = "image", BinaryData = Png(20, 10) },
					new YChatLogMessage { FromUserId = me.Id, ItemType = "audio", BinaryData = voice } })
				{
					m.Id = store.NextId();
					m.ChatLogId = log.Id;
					m.SentDtUtc = t0.AddMinutes(i++);
					store.ChatMessages.Add(m);
				}
				// The history list reaches the log through this transaction row's ChatLogId.
				store.Transactions.Add(new YTransaction { Id = store.NextId(), StudentId = me.Id, ConsultantId = c.Id, ChatLogId = log.Id, Amount = 100,
					TransactionType = (int)YTransactionType.咨询消费, DeductAddType = "deduct", TransactionDate = t0 });
			}
			DroidTests.Launch(false);
			var tabs = (TabbedPage)Application.Current.MainPage;
			var tab = (NavigationPage)tabs.Children[2];
			Ui(() => tabs.CurrentPage = tab);
			// The "history" choice on the consultants tab opens the student's transaction list.
			Ui(() => ((ConsultantMasterPage)tab.RootPage).ViewConsultantsCommand.Execute("history"));
			var history = Until(() => tab.CurrentPage as MyTransactionPage);
			Until(() => history.MyTransactionList.Count == 1);
			Ui(() => history.FindByName<Xamarin.Forms.ListView>("listView").NotifyRowTapped(0, null));
			var page = Until(() => tab.CurrentPage as ChatLogPage);
			var renderer = Until(() => Platform.GetRenderer(page) as ChatLogRenderer);
			var chat = Forms.RunOnMainThread(() => renderer.FindViewById<LinearLayout>(Id.chatroom_chat));
			Until(() => chat.ChildCount == 4);

			// Both parties' rows in the log's order, each with the time it was sent.
			var rows = Rows(chat);
			// Each timestamp shows its own message's time in local time. For example, row 2 shows
			// t0 plus 2 minutes, not the log's start.
			Assert.Equal(Enumerable.Range(0, 4).Select(i => t0.AddMinutes(i).ToLocalTime().ToString()), rows.Select(r => Text(r, Id.timestamp)));
			Assert.Equal(new[] { "question?", "answer" }, rows.Take(2).Select(r => Text(r, Id.stringData)));

			// Taps on the text, image and voice rows open the matching viewers, each popped before
			// the next tap.
			Tap(rows[0], Id.stringData);
			Assert.IsType<ChatTextMsgItemPage>(Modal);
			Ui(() => Application.Current.MainPage.Navigation.PopModalAsync());
			Tap(rows[2], Id.imageData);
			Assert.IsType<ChatImageMsgItemPage>(Modal);
			Ui(() => Application.Current.MainPage.Navigation.PopModalAsync());
			Tap(rows[3], Id.chatting_container_iv);
			Assert.Equal(voice, File.ReadAllBytes(Path.Combine(ActivityThread.Current.CacheDir.AbsolutePath, "musicfile.3gp")));
		}
	}
}
