// Replacement of the app's server: the in-memory data every endpoint (REST and the chat hub) reads and writes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using fenmeRen.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
	/// <summary>
	/// One instance per started server; take lock (store) around every read or write of its collections.
	/// </summary>
	public class Store
	{
		/// <summary>Billing stand-in: charges are refused (unpaid) unless a test's own call sets this.</summary>
		public static bool BillingPays { get; set; }

		public readonly List<YUser> Users = new List<YUser>();          // consultants are YConsultant (UserType 201)
		public readonly List<YConsultant> Applications = new List<YConsultant>();
		public readonly Dictionary<int, YAccount> Accounts = new Dictionary<int, YAccount>();   // by user id
		public readonly List<YTransaction> Transactions = new List<YTransaction>();
		public readonly List<YChatLog> ChatLogs = new List<YChatLog>();
		public readonly List<YChatLogMessage> ChatMessages = new List<YChatLogMessage>();
		/// <summary>User ids signed in to the chat hub as available (onlinestatus 2) or busy in a call (1).</summary>
		public readonly HashSet<int> OnlineUserIds = new HashSet<int>();
		public readonly HashSet<int> BusyUserIds = new HashSet<int>();
		public readonly List<YTag> TagCategories = new List<YTag>();
		public readonly List<YTag> Tags = new List<YTag>();
		public readonly Dictionary<int, HashSet<int>> UserTags = new Dictionary<int, HashSet<int>>();
		public readonly List<YUserEducation> Educations = new List<YUserEducation>();
		public readonly Dictionary<int, HashSet<int>> Favorites = new Dictionary<int, HashSet<int>>();  // user id -> consultant ids
		public readonly List<YQuestion> Questions = new List<YQuestion>();
		public readonly List<YAnswer> Answers = new List<YAnswer>();
		public readonly HashSet<(int UserId, int QuestionId)> QuestionLikes = new HashSet<(int, int)>();
		public readonly HashSet<(int UserId, int AnswerId)> AnswerLikes = new HashSet<(int, int)>();
		public readonly List<YNote> Notes = new List<YNote>();           // messages; system/event ones have ToUserId 0
		public readonly HashSet<(int UserId, int NoteId)> NotesDeleted = new HashSet<(int, int)>();   // system/event messages a user deleted
		public readonly List<YFriend> Friends = new List<YFriend>();     // Status 0 pending, 1 accepted, 2 rejected
		public readonly List<Referral> Referrals = new List<Referral>();
		public readonly Dictionary<int, Avatar> Avatars = new Dictionary<int, Avatar>();
		public readonly List<YFileAsset> FileAssets = new List<YFileAsset>();
		int lastId = 1000;

		/// <summary>A new id for any record; call inside lock (store).</summary>
		public int NextId()
		{
			return ++lastId;
		}

		public YUser User(int id)
		{
			return Users.FirstOrDefault(u => u.Id == id);
		}

		public YAccount Account(int userId)
		{
			if (!Accounts.TryGetValue(userId, out var a))
				Accounts[userId] = a = new YAccount { LastUpdatedDtUtc = System.DateTime.UtcNow };
			return a;
		}

		/// <summary>Fills the lists that only the operators fill (consultants, tags, system and event messages) from seed.json.</summary>
		public static Store Seeded()
		{
			var s = new Store();
			using (var r = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("seed.json")))
			{
				var seed = JObject.Parse(r.ReadToEnd());
				foreach (var c in seed["consultants"].ToObject<List<YConsultant>>())
				{
					c.Id = c.UserId = s.NextId();
					c.UserType = 201;
					c.UsertypeStr = "consultant";
					s.Users.Add(c);
				}
				foreach (var cat in (JArray)seed["tagCategories"])
				{
					var category = new YTag { Id = s.NextId(), Name = (string)cat["Name"] };
					s.TagCategories.Add(category);
					foreach (var t in cat["Tags"])
						s.Tags.Add(new YTag { Id = s.NextId(), Name = (string)t, TagCategoryId = category.Id });
				}
				foreach (var m in seed["messages"].ToObject<List<YNote>>())
				{
					m.Id = s.NextId();
					m.CreatedDate = System.DateTime.UtcNow;
					s.Notes.Add(m);
				}
			}
			return s;
		}
	}
}
