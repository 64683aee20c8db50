/*
 * Shows a receipt with its amount and the current user's name. Closing it pops the modal and then
 * sends a "Payment" message, on which a subscribed StripePage pops itself.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using fenmeRen.Model;
using fenmeRen.Controller;

namespace norteRa.Payment
{
	public class ReceiptPageMvvm : XLabs.Data.ObservableObject
	{
		public YReceipt Receipt { get; set; }
		public String Amount { get; set; }
		public String Me { get; set; }
	}

	public partial class ReceiptPage : ContentPage
	{
		ReceiptPageMvvm mvvm = new ReceiptPageMvvm();

		public ReceiptPage(YReceipt receipt)
		{
			InitData(receipt);

			InitializeComponent();
			BindingContext = mvvm;
		}

		private void InitData(YReceipt receipt)
		{
			mvvm.Receipt = receipt;
			// The division binds before the string concatenation, so Points is divided by 100
			// first.
			mvvm.Amount = "$" + receipt.Points / 100;
			mvvm.Me = SessionController.GetInstance().CurrentUser.Name;
		}

		/// <summary>
		/// 通知sub更新balance
		/// </summary>
		public async void GoBackToAccount(Object o, EventArgs e)
		{
			await Navigation.PopModalAsync(false);
			//跳转之后发送消息queue 通noti上层要更新信息
			MessagingCenter.Send<ReceiptPage>(this, "Payment");
		}
	}
}
