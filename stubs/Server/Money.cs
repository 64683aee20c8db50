// Replacement of the app's server: /api/Transaction and /api/Costa (billing stand-in: unpaid unless Store.BillingPays),
// /api/Chat (the logs and messages the chat hub writes) and the weather service that RestfulUserDao.simulateCallWeb asks.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using fenmeRen.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
	public static partial class ServerHost
	{
		/// <summary>Records a top-up paid by card or Alipay and raises the balance; refused while billing answers unpaid.</summary>
		static IResult TopUp(Store s, HttpRequest r, string paidBy, string reference)
		{
			var me = Me(s, r);
			if (me == null)
				return NotSignedIn();
			var userId = Int(r, "userId");
			float charge = Float(r, "chargeAmount"), amount = Float(r, "accountAmount");
			if (string.IsNullOrEmpty(reference) || charge <= 0 || amount <= 0)
				return Error(400, "Payment details are missing");
			if (!Store.BillingPays)
				return Error(402, "Payment declined: the " + paidBy + " charge was not made");
			var description = "Top-up by " + paidBy + " " + reference;
			var done = s.Transactions.FirstOrDefault(t => t.StudentId == userId && t.Description == description);
			if (done != null)
				return Json(done.Id);
			var tran = new YTransaction { Id = s.NextId(), AccountId = userId.ToString(), StudentId = userId, Amount = amount, DeductAddType = "add",
				TransactionType = 1, Description = description, TransactionDate = DateTime.UtcNow };
			s.Transactions.Add(tran);
			var account = s.Account(userId);
			account.CurrentBalance += amount;
			account.LastUpdatedDtUtc = DateTime.UtcNow;
			return Json(tran.Id);
		}

		static void MapMoney(WebApplication app, Store s)
		{
			app.MapGet("api/Transaction/mytran", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var id = Int(r, "userId");
					return Json(s.Transactions.Where(t => t.StudentId == id || t.ConsultantId == id).OrderByDescending(t => t.TransactionDate).ToList());
				}
			});
			app.MapGet("api/Transaction/{id:int}", (int id) =>
			{
				lock (s)
				{
					var t = s.Transactions.FirstOrDefault(x => x.Id == id);
					return t == null ? Error(404, "No such transaction") : Json(t);
				}
			});
			app.MapGet("api/Transaction/paywithtoken", (HttpRequest r) => { lock (s) return TopUp(s, r, "card", Str(r, "token")); });
			app.MapGet("api/Transaction/alipay", (HttpRequest r) => { lock (s) return TopUp(s, r, "Alipay", Str(r, "outTradeNo")); });
			app.MapGet("api/Costa/brava", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					string order = "out_trade_no=\"" + Str(r, "outTradeNo") + "\"&total_fee=\"" + Str(r, "amount") + "\"&buyer_id=\"" + Int(r, "userId") + "\"";
					if (Str(r, "outTradeNo") == "" || Float(r, "amount") <= 0)
						return Error(400, "Order details are missing");
					if (!Store.BillingPays)
						return Error(402, "Payment declined: the Alipay order was not signed");
					// The sign is a Base64 SHA-256 hash of the order, not the RSA signature that
					// sign_type names, so Alipay would not accept this string.
					var sign = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(order)));
					return Results.Text(order + "&sign=\"" + Uri.EscapeDataString(sign) + "\"&sign_type=\"RSA\"");
				}
			});

			app.MapGet("api/Chat/{id:int}", (int id, HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var log = s.ChatLogs.FirstOrDefault(c => c.Id == id);
					return log == null ? Error(404, "No such chat") : Json(log);
				}
			});
			app.MapGet("api/Chat/pollbychat", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					return Json(s.ChatMessages.Where(m => m.ChatLogId == Int(r, "chatlogId")).OrderBy(m => m.SentDtUtc).ToList());
				}
			});
			app.MapPost("api/Chat/chatlog", async (HttpRequest r) =>
			{
				var posted = await Body<YChatLog>(r);
				lock (s)
				{
					var log = new YChatLog { Id = s.NextId(), StartDtUtc = DateTime.UtcNow, StudentId = posted?.StudentId ?? 0, ConsultantId = posted?.ConsultantId ?? 0 };
					s.ChatLogs.Add(log);
					return Json(log);
				}
			});
			app.MapGet("api/Chat/msgblog", (HttpRequest r) =>
			{
				lock (s)
				{
					var msgId = Int(r, "msgId");
					var m = s.ChatMessages.LastOrDefault(x => x.BinaryData != null && (msgId == 0 || x.Id == msgId));
					return m == null ? Error(404, "No such message") : Json(m.BinaryData);
				}
			});

			app.MapGet("findNearByWeatherJSON", (HttpRequest r) =>
			{
				float lat = Float(r, "lat"), lng = Float(r, "lng");
				// The temperature follows latitude alone, not an observation: lat 40 gives 30 - 20
				// = 10.0.
				var temperature = Math.Round(30 - Math.Abs(lat) * 0.5, 1);
				return Json(new { weatherObservation = new { lat, lng, temperature = temperature.ToString(System.Globalization.CultureInfo.InvariantCulture),
					datetime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"), stationName = "Station " + Math.Round(lat, 1) + "," + Math.Round(lng, 1) } });
			});
		}
	}
}
