/*
 * Shows a consultant's price and the user's balance before a call, and starts the call when asked.
 * The constructor fills the view model, starts loading the balance asynchronously, and binds the
 * page. A "ChatEnded" message reloads the balance and opens that transaction's detail page, until
 * the page is taken off its parent. Starting a call checks funds, connects to the chat hub if it
 * is not connected, and asks for the call. On success it pushes the calling page.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;

using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.MyAccount;
using fenmeRen;
using fenmeRen.Chat;

namespace norteRa.Chatroom
{
	public partial class ChatStartPage : ContentPage
	{
		ChatStartPageMVVM mvvm = new ChatStartPageMVVM ();

		public ChatStartPage (YConsultant consultant)
		{
			mvvm.Consultant = consultant;
			// Amounts are in hundredths, so a price of 1250 shows as $12.50. A missing price
			// counts as zero.
			mvvm.ConsultantPrice = FormatAmount (consultant.Price ?? 0);
			PullAccount (consultant.Price ?? 0);

			InitializeComponent ();
			this.BindingContext = mvvm;


			//when call is ended, read the balance left again and show the transaction detail
			MessagingCenter.Subscribe<ChatroomPage, YTransaction> (this, "ChatEnded", (sender, arg) => {
				PullAccount (consultant.Price ?? 0);
				try{
					if(arg == null){
						return;
					}

					TransactionRecord record = new TransactionRecord();
					record.Transaction = arg;
					Navigation.PushAsync(new TransactionDetailPage(record));
				}catch(Exception e){
				}
			});

		}

		/// <summary>
		/// Taken off its navigation stack the page is done with: it stops hearing of chats ending.
		/// </summary>
		protected override void OnParentSet ()
		{
			base.OnParentSet ();
			if (Parent == null)
				MessagingCenter.Unsubscribe<ChatroomPage, YTransaction> (this, "ChatEnded");
		}

		async void PullAccount(float consultantPrice){
			var account = await SessionController.GetInstance().GetAccount ();
			mvvm.Balance = FormatAmount ((float)account.Balance);
			// The check is strictly greater, so a balance equal to the price is not enough.
			mvvm.EnoughFund = account.Balance > consultantPrice;
		}

		string FormatAmount(float balancePoint){
			return "$" + ((double)balancePoint / 100).ToString ("0.00");
		}

		public async void startCalling(object o, EventArgs e){
			// Every path turns the button back on before it returns, so a second tap can't start a
			// second call while one attempt is running.
			btnStartCall.IsEnabled = false;

			await Task.Yield();

			if (!mvvm.EnoughFund) {
				await this.DisplayAlert ("Failed", "您的余额不够，请到账户充值", "OK");
				btnStartCall.IsEnabled = true;
				return;
			}

			//first check account and initialize chatroom
			if (!SignalrChatController.GetInstance ().IsConnected) {
				try{
					await SignalrChatController.GetInstance ().Connect2ChatHub ();
				}catch(Exception ce){
					await this.DisplayAlert ("Failed", "不能连接服务器", "OK");
					btnStartCall.IsEnabled = true;
					return;
				}
			}
				

			bool success = await SignalrChatController.GetInstance ().MakeCall (mvvm.Consultant.Id);

			if (!success) {
				await this.DisplayAlert ("Failed", "对方不在线或忙", "OK");

				try {
					//workround to disconnect from server after call
					if (SessionController.GetInstance ().CurrentUser.UsertypeStr == "consultant" && SignalrChatController.GetInstance () != null) {
						SignalrChatController.GetInstance ().DisconnectFromServer ();
					}
				} catch (Exception ce) {
				}

				btnStartCall.IsEnabled = true;
				return;
			} else {
				btnStartCall.IsEnabled = true;
				SignalrChatController.GetInstance ().ClearSubscriber ();
				var caller = mvvm.Consultant;
				// This sets Avatardata on the same consultant object the view model holds, and
				// CallingPage then receives that object.
				caller.Avatardata = caller.ThumbnailAvatar;

				await Navigation.PushAsync (new CallingPage (caller, true));
			}

		}

	}
}
