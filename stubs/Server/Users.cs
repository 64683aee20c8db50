// Replacement of the app's server: /api/user, /api/usertag, /api/UserEducation, /api/avatar, /api/FileAsset.
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Server
{
	public static partial class ServerHost
	{
		static void MapUsers(WebApplication app, Store s)
		{
			app.MapPost("api/user/login", async (HttpRequest r) =>
			{
				var login = await Body<YUser>(r);
				lock (s)
				{
					var u = s.Users.FirstOrDefault(x => string.Equals(x.LoginName, login?.LoginName, StringComparison.OrdinalIgnoreCase));
					if (u == null || u.Password != login.Password)
						return Error(401, "Wrong login name or password");
					return Json(u);
				}
			});
			app.MapGet("api/user/Search", (HttpRequest r) =>
			{
				lock (s)
				{
					var u = s.Users.FirstOrDefault(x => string.Equals(x.LoginName, Str(r, "loginName"), StringComparison.OrdinalIgnoreCase));
					return u == null ? Error(404, "No such user") : Json(u);
				}
			});
			app.MapGet("api/user/{id:int}", (int id) =>
			{
				lock (s)
				{
					var u = s.User(id);
					return u == null ? Error(404, "No such user") : Json(u);
				}
			});
			app.MapPost("api/user", async (HttpRequest r) =>
			{
				var user = await Body<YUser>(r);
				lock (s)
				{
					if (user == null || string.IsNullOrEmpty(user.LoginName) || string.IsNullOrEmpty(user.Password))
						return Error(400, "Login name and password are required");
					string taken = null;
					if (!string.IsNullOrEmpty(user.Email) && s.Users.Any(u => string.Equals(u.Email, user.Email, StringComparison.OrdinalIgnoreCase)))
						taken = "Email already registered";
					else if (!string.IsNullOrEmpty(user.NickName) && s.Users.Any(u => u.NickName == user.NickName))
						taken = "NickName already used";
					else if (s.Users.Any(u => string.Equals(u.LoginName, user.LoginName, StringComparison.OrdinalIgnoreCase)))
						taken = "LoginName already registered";
					if (taken != null)
					{
						r.HttpContext.Response.Headers["error"] = taken;
						return Json(-1);
					}
					user.Id = s.NextId();
					user.CreateTime = DateTime.UtcNow;
					s.Users.Add(user);
					s.Account(user.Id);
					return Json(user.Id);
				}
			});
			app.MapGet("api/user/solnenexAccount", (HttpRequest r) =>
			{
				lock (s)
					return Me(s, r) == null ? NotSignedIn() : Json(s.Account(Int(r, "userId")));
			});
			app.MapGet("api/user/RequestPasswordReset", (HttpRequest r) =>
			{
				lock (s)
				{
					var name = Str(r, "loginName");
					return Json(s.Users.Any(u => string.Equals(u.LoginName, name, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(u.Email, name, StringComparison.OrdinalIgnoreCase)) ? 1 : -1);
				}
			});
			app.MapPut("api/user", async (HttpRequest r) =>
			{
				var json = await new System.IO.StreamReader(r.Body).ReadToEndAsync();
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					int id = me.Id, type = me.UserType;
					string login = me.LoginName, password = me.Password;
					JsonConvert.PopulateObject(json, me);
					me.Id = id;
					me.UserType = type;
					me.LoginName = login;
					me.Password = password;
					return Json(id);
				}
			});
			app.MapGet("api/user/SearchKey", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					int me = Int(r, "userId"), type = Int(r, "userType");
					var key = Str(r, "keyword");
					var found = s.Users.Where(u => u.Id != me && (type == 0 || u.UserType == type)
						&& (key == "" || Has(u.LoginName, key) || Has(u.Email, key) || Has(u.NickName, key) || Has(u.Name, key)));
					return Json(Page(found, Int(r, "pageIndex"), Int(r, "pageSize")).Select(u => UserAsFriend(s, u, me)));
				}
			});

			app.MapGet("api/usertag/GetTags", (HttpRequest r) =>
			{
				lock (s)
				{
					s.UserTags.TryGetValue(Int(r, "userId"), out var ids);
					return Json(s.Tags.Where(t => ids != null && ids.Contains(t.Id)));
				}
			});
			app.MapPost("api/usertag/AddTags", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var userId = Int(r, "userId");
					if (!s.UserTags.TryGetValue(userId, out var ids))
						s.UserTags[userId] = ids = new HashSet<int>();
					foreach (var t in r.Query["tagIds"])
						if (int.TryParse(t, out var tagId) && s.Tags.Any(x => x.Id == tagId))
							ids.Add(tagId);
					return Json(ids.Count);
				}
			});
			app.MapDelete("api/usertag/RemoveTags", (HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					if (s.UserTags.TryGetValue(Int(r, "userId"), out var ids))
						foreach (var t in r.Query["tagIds"])
							if (int.TryParse(t, out var tagId))
								ids.Remove(tagId);
					return Json(ids == null ? 0 : ids.Count);
				}
			});
			app.MapGet("api/UserTag/category", () => { lock (s) return Json(s.TagCategories); });
			app.MapGet("api/UserTag", () => { lock (s) return Json(s.Tags); });

			app.MapMethods("api/UserEducation", new[] { "POST", "PUT" }, async (HttpRequest r) =>
			{
				var edu = await Body<YUserEducation>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					if (edu == null || string.IsNullOrEmpty(edu.SchoolName))
						return Error(400, "School name is required");
					if (edu.UserId == 0)
						edu.UserId = me.Id;
					if (edu.Id == 0)
						edu.Id = s.NextId();
					else if (s.Educations.RemoveAll(e => e.Id == edu.Id) == 0)
						return Error(404, "No such education record");
					s.Educations.Add(edu);
					return Json(edu.Id);
				}
			});
			app.MapGet("api/UserEducation/Search", (HttpRequest r) =>
			{
				lock (s)
					return Json(s.Educations.Where(e => e.UserId == Int(r, "userId")).ToList());
			});

			app.MapGet("api/avatar/{size}", (string size, HttpRequest r) =>
			{
				lock (s)
				{
					if (!s.Avatars.TryGetValue(Int(r, "userId"), out var a))
						return Error(404, "No avatar");
					bool original = string.Equals(size, "original", StringComparison.OrdinalIgnoreCase);
					return Json(new Avatar { UserID = a.UserID, Thumbnail = a.Thumbnail, Original = original ? a.Original : null });
				}
			});
			app.MapPost("api/avatar", async (HttpRequest r) =>
			{
				var a = await Body<Avatar>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					if (a == null || (a.Original == null && a.Thumbnail == null))
						return Error(400, "No image");
					a.UserID = me.Id;
					a.Original = a.Original ?? a.Thumbnail;
					a.Thumbnail = a.Thumbnail ?? a.Original;
					s.Avatars[me.Id] = a;
					if (me is YConsultant c)
						c.ThumbnailAvatar = a.Thumbnail;
					return Json(1);
				}
			});

			app.MapPost("api/FileAsset", async (HttpRequest r) =>
			{
				var fa = await Body<YFileAsset>(r);
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					if (fa == null || fa.BinaryData == null || fa.BinaryData.Length == 0)
						return Error(400, "Empty file");
					fa.Id = s.NextId();
					s.FileAssets.Add(fa);
					return Json(fa.Id);
				}
			});
			app.MapGet("api/FileAsset/{id:int}", (int id, HttpRequest r) =>
			{
				lock (s)
				{
					var fa = s.FileAssets.FirstOrDefault(f => f.Id == id);
					return fa == null ? Error(404, "No such file") : Json(fa);
				}
			});
			app.MapGet("api/FileAsset/Search", (HttpRequest r) =>
			{
				lock (s)
					return Json(s.FileAssets.Where(f => f.OwnerType == Str(r, "ownerType") && f.OwnerId == Int(r, "ownerId")).ToList());
			});
		}
	}
}
