using System;
using System.Linq;
using System.Threading.Tasks;
using fenmeRen.Controller;
using fenmeRen.Model;
using fenmeRen.Utils;
using Server;
using Xunit;

namespace valraRex.Tests
{
	/// <summary>003's server-backed jobs through its controllers, against the in-process stubs/Server (TestServer).</summary>
	[Collection("App")]
	public class ServerTests
	{
		/// <summary>Registers a new student and signs in as the login page does.</summary>
		internal static async Task<YUser> SignIn()
		{
			var name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
			await new UserController().RegisterUser(new YUser { LoginName = name, Password = "pw", Email = name + "@students.example", NickName = name, UsertypeStr = "student" });
			var user = (await UserController.GetInstance().ValidateUserLogin(name, "pw")).TheObject;
			SessionController.GetInstance().OnUserLogin(user, "pw");
			return user;
		}

		[Fact]
		public async Task RegisterLogInAndChangeProfile()
		{
			var me = await SignIn();
			Assert.Equal(101, me.UserType);
			Assert.Null((await UserController.GetInstance().ValidateUserLogin(me.LoginName, "nope")).TheObject);
			Assert.Equal("Username and password cannot be empty", (await UserController.GetInstance().ValidateUserLogin(me.LoginName, "")).OutMessage.ValidationError);
			var again = await new UserController().RegisterUser(new YUser { LoginName = "other" + me.LoginName, Password = "pw", Email = me.Email });
			Assert.Equal("您输入的邮箱已注册: " + me.Email, again.OutMessage.LogicError);
			Assert.Equal("Required fields cannot be blank", (await new UserController().RegisterUser(new YUser { LoginName = "x" })).OutMessage.LogicError);

			me.FirstName = "Ann";
			await UserController.GetInstance().UpdateUserProfile(me);
			Assert.Equal("Ann", (await UserController.GetInstance().QueryUserByLogin(me.LoginName)).TheObject.FirstName);
		}

		[Fact]
		public async Task EducationReadsBackIntoUsAndCnFields()
		{
			var me = await SignIn();
			me.USUniversity = "Columbia University";
			me.USStudyEnd = new DateTime(2020, 6, 1);
			me.CNUniversity = "Peking University";
			me.CNStudyEnd = new DateTime(2015, 6, 1);
			await UserController.GetInstance().UpdateUser(me);
			var read = new YUser { Id = me.Id };
			await UserController.GetInstance().PopulateEducation(read);
			Assert.Equal("Columbia University", read.USUniversity);
			Assert.Equal("Peking University", read.CNUniversity);
		}

		[Fact]
		public async Task ConsultantsFavouritesAndOnlineStatus()
		{
			await SignIn();
			var consultants = ConsultantController.GetInstance();
			var c = (await consultants.GetRecommendedConsultants(0, 5)).First();
			Assert.Equal(c.Name, (await consultants.GetConsultantById(c.Id)).Name);
			Assert.Contains(await consultants.SearchConsultants("Finance", 0, 5), x => x.Industry == "Finance");

			await consultants.Add2MyConsultant(c);
			Assert.Equal(c.Id, (await consultants.GetMyFavoriteConsultant()).Single().Id);
			Assert.True(await consultants.RemoveMyConsultant(c));
			Assert.Empty(await consultants.GetMyFavoriteConsultant());

			Assert.Equal(0, await consultants.GetOnlineStatus(c.Id));
			var store = TestServer.Store;
			lock (store) store.OnlineUserIds.Add(c.Id);
			try
			{
				Assert.Equal(2, await consultants.GetOnlineStatus(c.Id));
				Assert.Contains(await consultants.GetAvailableConsultants(0, 5), x => x.Id == c.Id);
			}
			finally { lock (store) store.OnlineUserIds.Remove(c.Id); }
		}

		[Fact]
		public async Task AskFindAnswerAndLikeAQuestion()
		{
			await SignIn();
			var qa = QuestionController.GetInstance();
			var q = await qa.CreateQuestion(new YQuestion { Title = "How early to apply?", Content = "For a master's" });
			Assert.Contains(await qa.GetLatestQuestions(0, 5), x => x.Id == q.Id);
			var a = await qa.CreateAnswer(new YAnswer { QuestionId = q.Id, Content = "A year ahead" });
			await qa.ILikeQuestion(q.Id);
			await qa.ILikeAnswer(a.Id);
			var read = await qa.GetQuestion(q.Id);
			Assert.Equal((1, 1), (read.NumLikes, read.ReplyNum));
			var answer = (await qa.GetAnswers4Question(q.Id)).Single();
			Assert.True(answer.AnswerLikeFlag);
			Assert.Equal("A year ahead", (await qa.GetMyAnswers(0, 5)).Single().Content);

			Assert.Equal(400, (await Assert.ThrowsAsync<SolnenexRestException>(() => qa.CreateQuestion(new YQuestion { Title = " " }))).Code);
			SessionController.GetInstance().Password = "wrong";
			Assert.Equal(401, (await Assert.ThrowsAsync<SolnenexRestException>(() => qa.ILikeQuestion(q.Id))).Code);
		}

