using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using norteRa.Payment;

namespace norteRa.MyAccount
{
	public class StripePage : ContentPage
	{
		public float Amount { get; set; }

		/// <summary>
		/// The amount is only stored here; the page must stay subscribed so a receipt's "Payment"
		/// message pops it off the stack.
		/// </summary>
		public StripePage(float amount)
		{
			Amount = amount;

			//subcribing event
			MessagingCenter.Subscribe<Payment.ReceiptPage>(this, "Payment", (sender) => { try { Navigation.PopAsync(false); } catch (Exception) { } });
		}

		/// <summary>
		/// Taken off its navigation stack the page is done with: later receipts are not its.
		/// </summary>
		protected override void OnParentSet()
		{
			base.OnParentSet();
			if (Parent == null)
				MessagingCenter.Unsubscribe<Payment.ReceiptPage>(this, "Payment");
		}
	} 	 
}
