/*
 * Shows the account balance from the session in the bound view model, refreshing it on
 * construction and on each OnAppearing. The payment handlers push a Stripe or Alipay page with the
 * typed amount, and SetAvailable signs in to the chat hub and installs a consulting listener.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DLToolkit.PageFactory;

using fenmeRen.Chat;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.Chatroom;
using norteRa.Payment;

namespace norteRa.MyAccount
{
	public partial class MyAccountPage : ContentPage
	{
		MyAccountPageMVVM mvvm = new MyAccountPageMVVM();

		public MyAccountPage()
		{
			// This runs before InitializeComponent, and as async void it returns at its first
			// await, so the balance reaches mvvm later.
			pullAccount();

			InitializeComponent();
			BindingContext = mvvm;

			if(SignalrChatController.GetInstance().IsConnected){
				mvvm.IsAvailable = true;
				mvvm.StatusLabel = "已设置空闲";
			}
		}

		private async Task<YUser> GetUserById(int id)
		{
			ResponseObject<YUser> repoUser = await UserController.GetInstance().QueryUserById(id);
			return repoUser.TheObject;
		}

		private async void pullAccount()
		{
			YAccount account = await SessionController.GetInstance().GetAccount();
			mvvm.CurrentBalance = GetAccountBalance(account.CurrentBalance);
			YUser user = SessionController.GetInstance().CurrentUser;

			mvvm.IsConsultant = user.UsertypeStr == "consultant" ? true : false;
		}

		private String GetAccountBalance(float balancePoint)
		{
			// The balance is held in cents, so 12345 becomes "$123.45".
			double dollar = balancePoint / 100d;
			return "$" + dollar.ToString("0.00");
		}

		public async void StripePay(object o, EventArgs e)
		{
			float amount;
			// If the text does not parse, amount stays 0 and the page is still pushed.
			Single.TryParse(this.amount.Text, out amount);
			await Navigation.PushAsync(new StripePage(amount));
		}

		public async void AliPay(object o, EventArgs e)
		{
			float amount;
			Single.TryParse(this.amount.Text, out amount);
			await Navigation.PushAsync(new AlipayPage(amount));
		}

		public async void SetAvailable(object o, EventArgs e)
		{
			try
			{
				mvvm.IsBusy = true;

				await SignalrChatController.GetInstance().Signin();

				mvvm.IsBusy = false;

				await this.DisplayAlert("成功", "可以接受咨询", "OK");
				mvvm.StatusLabel = "已设置空闲";
				mvvm.IsAvailable = true;

				ConsultingListener consultingListener = new ConsultingListener(Application.Current.MainPage.Navigation);
				ConsultingManager.GetInstance().ConsultingListener = consultingListener;

			}
			catch (Exception ex)
			{
				mvvm.IsBusy = false;
				// This call is not awaited, and the alert shows the full exception text.
				DisplayAlert("失败", "不能连接服务器 " + ex, "OK");
			}
		}


		protected override void OnAppearing()
		{
			base.OnAppearing();
			pullAccount();
		}
	}
}
