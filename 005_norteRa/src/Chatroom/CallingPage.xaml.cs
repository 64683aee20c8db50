/*
 * Shows a ringing call screen for a call with another user, either placed by this user or
 * received, and moves to the chat room once the call is accepted. The page subscribes itself to
 * the shared SignalR chat controller when it is built, so the other side's accept or reject
 * arrives through processSignals. The button handlers send cancel, accept or reject through that
 * same controller. Ringing starts when the page appears and stops when it disappears. Both accept
 * paths read the controller's current live chat log and wrap the current user's avatar bytes
 * before pushing the chat room modally.
 */
using System;
using fenmeRen.Chat;
using System.Threading.Tasks;
using fenmeRen.Controller;
using Xamarin.Forms;
using XLabs.Ioc;
using norteRa.Util;

namespace norteRa.Chatroom
{
	public partial class CallingPage : ContentPage, fenmeRen.ISignalrMessageListener
    {
		private fenmeRen.Model.YAppointment appointment;
		private fenmeRen.Model.YUser other;
        private SqliteDb.UserAvatar avatar;

        private IAudio audioPlay;
        private CallingPageMVVM mvvm = new CallingPageMVVM();
        /// <summary>
        /// isCalling true means this user placed the call; it picks the title wording and sets
        /// IsCalling and BeingCalled to opposite values for the bound view.
        /// </summary>
        public CallingPage(fenmeRen.Model.YUser other, bool isCalling)
		{
            this.other = other;
            mvvm.Title = isCalling ? "正在呼叫 " + other.Name + " 。。。" : other.Name + " 正在呼叫您 。。。";
            mvvm.IsCalling = isCalling;
            mvvm.BeingCalled = (!isCalling);
            InitializeComponent();
            this.BindingContext = mvvm;

            // Subscribing here, before the page is shown, lets processSignals receive the other
            // side's answer while the call is ringing.
            fenmeRen.Chat.SignalrChatController.GetInstance().AddMessageSubscriber(this);

            audioPlay = Resolver.Resolve<IAudio>();
		}

        private void Ring()
        {
            IAudio audioPlay = Resolver.Resolve<IAudio>();
            audioPlay.PlayMp3File("ring.mp3");
        }

        private void Stop()
        {
            audioPlay.Stop();
        }

		/// <summary>
		/// Replaces the top page with a transaction detail page. If any modal is open it swaps the
		/// modal; otherwise it swaps the page on the regular stack. Both paths pop without
		/// animation.
		/// </summary>
		private async void GoToTransactionDetailPage(MyAccount.TransactionRecord transRecord){
			if (Navigation.ModalStack.Count > 0)
			{
				await Navigation.PopModalAsync(false);
				await Navigation.PushModalAsync(new MyAccount.TransactionDetailPage(transRecord));
			}
			else
			{
				await Navigation.PopAsync(false);
				await Navigation.PushAsync(new MyAccount.TransactionDetailPage(transRecord));
			}
		}

		/// <summary>
		/// Sends the cancel with argument 0. For a consultant it also disconnects from the server.
		/// Any exception from the user-type check or the disconnect is swallowed, so the pop below
		/// still runs.
		/// </summary>
		public void CancelCall(object sender, EventArgs e)
        {
            fenmeRen.Chat.SignalrChatController.GetInstance().CancelCall(0);

            try
            {
                if (fenmeRen.Controller.SessionController.GetInstance().CurrentUser.UsertypeStr
                    == "consultant")
                {
                    if (fenmeRen.Chat.SignalrChatController.GetInstance() != null)
                        fenmeRen.Chat.SignalrChatController.GetInstance().DisconnectFromServer();

                }

            }

            catch (Exception ex)
            {
            }

            this.Navigation.PopAsync();
        }

        public async void AcceptCall(object sender, EventArgs e)
        {
            await AcceptIncomingCall();
        }

