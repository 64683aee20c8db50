/*
 * Shows the signed-in user's balance and consultant status, and lets a consultant sign in to the
 * chat server to take consultations. Account data is fetched in the background at construction and
 * again on each appearance, writing into the same view model the page binds to. Signing in shows a
 * busy state, registers a new consulting listener with the consulting manager, then closes this
 * modal page.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

using fenmeRen.Chat;
using norteRa.Chatroom;

namespace norteRa.MyAccount
{
    public partial class ConsultantSettingsPage : ContentPage
    {
        MyConsultantSettingsPageMVVM mvvm = new MyConsultantSettingsPageMVVM();

        public ConsultantSettingsPage ()
        {

            pullAccount();

            InitializeComponent ();
            this.BindingContext = mvvm;

            // An already connected chat controller means the consultant is shown as available
            // straight away.
            if (fenmeRen.Chat.SignalrChatController.GetInstance().IsConnected)
            {
                mvvm.IsAvailable = true;
                mvvm.StatusLabel = "已设置空闲";
            }
        }

        private async Task<fenmeRen.Model.YUser> GetUserById(int id) {

            var res = await fenmeRen.Controller.UserController.GetInstance().QueryUserById(id);

            return res.TheObject;
        }

        private async void pullAccount() {
            var account = await
                fenmeRen.Controller.SessionController.GetInstance().GetAccount();
            // Held in cents: 1234 shows as "$12.34".
            mvvm.CurrentBalance = "$" + (account.CurrentBalance / 100d).ToString("0.00");

            var currUser = fenmeRen.Controller.SessionController.GetInstance().CurrentUser;
            // Only the exact type string "consultant" marks the user as a consultant.
            mvvm.IsConsultant = currUser.UsertypeStr == "consultant" ? true : false;

        }

        public async void SetAvailable(object o, EventArgs e)
        {
            try
            {
                mvvm.IsBusy = true;
                // IsBusy is reset here on success and in the catch below if Signin throws.
                await fenmeRen.Chat.SignalrChatController.GetInstance().Signin();
                mvvm.IsBusy = false;
                await DisplayAlert("成功", "可以接受咨询", "OK");
                mvvm.StatusLabel = "已设置空闲";
                mvvm.IsAvailable = true;

                // The listener uses the main page's navigation, which remains after this modal is
                // popped below.
                ConsultingListener listener = new ConsultingListener(Application.Current.MainPage.Navigation);
                ConsultingManager.GetInstance().ConsultingListener = listener;

                await Navigation.PopModalAsync();
            }
            catch (Exception ee)
            {
                mvvm.IsBusy = false;
                // The exception text is appended to the failure message.
                await DisplayAlert("失败", "不能连接服务器 " + ee, "OK");
            }
        }

        public async void Exit(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            pullAccount();
        }

    }
}
