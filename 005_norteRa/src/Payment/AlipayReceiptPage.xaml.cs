/*
 * Displays a payment receipt with its amount and the current user's name, then on return closes
 * itself and notifies the waiting payment page.
 */
using DLToolkit.PageFactory;
using System;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using norteRa.MyAccount;
using norteRa.Util;

namespace norteRa.Payment
{
    public class AlipayReceiptPageMvvm : XLabs.Data.ObservableObject
    {
        public AlipayReceiptPageMvvm() { }

        public fenmeRen.Model.YReceipt Receipt { get; set; }

        public string Amount { get; set; }

        public string Me { get; set; }

    }

    public partial class AlipayReceiptPage : ContentPage
    {
        AlipayReceiptPageMvvm mvvm = new AlipayReceiptPageMvvm();

        public AlipayReceiptPage(fenmeRen.Model.YReceipt receipt)
        {
            // The view model is filled before the XAML loads and the binding context is set.
            InitData(receipt);
            InitializeComponent();
            this.BindingContext = mvvm;
        }

        private void InitData(fenmeRen.Model.YReceipt receipt)
        {
            mvvm.Receipt = receipt;
            // Division is done before concatenation, so Points divided by 100 follows the dollar
            // sign.
            mvvm.Amount = "$" + receipt.Points / 100;
            mvvm.Me = fenmeRen.Controller.SessionController.GetInstance().CurrentUser.Name;

        }

        public async void GoBackToAccount(object o, EventArgs e)
        {
            await Navigation.PopModalAsync(false);
            MessagingCenter.Send(this, "AliPayment");
        }

    }
}
