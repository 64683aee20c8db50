using System.Threading.Tasks;
using fenmeRen.Controller;
using fenmeRen.Model;
using Xunit;

namespace valraRex.Tests
{
	[Collection("App")]
	public class ServerTests
	{
		[Fact]
		public async Task RegisterThenLogIn()
		{
			var user = new YUser { LoginName = "reg1", Password = "pw1", Email = "reg1@students.example", UsertypeStr = "student" };
			var registered = await new UserController().RegisterUser(user);
			Assert.True(registered.TheObject.Id > 0);
			var login = await UserController.GetInstance().ValidateUserLogin("reg1", "pw1");
			Assert.Equal(registered.TheObject.Id, login.TheObject.Id);
			var wrong = await UserController.GetInstance().ValidateUserLogin("reg1", "nope");
			Assert.Null(wrong.TheObject);
			Assert.Equal("Wrong login name or password", wrong.OutMessage.LogicError);
		}
	}
}