		[Fact]
		public async Task FriendRequestAcceptedThenMessagesRead()
		{
			var b = await SignIn();
			var a = await SignIn();
			var friends = FriendController.GetInstance();
			await friends.SendFriendRequest(new YFriend { FromUserId = a.Id, ToUserId = b.Id, Status = 1 });
			await MessageController.GetInstance().SendMessage(new YNote { FromUserId = a.Id, ToUserId = b.Id, Category = "friend", Title = "Hi", Detail = "Coffee?" });

			SessionController.GetInstance().OnUserLogin(b, "pw");
			var request = (await friends.GetMyFriendRequestsByUserId(b.Id)).Single();
			Assert.Equal(a.Id, request.FromUserId);
			Assert.Equal(1, await friends.AcceptFrienRequest(request));
			Assert.Equal(a.NickName, (await friends.GetFriendsByUserId(b.Id)).Single().NickName);
			Assert.True(await friends.IsFriend(a.Id, b.Id));

			var messages = MessageController.GetInstance();
			var m = (await messages.GetMyReceivedMessageFromFriend(b.Id, a.Id, 0, 20)).Single();
			Assert.Equal(("Coffee?", a.NickName), (m.Detail, m.FromUserName));
			Assert.Equal(1, await messages.DeleteMyReceivedMessage(m.Id));
			Assert.Empty(await messages.GetMyReceivedMessageFromFriend(b.Id, a.Id, 0, 20));
			Assert.NotEmpty(await messages.GetMyMessagesByCategory("system", 0, 5));
			await Assert.ThrowsAsync<SolnenexRestException>(() => messages.SendMessage(new YNote { ToUserId = a.Id, Detail = "" }));
		}

		[Fact]
		public async Task TopUpIsRefusedUnpaidAndRecordedWhenPaid()
		{
			await SignIn();
			var trans = TransactionController.GetInstance();
			Assert.Equal(402, (await Assert.ThrowsAsync<SolnenexRestException>(() => trans.CreatePurchaseTransactionWithToken("tok_visa", 10, 10))).Code);
			await Assert.ThrowsAsync<SolnenexRestException>(() => SignController.GetInstance().GetSign("T1", "5"));
			Assert.Equal(0, (await SessionController.GetInstance().GetAccount()).Balance);

			Store.BillingPays = true;
			try
			{
				var id = await trans.CreatePurchaseTransactionWithToken("tok_visa", 10, 10);
				Assert.Contains("out_trade_no=\"T1\"", await SignController.GetInstance().GetSign("T1", "5"));
				await trans.CreateAlipayTransaction("T1", 5, 5);
				Assert.Equal(10, (await trans.GetTransactionById(id)).Amount);
			}
			finally { Store.BillingPays = false; }
			var account = await SessionController.GetInstance().GetAccount();
			Assert.Equal(15, account.Balance);
			Assert.Equal(2, (await trans.QueryMyTransactionsWithPaging(0, 10)).Count);
			trans.ApplyTransactionToMyAccount(new YTransaction { Amount = 5, DeductAddType = "deduct" });
			Assert.Equal(10, account.Balance);
		}

		[Fact]
		public async Task TagsAvatarFilesAndArticles()
		{
			var me = await SignIn();
			var roots = await TagController.GetInstance().GetRootTags();
			Assert.Contains(roots.Single(t => t.Name == "University").Leaftags, t => t.Name == "Stanford University");
			var tag = (await TagController.GetInstance().GetTagsStartswithName("Stan")).Single();
			await UserController.GetInstance().AddMyTags(new() { tag.Id });
			Assert.Equal(tag.Id, (await SessionController.GetInstance().GetMyTags()).Single().Id);
			await UserController.GetInstance().RemoveMyTags(new() { tag.Id });
			Assert.Empty(await UserController.GetInstance().GetMyTags());

			Assert.Null(await AvatarController.GetInstance().GetAvatar(me.Id));
			Assert.Equal(1, await AvatarController.GetInstance().ChangeAvatar(new Avatar { UserID = me.Id, Original = new byte[] { 1, 2, 3 } }));
			Assert.Equal(new byte[] { 1, 2, 3 }, (await AvatarController.GetInstance().GetThumbnailAvatar(me.Id)).Thumbnail);

			var files = FileAssetController.GetInstance();
			var id = await files.SaveFileAsset(new YFileAsset { OwnerType = "user", OwnerId = me.Id, BinaryData = new byte[] { 9 }, Metadata = "id.jpg" });
			Assert.Equal("id.jpg", (await files.GetFileAsset(id)).Metadata);
			Assert.Equal(id, (await files.GetFilesByOwner("user", me.Id)).Single().Id);

			Assert.Equal(3, (await ArticleController.GetInstance().GetArticles(0, 3)).Count);
		}
	}
}
