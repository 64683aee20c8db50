// Replacement of the app's server: /api/QA (questions, answers, likes).
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
	public static partial class ServerHost
	{
		/// <summary>Questions as the viewer sees them (QuestionLikeFlag); call inside lock (store).</summary>
		static IResult Questions(Store s, HttpRequest r, Func<IEnumerable<YQuestion>, IEnumerable<YQuestion>> pick)
		{
			var userId = Int(r, "userId");
			return Json(Page(pick(s.Questions), Int(r, "ifrom"), Int(r, "isize")).Select(q => Seen(s, q, userId)));
		}

		/// <summary>A copy of the question with this user's QuestionLikeFlag; the stored one is left as it is.</summary>
		static JObject Seen(Store s, YQuestion q, int userId)
		{
			var o = JObject.FromObject(q, JsonSerializer.Create(settings));
			o["QuestionLikeFlag"] = s.QuestionLikes.Contains((userId, q.Id));
			return o;
		}

		static void MapQuestions(WebApplication app, Store s)
		{
			app.MapGet("api/QA/hot", (HttpRequest r) => { lock (s) return Questions(s, r, qs => qs.OrderByDescending(q => q.NumLikes + q.ReplyNum).ThenByDescending(q => q.CreatedDtUtc)); });
			app.MapGet("api/QA/recommended", (HttpRequest r) => { lock (s) return Questions(s, r, qs => qs.OrderByDescending(q => q.IsEditorRecommended).ThenByDescending(q => q.NumLikes)); });
			app.MapGet("api/QA/latest", (HttpRequest r) => { lock (s) return Questions(s, r, qs => qs.OrderByDescending(q => q.CreatedDtUtc)); });
			app.MapGet("api/QA/myquestion", (HttpRequest r) => { lock (s) return Questions(s, r, qs => qs.Where(q => q.CreatedById == Int(r, "userId")).OrderByDescending(q => q.CreatedDtUtc)); });
			app.MapGet("api/QA/reward", (HttpRequest r) => { lock (s) return Questions(s, r, qs => qs.Where(q => q.Rewards > 0).OrderByDescending(q => q.Rewards)); });
			app.MapGet("api/QA/Search", (HttpRequest r) =>
			{
				var key = Str(r, "keyword");
				lock (s)
					return Questions(s, r, qs => qs.Where(q => Has(q.Title, key) || Has(q.Content, key)
						|| (q.QuestionTags != null && q.QuestionTags.Any(t => Has(t.Name, key)))).OrderByDescending(q => q.CreatedDtUtc));
			});
			app.MapPost("api/QA", async (HttpRequest r) =>
			{
				var q = await Body<YQuestion>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					if (q == null || (string.IsNullOrWhiteSpace(q.Title) && string.IsNullOrWhiteSpace(q.Content)))
						return Error(400, "The question is empty");
					q.Id = s.NextId();
					q.CreatedById = me.Id;
					q.UserName = q.AnonymousType == 1 ? "用户" + me.Id : DisplayName(me);   // the name CreateQuestionPage gives an anonymous asker
					q.CreatedDtUtc = DateTime.UtcNow;
					q.NumLikes = q.ReplyNum = 0;
					s.Questions.Add(q);
					return Json(q.Id);
				}
			});
			app.MapPost("api/QA/answer", async (HttpRequest r) =>
			{
				var a = await Body<YAnswer>(r);
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					var q = s.Questions.FirstOrDefault(x => a != null && x.Id == a.QuestionId);
					if (q == null)
						return Error(404, "No such question");
					if (string.IsNullOrWhiteSpace(a.Content))
						return Error(400, "The answer is empty");
					a.Id = s.NextId();
					a.CreatedById = me.Id;
					a.UserName = DisplayName(me);
					a.QuestionTitle = q.Title;
					a.CreatedDtUtc = DateTime.UtcNow;
					a.NumLikes = 0;
					s.Answers.Add(a);
					q.ReplyNum++;
					return Json(a.Id);
				}
			});
			app.MapGet("api/QA/getmyanswers", (HttpRequest r) =>
			{
				lock (s)
					return Json(Page(s.Answers.Where(a => a.CreatedById == Int(r, "userId")).OrderByDescending(a => a.CreatedDtUtc), Int(r, "pageIndex"), Int(r, "pageSize")));
			});
			app.MapGet("api/QA/{id:int}", (int id, HttpRequest r) =>
			{
				lock (s)
				{
					var q = s.Questions.FirstOrDefault(x => x.Id == id);
					return q == null ? Error(404, "No such question") : Json(Seen(s, q, Me(s, r)?.Id ?? 0));
				}
			});
			app.MapGet("api/QA/getanswers", (HttpRequest r) =>
			{
				lock (s)
				{
					var userId = Int(r, "userId");
					var list = s.Answers.Where(a => a.QuestionId == Int(r, "questionId")).OrderBy(a => a.CreatedDtUtc).ToList();
					foreach (var a in list)
						a.AnswerLikeFlag = s.AnswerLikes.Contains((userId, a.Id));
					return Json(list);
				}
			});
			app.MapGet("api/QA/{action:regex(^(unlike|like)(question|answer)$)}", (string action, HttpRequest r) =>
			{
				lock (s)
				{
					var me = Me(s, r);
					if (me == null)
						return NotSignedIn();
					bool like = !action.StartsWith("un", StringComparison.OrdinalIgnoreCase);
					if (action.EndsWith("question", StringComparison.OrdinalIgnoreCase))
					{
						var q = s.Questions.FirstOrDefault(x => x.Id == Int(r, "questionId"));
						if (q == null)
							return Error(404, "No such question");
						if (like ? s.QuestionLikes.Add((me.Id, q.Id)) : s.QuestionLikes.Remove((me.Id, q.Id)))
							q.NumLikes += like ? 1 : -1;
						return Json(q.NumLikes);
					}
					var a = s.Answers.FirstOrDefault(x => x.Id == Int(r, "answerId"));
					if (a == null)
						return Error(404, "No such answer");
					if (like ? s.AnswerLikes.Add((me.Id, a.Id)) : s.AnswerLikes.Remove((me.Id, a.Id)))
						a.NumLikes += like ? 1 : -1;
					return Json(a.NumLikes);
				}
			});
		}
	}
}
