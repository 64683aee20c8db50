/*
 * These tests run against the in-process test server and exercise user and question controller
 * calls that no page test reaches. SignIn registers a fresh student, validates the login and hands
 * the user to SessionController, which mirrors what the login page does; the other test classes
 * reuse it. The tests check the empty-password validation message, that a wrong session password
 * makes a question call fail with code 401, and that saved US and CN education fields read back.
 */
using System;
using System.Threading.Tasks;
using fenmeRen.Controller;
using fenmeRen.Model;
using fenmeRen.Utils;
using Xunit;

namespace valraRex.Tests
{
	/// <summary>The sign-in the tests share, and what of 003's server-backed controllers no page test reaches, against the in-process stubs/Server (TestServer).</summary>
	[Collection("App")]
	public class ServerTests
	{
		/// <summary>Registers a new student and signs in as the login page does.</summary>
		internal static async Task<YUser> SignIn()
		{
			// The name is unique on every call, e.g. "u3f9a1c0b" ("u" plus 8 hex digits), so
			// registration never collides with users that earlier tests left in the shared server
			// store.
			var name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
			await new UserController().RegisterUser(new YUser { LoginName = name, Password = "pw", Email = name + "@students.example", NickName = name, UsertypeStr = "student" });
			var user = (await UserController.GetInstance().ValidateUserLogin(name, "pw")).TheObject;
			SessionController.GetInstance().OnUserLogin(user, "pw");
			return user;
		}

		[Fact]
		public async Task ABlankLoginAndAWrongTokenAreRefused()
		{
			var me = await SignIn();
			Assert.Equal("Username and password cannot be empty", (await UserController.GetInstance().ValidateUserLogin(me.LoginName, "")).OutMessage.ValidationError);
			// Overwriting the session password after sign-in makes the next server-backed call
			// authenticate wrongly.
			SessionController.GetInstance().Password = "wrong";
			Assert.Equal(401, (await Assert.ThrowsAsync<SolnenexRestException>(() => QuestionController.GetInstance().CreateQuestion(new YQuestion { Title = "t" }))).Code);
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
			// A fresh object carrying only the Id ensures the asserted universities can only have
			// come from PopulateEducation, not from the object just updated.
			var read = new YUser { Id = me.Id };
			await UserController.GetInstance().PopulateEducation(read);
			Assert.Equal("Columbia University", read.USUniversity);
			Assert.Equal("Peking University", read.CNUniversity);
		}
	}
}
