/*
 * Page that asks the server to send a password-reset email for the entered login name. A view
 * model exposing IsBusy and Errors with change notification becomes the binding context once
 * InitializeComponent has built the controls.
 */
using System;

using Xamarin.Forms;
using XLabs.Data;
using XLabs.Forms.Controls;
using norteRa.Friends;

namespace norteRa.MyAccount
{
    public class ResetPasswordViewMode : ObservableObject
    {
        bool _isBusy;

        public ResetPasswordViewMode()
        {

        }

        public bool IsBusy { get { return _isBusy; } set { _isBusy = value; NotifyPropertyChanged (() => IsBusy); } }

        /// <summary>
        /// Assigning this lower-case property directly skips the notification that Errors raises.
        /// </summary>
        public string errors {
            get;
            set;
        }

        public string Errors
        { 
            get { return errors; } 
            set { errors =  value; NotifyPropertyChanged (() => Errors); } 
        }
    }

	public partial class ResetPasswordPage : ContentPage
	{
		public ResetPasswordViewMode mvvm
        {
			get;
			set;
		}

		public ResetPasswordPage ()
		{
			mvvm = new ResetPasswordViewMode ();

			InitializeComponent ();

			BindingContext = mvvm;
		}

        public async void ResetPassword(object sender, EventArgs e)
        {
            //do reset password

            mvvm.IsBusy = true;
            // A null entry becomes an empty string and surrounding spaces are trimmed; only -1
            // counts as failure.
            int success = await fenmeRen.Controller.UserController.GetInstance ().ResetPassword ( (LoginName.Text ?? string.Empty).Trim ());
			mvvm.IsBusy = false;
            if (success != -1)
            {
                await DisplayAlert ("成功", "请稍后查看邮箱， 按指示重置密码", "OK");
				// Only on success does the page close; on failure it stays so the user can retry.
				await Navigation.PopAsync ();

            } else
            {
                await DisplayAlert ("失败", "查无此邮箱号码", "OK");
            }

        }

		public async void Cancel(object sender, EventArgs e)
		{

			await Navigation.PopAsync ();
		}

	}
}
