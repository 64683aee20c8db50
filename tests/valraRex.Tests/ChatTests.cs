/*
 * Tests the live chat as two hub clients against the in-process server. SignalrChatController
 * signs in as one user, a Party connection plays the other, and a Listener subscribed to the
 * controller records every signal it passes on. InitializeAsync resets the controller's static
 * live-call state and subscribes the listener before each test; DisposeAsync disconnects both
 * sides and clears subscribers. Tests cover placing, accepting, rejecting and cancelling calls,
 * messages in both directions, ending a call with its price moved between accounts, and the
 * polling ChatController.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using fenmeRen;
using fenmeRen.Chat;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Dao;
using fenmeRen.Dummy;
using fenmeRen.Model;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json.Linq;
using Server;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;

namespace valraRex.Tests
{
	/// <summary>The live chat: SignalrChatController as one party, a plain HubConnection as the other, against stubs/Server's hub.</summary>
	[Collection("App")]
	public class ChatTests : IAsyncLifetime
	{
		/// <summary>
		/// The bound for every hub call, listener take and spin wait below.
		/// </summary>
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
		/// <summary>
		/// The app's singleton controller, shared across tests, which is why its statics are reset
		/// before each test.
		/// </summary>
		readonly SignalrChatController chat = SignalrChatController.GetInstance();
		readonly Listener listener = new Listener();
		Party other;

		/// <summary>What reaches the controller's listeners, in order.</summary>
		class Listener : ISignalrMessageListener, ISignalrCallMessageListener
		{
			/// <summary>
			/// Both listener interfaces feed one queue, so call and message signals are read back
			/// in the order they arrived.
			/// </summary>
			readonly BlockingCollection<(string Signal, YChatLogMessage Message, int From)> signals = new BlockingCollection<(string, YChatLogMessage, int)>();
			public void processSignals(string signal, YChatLogMessage message, int fromuserid) { signals.Add((signal, message, fromuserid)); }
			public void processCallSignals(string signal, YChatLogMessage message, int fromuserid) { signals.Add((signal, message, fromuserid)); }
			/// <summary>
			/// Takes the next signal or fails after Wait, so a test expecting a signal that never
			/// comes stops here instead of hanging.
			/// </summary>
			public (string Signal, YChatLogMessage Message, int From) Next()
			{
				Assert.True(signals.TryTake(out var s, Wait), "no signal");
				return s;
			}
			/// <summary>
			/// Drops the message part for call signals, where only the name and sender are checked,
			/// such as ("accept-call", consultant id).
			/// </summary>
			public (string Signal, int From) Signal()
			{
				var s = Next();
				return (s.Signal, s.From);
			}
		}

		public Task InitializeAsync()
		{
			// The live-call status and log are static, so they are reset here and each test starts
			// with no live call.
			SignalrChatController.currentLiveChatLogStatus = string.Empty;
			SignalrChatController.currentLiveChatLog = null;
			// Clearing before adding leaves exactly one registration of the listener for each
			// test.
			chat.ClearSubscriber();
			chat.ClearCallSubscriber();
			chat.AddMessageSubscriber(listener);
			chat.AddCallMessageSubscriber(listener);
			return Task.CompletedTask;
		}

		public async Task DisposeAsync()
		{
			// The controller disconnects first. The other side then logs out on the hub before its
			// connection stops.
			await chat.DisconnectFromServer().WaitAsync(Wait);
			if (other != null)
			{
				await other.Hub.Invoke("Logout", other.Id).WaitAsync(Wait);
				other.Connection.Stop();
			}
			chat.ClearSubscriber();
			chat.ClearCallSubscriber();
		}

		static YConsultant Consultant()
		{
			var store = TestServer.Store;
			lock (store)
				return store.Users.OfType<YConsultant>().Last();
		}

		/// <summary>The controller signed in to the hub as a new student, the other party as a consultant.</summary>
		async Task<(YUser Student, YConsultant Consultant)> StudentAndConsultant()
		{
			var student = await ServerTests.SignIn();
			var consultant = Consultant();
			// The other side signs in before the controller, so it is on the hub when the call is
			// made.
			other = new Party(consultant.Id, Party.Everything);
			await other.SignIn();
			await chat.Signin().WaitAsync(Wait);
			return (student, consultant);
		}

		/// <summary>The student calls, the consultant accepts: returns the log the consultant got back.</summary>
		async Task<YChatLog> Accepted(YUser student, YConsultant consultant)
		{
			// MakeCall gives true here because the consultant is signed in. Calling someone who is
			// not signed in gives false, as a later test checks.
			Assert.True(await chat.MakeCall(consultant.Id).WaitAsync(Wait));
			Assert.Equal(student.Id, (int)other.Next("ReceiveCall")[0]);
			// The accept takes consultant, student, consultant and student ids. The returned log
			// is the one the student's controller must then hold.
			var log = await other.Hub.Invoke<YChatLog>("AcceptCall", consultant.Id, student.Id, consultant.Id, student.Id).WaitAsync(Wait);
			Assert.Equal(("accept-call", consultant.Id), listener.Signal());
			return log;
		}

		[Fact]
		public async Task CallAcceptedThenMessagesBothWays()
		{
			var (student, consultant) = await StudentAndConsultant();
			Assert.True(chat.IsConnected);
			var log = await Accepted(student, consultant);
			// The controller's static live log must be the log the consultant got back, with the
			// two parties in their places.
			Assert.Equal((log.Id, student.Id, consultant.Id), (SignalrChatController.currentLiveChatLog.Id, log.StudentId, log.ConsultantId));
			Assert.Equal("started", SignalrChatController.currentLiveChatLogStatus);

			await chat.sendChatMessage(new YChatLogMessage { ChatLogId = log.Id, FromUserId = student.Id, ItemType = "text", StringData = "hello" }).WaitAsync(Wait);
			var sent = other.Next("ReceiveChatMessage")[0].ToObject<YChatLogMessage>();
			Assert.Equal(("hello", log.Id), (sent.StringData, sent.ChatLogId));

			await other.Hub.Invoke<int>("SendChatMessage", student.Id, new YChatLogMessage { ChatLogId = log.Id, FromUserId = consultant.Id, ItemType = "text", StringData = "hi", SentDtUtc = DateTime.UtcNow }).WaitAsync(Wait);
			var got = listener.Next();
			Assert.Equal(("message", "hi", consultant.Id), (got.Signal, got.Message.StringData, got.From));
			// The stored log holds both messages in the order they were sent, the student's first.
			Assert.Equal(new[] { "hello", "hi" }, (await chat.GetChatLogById(log.Id).WaitAsync(Wait)).Items.Select(m => m.StringData));

			// Each picture's own bytes come back by its message id.
			var picture = new YChatLogMessage { ChatLogId = log.Id, FromUserId = student.Id, ItemType = "image", BinaryData = new byte[] { 1, 2 } };
			await chat.sendChatMessage(picture).WaitAsync(Wait);
			other.Next("ReceiveChatMessage");
			await other.Hub.Invoke<int>("SendChatMessage", student.Id, new YChatLogMessage { ChatLogId = log.Id, FromUserId = consultant.Id, ItemType = "image", BinaryData = new byte[] { 3 } }).WaitAsync(Wait);
			listener.Next();
			// The blob read back by the student's picture id must be its own two bytes, not the
			// single byte the consultant sent after it.
			Assert.Equal(new byte[] { 1, 2 }, await ((DummyChatDao)DaoFactory.GetChatDao()).pullMessageBlob(picture.Id));
		}

		[Fact]
		public async Task EndCallMovesThePriceFromStudentToConsultant()
		{
			var (student, consultant) = await StudentAndConsultant();
			var log = await Accepted(student, consultant);
			var store = TestServer.Store;
			// A second caller during the call is turned away and the call goes on.
			YConsultant busy;
			lock (store)
				busy = store.Users.OfType<YConsultant>().First();
			// A different consultant signs in hearing only CallRejected, then calls the student,
			// who is busy in the call.
			var second = Party.SignedIn(busy.Id, "CallRejected");
			second.Call("StartCall", busy.Id, student.Id);
			Assert.Equal(student.Id, (int)second.Next("CallRejected")[0]);
			second.Call("Logout", busy.Id);
			second.Connection.Stop();
			float consultantBefore;
			// The consultant's balance is read just before the end, so the check below measures
			// only this call's price.
			lock (store)
				consultantBefore = store.Account(consultant.Id).CurrentBalance;

			// Ending from the student's controller returns the transaction, whose amount must
			// equal the consultant's price.
			var tran = await chat.SendEndCall(consultant.Id, log.Id).WaitAsync(Wait);
			Assert.Equal(student.Id, (int)other.Next("CallEnded")[0]);
			Assert.Equal((log.Id, student.Id, consultant.Id, consultant.Price.Value), (tran.ChatLogId, tran.StudentId, tran.ConsultantId, tran.Amount));
			Assert.Equal(string.Empty, SignalrChatController.currentLiveChatLogStatus);
			// The student ends at minus the price, which means this fresh student started from 0,
			// and the consultant gains exactly the price.
			lock (store)
				Assert.Equal((-consultant.Price.Value, consultantBefore + consultant.Price.Value),
					(store.Account(student.Id).CurrentBalance, store.Account(consultant.Id).CurrentBalance));
			Assert.Contains(await TransactionController.GetInstance().QueryMyTransactionsWithPaging(0, 10), t => t.Id == tran.Id);

			// The consultant's side ends it at the same moment: the student is told all the same.
			await other.Hub.Invoke<YTransaction>("EndCall", consultant.Id, student.Id, log.Id, consultant.Price.Value).WaitAsync(Wait);
			// A second EndCall for the same log, this time from the consultant, still reaches the
			// student's listener as end-call.
			Assert.Equal(("end-call", consultant.Id), listener.Signal());
		}

		[Fact]
		public async Task ConsultantTakesAStudentsCallAndIsToldWhenItEnds()
		{
			var consultant = Consultant();
			// Here the controller's user is the consultant, and the Party is a fresh student.
			var me = (await UserController.GetInstance().ValidateUserLogin(consultant.LoginName, consultant.Password)).TheObject;
			other = new Party((await ServerTests.SignIn()).Id, Party.Everything);
			SessionController.GetInstance().OnUserLogin(me, consultant.Password);
			await other.SignIn();
			await chat.Signin().WaitAsync(Wait);
			Assert.Equal(2, await ConsultantController.GetInstance().GetOnlineStatus(consultant.Id));

			Assert.True(await other.Hub.Invoke<bool>("StartCall", other.Id, consultant.Id).WaitAsync(Wait));
			Assert.Equal(("receive-call", other.Id), listener.Signal());
			await chat.AcceptCall(other.Id).WaitAsync(Wait);
			// The accepted log is the second argument of CallAccepted. Its consultant is this
			// app's user and its student is the Party.
			var log = other.Next("CallAccepted")[1].ToObject<YChatLog>();
			Assert.Equal((log.Id, consultant.Id, other.Id), (SignalrChatController.currentLiveChatLog.Id, log.ConsultantId, log.StudentId));

			await other.Hub.Invoke<YTransaction>("EndCall", other.Id, consultant.Id, log.Id, 5f).WaitAsync(Wait);
			Assert.Equal(("end-call", other.Id), listener.Signal());
			// The controller lets the call go after telling its listeners.
			Assert.True(System.Threading.SpinWait.SpinUntil(() => SignalrChatController.currentLiveChatLog == null, Wait));
		}

		[Fact]
		public async Task RejectAndCancelReachTheOtherSide()
		{
			var (student, consultant) = await StudentAndConsultant();
			Assert.True(await chat.MakeCall(consultant.Id).WaitAsync(Wait));
			other.Next("ReceiveCall");
			await other.Hub.Invoke("RejectCall", consultant.Id, student.Id).WaitAsync(Wait);
			Assert.Equal(("reject-call", consultant.Id), listener.Signal());
			Assert.Equal(string.Empty, SignalrChatController.currentLiveChatLogStatus);

			Assert.True(await chat.MakeCall(consultant.Id).WaitAsync(Wait));
			other.Next("ReceiveCall");
			// CancelCall is given 0, and the consultant still receives CallCanceled with the
			// student's id.
			await chat.CancelCall(0).WaitAsync(Wait);
			Assert.Equal(student.Id, (int)other.Next("CallCanceled")[0]);

			await other.Hub.Invoke<bool>("StartCall", consultant.Id, student.Id).WaitAsync(Wait);
			Assert.Equal("receive-call", listener.Next().Signal);
			await other.Hub.Invoke("CancelCall", consultant.Id, student.Id).WaitAsync(Wait);
			// After cancel-call the status is empty again, as it was after the reject above.
			Assert.Equal(("cancel-call", string.Empty), (listener.Next().Signal, SignalrChatController.currentLiveChatLogStatus));

			await other.Hub.Invoke<bool>("StartCall", consultant.Id, student.Id).WaitAsync(Wait);
			listener.Next();
			// Here the student's controller rejects an incoming call, and the consultant is told
			// with the student's id.
			await chat.RejectCall(consultant.Id).WaitAsync(Wait);
			Assert.Equal(student.Id, (int)other.Next("CallRejected")[0]);
		}

		[Fact]
		public async Task CallingSomeoneNotSignedInFailsAndSigningOutGoesOffline()
		{
			var student = await ServerTests.SignIn();
			var absent = await ServerTests.SignIn();
			SessionController.GetInstance().OnUserLogin(student, "pw");
			await chat.Signin().WaitAsync(Wait);
			// Both users exist, but only the first is in the session and on the hub, so the call
			// fails and sets no status.
			Assert.False(await chat.MakeCall(absent.Id).WaitAsync(Wait));
			Assert.Equal(string.Empty, SignalrChatController.currentLiveChatLogStatus);

			await chat.DisconnectFromServer().WaitAsync(Wait);
			Assert.False(chat.IsConnected);
			// After the disconnect, the server reports status 0 for the student.
			Assert.Equal(0, await ConsultantController.GetInstance().GetOnlineStatus(student.Id));
		}

		[Fact]
		public async Task PollingChatControllerEndCallChargesTheLog()
		{
			var student = await ServerTests.SignIn();
			var account = await SessionController.GetInstance().GetAccount();
			var balance = account.CurrentBalance;
			var chatController = ChatController.GetInstance();
			var log = await chatController.CreateChatLog(new YAppointment { StudentId = student.Id, ConsultantId = Consultant().Id });
			Assert.True(log.Id > 0 && chatController.IsChatSessionLive());

			chatController.EndCall(Consultant().Id);
			// EndCall on the polling controller takes 2000 from the account object fetched above,
			// which the test reads directly.
			Assert.Equal(balance - 2000f, account.CurrentBalance);
			Assert.False(chatController.IsChatSessionLive());
			Assert.Null(ChatController.currentLiveChatLog);

			// Taking a call the consultant makes: the log made is the two parties'.
			chatController.OnReceiveCall(new YChatLogMessage { FromUserId = Consultant().Id });
			// AcceptCall runs on the main thread, and Pump's result is asserted true before the
			// store is searched for the new log.
			Forms.RunOnMainThread(() => chatController.AcceptCall(Consultant().Id));
			Assert.True(Forms.Pump());
			lock (TestServer.Store)
				Assert.Contains(TestServer.Store.ChatLogs, l => l.Id == ChatController.currentLiveChatLog?.Id && (l.StudentId, l.ConsultantId) == (student.Id, Consultant().Id));
			// Ends the call taken above from the consultant's id.
			chatController.OnEndCall(Consultant().Id);
		}
	}
}
