// Replacement of the app's server: the SignalR 2 wire protocol (serverSentEvents transport) at /signalr and the hub SolnenexChathub.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using fenmeRen.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
	public static partial class ServerHost
	{
		static partial void MapHub(WebApplication app, Store store)
		{
			var hub = new ChatHub(store);
			app.Map("signalr/{action}", (HttpContext ctx, string action) => hub.Handle(ctx, action));
		}
	}

	/// <summary>
	/// The hub's connections and signed-in users; every read or write is done inside lock (store).
	/// </summary>
	public class ChatHub
	{
		class Connection
		{
			public readonly Channel<string> Outbox = Channel.CreateUnbounded<string>();
			public int Streams;
		}

		const int KeepAliveSeconds = 20, DisconnectSeconds = 30;
		readonly Store store;
		readonly Dictionary<string, Connection> connections = new Dictionary<string, Connection>();
		readonly Dictionary<int, Connection> users = new Dictionary<int, Connection>();   // signed-in user id -> its connection
		long cursor;

		public ChatHub(Store store)
		{
			this.store = store;
		}

		public async Task Handle(HttpContext ctx, string action)
		{
			var token = ctx.Request.Query["connectionToken"].ToString();
			Connection conn;
			lock (store)
				connections.TryGetValue(token, out conn);
			switch (action)
			{
				case "negotiate":
					token = Guid.NewGuid().ToString("N");
					lock (store)
						connections[token] = new Connection();
					// This negotiate reply always sets TryWebSockets to false and gives the same
					// string as ConnectionToken and ConnectionId. A SignalR 2 server sets
					// TryWebSockets from whether the host supports WebSockets, and its connection
					// token is a protected value distinct from the connection id.
					await Answer(ctx, new { Url = "/signalr", ConnectionToken = token, ConnectionId = token, KeepAliveTimeout = (double)KeepAliveSeconds,
						DisconnectTimeout = (double)DisconnectSeconds, ConnectionTimeout = 110.0, TryWebSockets = false,
						ProtocolVersion = ctx.Request.Query["clientProtocol"].ToString(), TransportConnectTimeout = 5.0, LongPollDelay = 0.0 });
					return;
				case "ping":
					await Answer(ctx, new { Response = "pong" });
					return;
			}
			// Only the serverSentEvents transport is served here; any other transport gets a 400.
			// A SignalR 2 server also offers webSockets, longPolling and foreverFrame.
			if (conn == null || ctx.Request.Query["transport"] != "serverSentEvents")
			{
				ctx.Response.StatusCode = 400;
				return;
			}
			switch (action)
			{
				case "connect":
				case "reconnect":
					await Stream(ctx, conn, action == "connect");
					break;
				case "start":
					await Answer(ctx, new { Response = "started" });
					break;
				case "send":
					// The client posts data=<invocation> form-encoded without a Content-Type.
					string body;
					using (var reader = new StreamReader(ctx.Request.Body))
						body = await reader.ReadToEndAsync();
					await ctx.Response.WriteAsync(Receive(conn, JObject.Parse(QueryHelpers.ParseQuery("?" + body)["data"])));
					break;
				case "abort":
					lock (store)
						Drop(token, conn);
					break;
				default:
					ctx.Response.StatusCode = 404;
					break;
			}
		}

		static Task Answer(HttpContext ctx, object o)
		{
			ctx.Response.ContentType = "application/json; charset=UTF-8";
			return ctx.Response.WriteAsync(JsonConvert.SerializeObject(o));
		}

		/// <summary>The event stream: the init message on connect, then each queued message, and a keep-alive {} when idle.</summary>
		async Task Stream(HttpContext ctx, Connection conn, bool init)
		{
			int stream = Interlocked.Increment(ref conn.Streams);
			var aborted = ctx.RequestAborted;
			ctx.Response.ContentType = "text/event-stream";
			await ctx.Response.WriteAsync("data: initialized\n\n");
			if (init)
				conn.Outbox.Writer.TryWrite("{\"S\":1,\"M\":[]}");
			try
			{
				while (true)
				{
					string message;
					using (var idle = CancellationTokenSource.CreateLinkedTokenSource(aborted))
					{
						idle.CancelAfter(TimeSpan.FromSeconds(KeepAliveSeconds / 3));
						try { message = await conn.Outbox.Reader.ReadAsync(idle.Token); }
						catch (OperationCanceledException) when (!aborted.IsCancellationRequested) { message = "{}"; }
					}
					await ctx.Response.WriteAsync("data: " + message + "\n\n", aborted);
					await ctx.Response.Body.FlushAsync(aborted);
				}
			}
			catch (OperationCanceledException) { }
			catch (ChannelClosedException) { return; }
			// Lost without an abort: the client may reconnect within the disconnect timeout, else it is dropped.
			_ = Task.Delay(TimeSpan.FromSeconds(DisconnectSeconds)).ContinueWith(t =>
			{
				lock (store)
					if (conn.Streams == stream)
						Drop(connections.FirstOrDefault(c => c.Value == conn).Key, conn);
			});
		}

		void Drop(string token, Connection conn)
		{
			if (token != null)
				connections.Remove(token);
			foreach (var id in users.Where(u => u.Value == conn).Select(u => u.Key).ToList())
				Logout(id);
			conn.Outbox.Writer.TryComplete();
		}

		void Logout(int id)
		{
			users.Remove(id);
			store.OnlineUserIds.Remove(id);
			store.BusyUserIds.Remove(id);
		}

		/// <summary>A hub invocation {"H","M","A","I"}; the answer {"I","R"} or {"I","E"} goes back as the send request's response.</summary>
		string Receive(Connection conn, JObject invocation)
		{
			var answer = new JObject { ["I"] = invocation["I"] };
			try
			{
				lock (store)
				{
					// The invocation's hub name "H" is ignored here, so every method goes to the
					// one set of hub methods below. A SignalR 2 server resolves the hub by that
					// name and returns an error for an unknown hub.
					var result = Invoke(conn, (string)invocation["M"], (JArray)invocation["A"] ?? new JArray());
					if (result != null)
						answer["R"] = JToken.FromObject(result);
				}
			}
			catch (Exception e)
			{
				answer["E"] = e.Message;
			}
			return answer.ToString(Formatting.None);
		}

		/// <summary>The methods of SolnenexChathub; null for a method that returns nothing.</summary>
		object Invoke(Connection conn, string method, JArray a)
		{
			switch (method.ToLowerInvariant())
			{
				case "loginuser":
					users[(int)a[0]] = conn;
					store.OnlineUserIds.Add((int)a[0]);
					return null;
				case "logout":
					if (users.TryGetValue((int)a[0], out var c) && c == conn)
						Logout((int)a[0]);
					return null;
				case "sendchatmessage":
					var message = a[1].ToObject<YChatLogMessage>();
					message.Id = store.NextId();
					store.ChatMessages.Add(message);
					Call((int)a[0], "ReceiveChatMessage", message);
					return message.Id;
				case "startcall":
					if (!users.ContainsKey((int)a[1]))
						return false;
					Call((int)a[1], "ReceiveCall", (int)a[0]);
					return true;
				case "acceptcall":
					var log = new YChatLog { Id = store.NextId(), ConsultantId = (int)a[2], StudentId = (int)a[3], StartDtUtc = DateTime.UtcNow };
					store.ChatLogs.Add(log);
					store.BusyUserIds.Add((int)a[0]);
					store.BusyUserIds.Add((int)a[1]);
					Call((int)a[1], "CallAccepted", (int)a[0], log);
					return log;
				case "endcall":
					var tran = EndCall((int)a[2], (float)a[3]);
					store.BusyUserIds.Remove((int)a[0]);
					store.BusyUserIds.Remove((int)a[1]);
					Call((int)a[1], "CallEnded", (int)a[0]);
					return tran;
				case "cancelcall":
					Call((int)a[1], "CallCanceled", (int)a[0]);
					return null;
				case "rejectcall":
					Call((int)a[1], "CallRejected", (int)a[0]);
					return null;
			}
			throw new InvalidOperationException("'" + method + "' method could not be resolved.");
		}

		/// <summary>Ends the chat log and moves the price from the student's balance to the consultant's, once per log.</summary>
		YTransaction EndCall(int chatLogId, float price)
		{
			var log = store.ChatLogs.FirstOrDefault(l => l.Id == chatLogId);
			if (log == null)
				throw new InvalidOperationException("No chat log " + chatLogId);
			var tran = store.Transactions.FirstOrDefault(t => t.ChatLogId == chatLogId);
			if (tran != null)
				return tran;
			log.EndDtUtc = DateTime.UtcNow;
			tran = new YTransaction { Id = store.NextId(), AccountId = log.StudentId.ToString(), ChatLogId = chatLogId, StudentId = log.StudentId,
				ConsultantId = log.ConsultantId, Amount = price, DeductAddType = "deduct", TransactionType = 4, Description = "顾问费用",
				TotalTimeInMinutes = (long)(log.EndDtUtc - log.StartDtUtc).TotalMinutes + 1, TransactionDate = log.EndDtUtc };
			store.Transactions.Add(tran);
			store.Account(log.StudentId).CurrentBalance -= price;
			store.Account(log.ConsultantId).CurrentBalance += price;
			store.Account(log.StudentId).LastUpdatedDtUtc = store.Account(log.ConsultantId).LastUpdatedDtUtc = log.EndDtUtc;
			return tran;
		}

		/// <summary>A server-to-client hub call {"C","M":[{"H","M","A"}]} queued on the user's stream; nothing when the user is not signed in.</summary>
		void Call(int userId, string method, params object[] args)
		{
			if (users.TryGetValue(userId, out var conn))
				conn.Outbox.Writer.TryWrite(JsonConvert.SerializeObject(new { C = "d-" + (++cursor), M = new[] { new { H = "SolnenexChathub", M = method, A = args } } }));
		}
	}
}