        /// <summary>
        /// The accept is awaited first, so the live chat log is read after it completes. The
        /// calling modal is then popped from the main page before the chat room modal is pushed.
        /// </summary>
        public async Task AcceptIncomingCall()
        {
            await fenmeRen.Chat.SignalrChatController.GetInstance().AcceptCall(this.other.Id);
            fenmeRen.Model.YChatLog chatLog = fenmeRen.Chat.SignalrChatController.currentLiveChatLog;
            await Application.Current.MainPage.Navigation.PopModalAsync();
            SqliteDb.UserAvatar userAvatar = new SqliteDb.UserAvatar();

            userAvatar.ThumbnailBytes = fenmeRen.Controller.SessionController.GetInstance().CurrentUser.Avatardata;


            await Application.Current.MainPage.Navigation.PushModalAsync(new ChatroomPage(chatLog, other,
                             userAvatar));
        }

        public void RejectIncomingCall(object sender, EventArgs e)
        {
			fenmeRen.Chat.SignalrChatController.GetInstance().RejectCall(this.other.Id);

            this.Navigation.PopModalAsync(false);
        }

		/// <summary>
		/// Runs for each signal the chat controller sends to its subscribers; only "accept-call"
		/// and "reject-call" are acted on, and any other signal is ignored. UI work is posted with
		/// Device.BeginInvokeOnMainThread so navigation and alerts run on the UI thread.
		/// </summary>
		public void processSignals(string signal, fenmeRen.Model.YChatLogMessage message, int fromuserid)
		{
			switch (signal)
			{
				case "accept-call":
					{
                        var chatLog = fenmeRen.Chat.SignalrChatController.currentLiveChatLog;
                        SqliteDb.UserAvatar userAvatar = new SqliteDb.UserAvatar() { ThumbnailBytes = fenmeRen.Controller.SessionController.GetInstance().CurrentUser.Avatardata };
                        
						Device.BeginInvokeOnMainThread(async () => {
                            await Application.Current.MainPage.Navigation.PushModalAsync(new ChatroomPage(chatLog,
                                                                               other,
                                                                               userAvatar));

							// The chat room is pushed first, then this calling page is taken out
							// of its navigation stack.
							this.Navigation.RemovePage(this);
						});
						break;
					}
				case "reject-call":
					{
						Device.BeginInvokeOnMainThread(( ) => 
                        {
                            // The alert is not awaited, so the consultant disconnect and the page
                            // removal run right after it is shown.
                            this.DisplayAlert("注意", "呼叫被拒绝了", "OK");

                            try
                            {
                                if (fenmeRen.Controller.SessionController.GetInstance().CurrentUser.UsertypeStr
                                    == "consultant")
                                {
                                    if (fenmeRen.Chat.SignalrChatController.GetInstance() != null)
                                        fenmeRen.Chat.SignalrChatController.GetInstance().DisconnectFromServer();

                                }

                            }

                            catch (Exception ex)
                            {
                            }
                            this.Navigation.RemovePage(this);
						});
						break;
					}
			}
		}

		private async Task<norteRa.SqliteDb.UserAvatar> GetAvatar(int id)
		{
			return await norteRa.SqliteDb.SqliteDbManager.Instance.GetUserAvatar(id);
		}

		/// <summary>
		/// Unwraps TheObject from the user controller's response for the given id.
		/// </summary>
		private async Task<fenmeRen.Model.YUser> GetUserById(int id)
		{
			fenmeRen.Controller.ResponseObject<fenmeRen.Model.YUser> rep = await fenmeRen.Controller.UserController.GetInstance().QueryUserById(id);
			return rep.TheObject;
		}

		/// <summary>
		/// Ringing starts each time the page appears, and OnDisappearing stops it.
		/// </summary>
		protected async override void OnAppearing()
		{
			base.OnAppearing();
            Ring();
		}

		protected override void OnDisappearing()
		{
			Stop();
			base.OnDisappearing();
		}        

    }
}
