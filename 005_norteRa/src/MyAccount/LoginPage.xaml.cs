/*
 * Handles login: StartLogin validates the credentials through UserController and makes sure the
 * user's avatar is cached locally. It then records the session, notifies LoginSucceeded
 * subscribers and the global login listeners, and pops to the root. Two more handlers open the
 * registration and password-reset pages.
 */
using fenmeRen.Controller;
using fenmeRen.Event;
using fenmeRen.Model;
using norteRa.SqliteDb;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace norteRa.MyAccount
{
    public partial class LoginPage : ContentPage
    {
		LoginPageMVVM mvvm = new LoginPageMVVM ();
        public LoginPage()
        {
            InitializeComponent();
			this.BindingContext = mvvm;
        }
		public event EventHandler LoginSucceeded;

		public async void StartLogin(object sender, EventArgs args) 
		{
			// IsBusy is cleared as soon as validation returns, before the result is checked.
			mvvm.IsBusy = true;
			var result = await UserController.GetInstance().ValidateUserLogin(mvvm.LoginName, mvvm.Password);
			mvvm.IsBusy = false;
			// A null TheObject is treated as a failed login.
			if(result.TheObject == null)
			{
				await DisplayAlert("错误", "登录失败", "OK");
			}
			else 
			{
				var user = result.TheObject;
				var avatar = await SqliteDbManager.Instance.GetUserAvatar(user.Id);

				// On a cache miss the avatar is fetched and saved for later pages; on a hit its
				// thumbnail is copied onto the user before the session starts.
				if(avatar == null)
				{
					var av = await AvatarController.GetInstance().GetAvatar(user.Id);
					if(av != null)
					{
						await SqliteDbManager.Instance.SaveUserAvatar(new 
							SqliteDb.UserAvatar {
							UserId = av.UserID,
							ThumbnailBytes = av.Thumbnail,
							OriginalBytes = av.Original
						});
					}
				}
				else
				{
					user.Avatardata = avatar.ThumbnailBytes;
				}

				SessionController.GetInstance().OnUserLogin(user, mvvm.Password);
				if (LoginSucceeded != null) 
				{
					this.LoginSucceeded (this, EventArgs.Empty);
				}
				// Listeners such as AboutMeHomePage.Logedin react here, after the session already
				// holds the user.
				EventManagerController.Instance.LoginEventManager.NotifyLoginEventListeners(new LoginEvent ());
				// The guard skips PopToRootAsync when the page has no navigation stack to pop.
				if (Navigation.NavigationStack.Count == 0)
					return;
				await Navigation.PopToRootAsync();
			}
		}
			
		public void GotoRegister (object sender, EventArgs args) 
		{
			Navigation.PushAsync (new UserRegistrationPage ());
		}

		public void ResetPassword(object sender, EventArgs args)
		{
			Navigation.PushAsync (new ResetPasswordPage());
		}

    }
}
