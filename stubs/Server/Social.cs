// Replacement of the app's server: /api/Message and /api/friend.
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
	public static partial class ServerHost
	{
		static YMessage MessageOf(Store s, YNote n)
		{
			return new YMessage { Id = n.Id, Category = n.Category, Title = n.Title, Detail = n.Detail, FromUserId = n.FromUserId, ToUserId = n.ToUserId,
				CreateDtUtc = n.CreatedDate ?? DateTime.MinValue, FromUserName = DisplayName(s.User(n.FromUserId)) };
		}

		static IResult Messages(Store s, HttpRequest r, Func<YNote, bool> pick)
		{
			var me = Me(s, r)?.Id ?? 0;
			var list = s.Notes.Where(n => n.ReceiverStatus == 0 && !s.NotesDeleted.Contains((me, n.Id)) && pick(n)).OrderByDescending(n => n.CreatedDate);
			return Json(Page(list, Int(r, "pageIndex"), Int(r, "pageSize")).Select(n => MessageOf(s, n)));
		}

		static YFriend Relation(Store s, int a, int b)
		{
			return s.Friends.FirstOrDefault(f => (f.FromUserId == a && f.ToUserId == b) || (f.FromUserId == b && f.ToUserId == a));
		}

		/// <summary>A user as a friend row: its Id is the user's (to send a request to).</summary>
		static YFriend UserAsFriend(Store s, YUser u, int viewer)
		{
			var f = FriendRow(s, u);
			f.Id = u.Id;
			f.FromUserId = viewer;
			f.ToUserId = u.Id;
			var rel = Relation(s, viewer, u.Id);
			f.Status = rel?.Status;
			f.Added = rel != null && rel.Status != 2;
			return f;
		}

		/// <summary>A friend record as the viewer sees it: its Id is the record's (to accept, reject, delete), the profile is the other side's.</summary>
		static YFriend RecordAsFriend(Store s, YFriend rec, int viewer)
		{
			var f = FriendRow(s, s.User(rec.FromUserId == viewer ? rec.ToUserId : rec.FromUserId));
			f.Id = rec.Id;
			f.FromUserId = rec.FromUserId;
			f.ToUserId = rec.ToUserId;
			f.FromUserName = DisplayName(s.User(rec.FromUserId));
			f.ToUserName = DisplayName(s.User(rec.ToUserId));
			f.CreatedDate = rec.CreatedDate;
			f.Status = rec.Status;
			f.Added = rec.Status == 1;
			return f;
		}

		static YFriend FriendRow(Store s, YUser u)
		{
			s.Avatars.TryGetValue(u.Id, out var a);
			return new YFriend { Email = u.Email, WeChat = u.WeChat, NickName = u.NickName, MobilePhone1 = u.MobilePhone1, LastName = u.LastName,
				FirstName = u.FirstName, Name = u.Name, CurrentSchool = u.USUniversity ?? u.CNUniversity, CurrentMajor = u.USMajor ?? u.CNMajor,
				ThumbnailAvatar = a?.Thumbnail };
		}

		static void MapSocial(WebApplication app, Store s)
		{
			app.MapGet("api/Message/mymessagesbycategory", (HttpRequest r) =>
			{
				lock (s)
					return Messages(s, r, n => n.Category == Str(r, "category") && n.ToUserId == Int(r, "userId"));
			});
			app.MapGet("api/Message/searchmyreceive", (HttpRequest r) =>
			{
				var key = Str(r, "keyword");
				lock (s)
					return Messages(s, r, n => n.ToUserId == Int(r, "userId") && (Has(n.Title, key) || Has(n.Detail, key)));
			});
			app.MapGet("api/Message/receivedfrom", (HttpRequest r) =>
			{
				lock (s)
					return Messages(s, r, n => n.ToUserId == Int(r, "userId") && n.FromUserId == Int(r, "friendId"));
			});
			app.MapGet("api/Message/MyFriend", (HttpRequest r) =>
			{
				lock (s)
				{
					var me = Int(r, "userId");
					return Messages(s, r, n => n.ToUserId == me && Relation(s, me, n.FromUserId)?.Status == 1);
				}
			});
			app.MapGet("api/Message/{action:regex(^delete(received|sent)$)}", (string action, HttpRequest r) =>
			{
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					bool received = action.EndsWith("received", StringComparison.OrdinalIgnoreCase);
					var n = s.Notes.FirstOrDefault(x => x.Id == Int(r, "messageId") && (received ? x.ToUserId : x.FromUserId) is var id && (id == me.Id || received && id == 0));
					if (n == null)
						return Error(404, "No such message");
					if (n.ToUserId == 0)
						s.NotesDeleted.Add((me.Id, n.Id));   // a system or event message leaves this user's lists only
					else if (received)
						n.ReceiverStatus = 1;
					else
						n.SenderStatus = 1;
					return Json(1);
				}
			});
			app.MapPost("api/Message", async (HttpRequest r) =>
			{
				var n = await Body<YNote>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					if (n == null || string.IsNullOrWhiteSpace(n.Detail))
						return Error(400, "The message is empty");
					if (s.User(n.ToUserId) == null)
						return Error(404, "No such receiver");
					n.Id = s.NextId();
					n.FromUserId = me.Id;
					n.CreatedDate = DateTime.UtcNow;
					n.SenderStatus = n.ReceiverStatus = 0;
					s.Notes.Add(n);
					return Json(n.Id);
				}
			});

			app.MapGet("api/friend/MyFriend", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var me = Int(r, "userId");
					return Json(s.Friends.Where(f => f.Status == 1 && (f.FromUserId == me || f.ToUserId == me)).Select(f => RecordAsFriend(s, f, me)).ToList());
				}
			});
			app.MapGet("api/friend/MyPending", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var me = Int(r, "userId");
					return Json(s.Friends.Where(f => f.Status == 0 && f.ToUserId == me).Select(f => RecordAsFriend(s, f, me)).ToList());
				}
			});
			app.MapGet("api/friend/recommend", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var me = Int(r, "userId");
					s.UserTags.TryGetValue(me, out var mine);
					var others = s.Users.Where(u => u.Id != me && Relation(s, me, u.Id) == null)
						.OrderByDescending(u => mine == null || !s.UserTags.TryGetValue(u.Id, out var theirs) ? 0 : theirs.Count(mine.Contains));
					return Json(others.Take(20).Select(u => UserAsFriend(s, u, me)).ToList());
				}
			});
			app.MapPost("api/friend", async (HttpRequest r) =>
			{
				var f = await Body<YFriend>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					if (f == null || f.ToUserId == me.Id || s.User(f.ToUserId) == null)
						return Error(404, "No such user");
					var rel = Relation(s, me.Id, f.ToUserId);
					if (rel != null && rel.Status != 2)
						return Json(rel.Id);
					s.Friends.Remove(rel);
					s.Friends.Add(new YFriend { Id = s.NextId(), FromUserId = me.Id, ToUserId = f.ToUserId, CreatedDate = DateTime.UtcNow, Status = 0 });
					return Json(s.Friends[s.Friends.Count - 1].Id);
				}
			});
			app.MapGet("api/friend/{action:regex(^(Accept|Reject|delete)$)}", (string action, HttpRequest r) =>
			{
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					var id = Int(r, "friendId");
					bool delete = action == "delete";
					var rec = s.Friends.FirstOrDefault(f => f.Id == id && (delete ? f.FromUserId == me.Id || f.ToUserId == me.Id : f.ToUserId == me.Id && f.Status == 0));
					if (rec == null)
						return Error(404, "No such friend request");
					if (delete)
						s.Friends.Remove(rec);
					else
						rec.Status = action == "Accept" ? 1 : 2;
					return Json(1);
				}
			});
			app.MapPost("api/friend/referral", async (HttpRequest r) =>
			{
				var referral = await Body<Referral>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					if (referral == null || string.IsNullOrWhiteSpace(referral.ToFriendEmail))
						return Error(400, "The friend's email is required");
					referral.Id = s.NextId();
					referral.UserId = me.Id;
					referral.Token = Guid.NewGuid().ToString("N");
					referral.CreatedDate = DateTime.UtcNow;
					s.Referrals.Add(referral);
					return Json(referral.Id);
				}
			});
			app.MapGet("api/friend/IsFriend", (HttpRequest r) =>
			{
				lock (s)
					return Json(Relation(s, Int(r, "youId"), Int(r, "meId"))?.Status == 1);
			});
		}
	}
}
