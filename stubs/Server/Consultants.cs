// Replacement of the app's server: /api/Consultant (lists, favourites, online status, applications).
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
		static IEnumerable<YConsultant> Consultants(Store s)
		{
			return s.Users.OfType<YConsultant>().Where(c => c.UserType == 201);
		}

		static void MapConsultants(WebApplication app, Store s)
		{
			app.MapGet("api/Consultant/hotconsultants", (HttpRequest r) =>
			{
				lock (s)
					return Json(Page(Consultants(s).OrderByDescending(c => c.NumFans), Int(r, "pageIndex"), Int(r, "pageSize")));
			});
			app.MapGet("api/Consultant/Search", (HttpRequest r) =>
			{
				lock (s)
				{
					var key = Str(r, "keyword");
					var found = Consultants(s).Where(c => key == "" || Has(c.Name, key) || Has(c.NickName, key) || Has(c.Title, key) || Has(c.Industry, key)
						|| Has(c.Description, key) || Has(c.CurrentEmployer, key) || Has(c.ServiceArea, key) || Has(c.USUniversity, key) || Has(c.USMajor, key));
					return Json(Page(found, Int(r, "pageIndex"), Int(r, "pageSize")));
				}
			});
			app.MapGet("api/Consultant/available", (HttpRequest r) =>
			{
				lock (s)
					return Json(Page(Consultants(s).Where(c => s.OnlineUserIds.Contains(c.Id)), Int(r, "ifrom"), Int(r, "isize")));
			});
			app.MapGet("api/Consultant/{id:int}", (int id) =>
			{
				lock (s)
				{
					var c = Consultants(s).FirstOrDefault(x => x.Id == id);
					return c == null ? Error(404, "No such consultant") : Json(c);
				}
			});
			app.MapGet("api/Consultant/favorite/{userId:int}", (int userId) =>
			{
				lock (s)
				{
					s.Favorites.TryGetValue(userId, out var ids);
					return Json(Consultants(s).Where(c => ids != null && ids.Contains(c.Id)));
				}
			});
			app.MapGet("api/Consultant/{action:regex(^(Add|Remove)FavoriteConsultant$)}", (string action, HttpRequest r) =>
			{
				lock (s)
				{
					if (Me(s, r) == null)
						return NotSignedIn();
					var c = Consultants(s).FirstOrDefault(x => x.Id == Int(r, "consultantId"));
					if (c == null)
						return Error(404, "No such consultant");
					var userId = Int(r, "userId");
					if (!s.Favorites.TryGetValue(userId, out var ids))
						s.Favorites[userId] = ids = new HashSet<int>();
					bool changed = action.StartsWith("Add") ? ids.Add(c.Id) : ids.Remove(c.Id);
					if (changed)
						c.NumFans += action.StartsWith("Add") ? 1 : -1;
					return Json(changed);
				}
			});
			app.MapGet("api/Consultant/onlinestatus", (HttpRequest r) =>
			{
				lock (s)
				{
					var id = Int(r, "userId");
					return Json(s.BusyUserIds.Contains(id) ? 1 : s.OnlineUserIds.Contains(id) ? 2 : 0);
				}
			});
			app.MapPost("api/Consultant", async (HttpRequest r) =>
			{
				var c = await Body<YConsultant>(r);
				lock (s)
				{
					if (c == null || string.IsNullOrEmpty(c.Email))
						return Error(400, "Email is required");
					s.Applications.Add(c);
					return Json(s.Applications.Count);
				}
			});
		}
	}
}
