/*
 * Validates the registration form in a fixed order: matching passwords, all fields filled, then
 * email format. It alerts and stops at the first failure. A passing form becomes a YUser whose
 * email also serves as the login name and is sent to RegisterUser. On success the page pops back,
 * and on failure the server's logic error is shown.
 */
using fenmeRen.Model;
using fenmeRen.Controller;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace norteRa.MyAccount
{
    public partial class UserRegistrationPage : ContentPage
    {
        UserRegistrationPageMVVM mvvm = new UserRegistrationPageMVVM();
        public UserRegistrationPage()
        {
            InitializeComponent();
            this.BindingContext = mvvm;
        }
		public async void StartRegister(object sender, EventArgs args) 
		{
			// The mismatch check runs first, so two empty passwords pass here and are caught by
			// the emptiness check below.
			if (mvvm.Password != mvvm.Password2)
			{
				await DisplayAlert("错误", "两个密码不匹配", "好");
				return;
			}
			if (string.IsNullOrEmpty(mvvm.Password) ||
			    string.IsNullOrEmpty(mvvm.Email) ||
			    string.IsNullOrEmpty(mvvm.FirstName) ||
			    string.IsNullOrEmpty(mvvm.LastName) ||
			    string.IsNullOrEmpty(mvvm.NickName))
			{
				await DisplayAlert("错误", "请填写所有信息", "好");
				return;
			}
			if (!SolnenexUtil.emailIsValid(mvvm.Email)) 
			{
				await DisplayAlert("错误", "请检查Email格式", "好");
				return;
			}

			// RoleTypeEns must hold at least one entry, since its first element becomes the user
			// type and an empty list would make the index throw.
			var user = new YUser{ 
				LoginName = mvvm.Email, 
				Password = mvvm.Password,
				FirstName = mvvm.FirstName,
				LastName = mvvm.LastName,
				UsertypeStr = mvvm.RoleTypeEns[0],
				Email = mvvm.Email,
				NickName = mvvm.NickName
			};
			
			var result = await new UserController().RegisterUser(user);
			// A non-null TheObject marks success; otherwise OutMessage.LogicError supplies the
			// alert text.
			if (result.TheObject != null) {
				await DisplayAlert("成功", "注册成功，请返回登录", "好");
				await Navigation.PopAsync ();
			} else
				await DisplayAlert("注册失败", result.OutMessage.LogicError, "好");
		}

		public async void GotoLogin (object sender, EventArgs args) 
		{
			await Navigation.PushAsync (new LoginPage ());
		}

		public async void ShowContractPage (object sender, EventArgs args) 
		{
			await Navigation.PushAsync (new SOLNENEXContractPage ());
		}
    }
}
