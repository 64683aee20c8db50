/*
 * Holds a payment amount and closes itself when the receipt page reports a completed payment
 * through the messaging center.
 */
using AdvancedTimer.Forms.Plugin.Abstractions;
using DLToolkit.PageFactory;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using System;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using norteRa.Chatroom;
using norteRa.Payment;
using norteRa.Util;

namespace norteRa.MyAccount
{
    public class AlipayPage : ContentPage
    {
        public AlipayPage(float amount)
        {
            Amount = amount;

            // The receipt page sends this message after popping its own modal, so this page then
            // pops itself off its navigation stack without animation.
            MessagingCenter.Subscribe<AlipayReceiptPage>(this, "AliPayment", sender =>
            {
                try { Navigation.PopAsync(false); }
                catch (Exception ex) { }
            });
        }

        public float Amount { get; set; }

        /// <summary>
        /// Taken off its navigation stack the page is done with: later receipts are not its.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null)
                MessagingCenter.Unsubscribe<AlipayReceiptPage>(this, "AliPayment");
        }
    }
}
