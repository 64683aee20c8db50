using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Widget;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.MyAccount;
using norteRa.Payment;
using Stripe;
using View = Android.Views.View;
using Button = Android.Widget.Button;

[assembly: ExportRenderer(typeof(StripePage), typeof(valraRex.Droid.StripeRenderer))]
namespace valraRex.Droid
{
    /// <summary>
    /// Draws StripePage: the card typed in becomes a Stripe token, which pays the top-up on the
    /// server; the receipt opens, or a refusal is shown and the page closes.
    /// </summary>
    public class StripeRenderer : PageRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null || this.Element == null)
            {
                return;
            }
            StripePage page = (StripePage)e.NewElement;
            Activity activity = this.Context as Activity;
            View view = activity.LayoutInflater.Inflate(Resource.Layout.StripeLayout, this, false);
            view.FindViewById<TextView>(Resource.Id.AmountTextView).Text = "$" + page.Amount;

            view.FindViewById<Button>(Resource.Id.btnBuy).Click += async (sender, args) =>
            {
                try
                {
                    // The expiry is typed as MM/YY.
                    string[] expiry = (view.FindViewById<EditText>(Resource.Id.stripeExpiration).Text + "/").Split('/');
                    int month, year;
                    int.TryParse(expiry[0], out month);
                    int.TryParse(expiry[1], out year);
                    Card card = new Card
                    {
                        Number = view.FindViewById<EditText>(Resource.Id.stripeNumber).Text,
                        ExpiryMonth = month,
                        ExpiryYear = year,
                        CVC = view.FindViewById<EditText>(Resource.Id.stripeCvc).Text
                    };
                    Token token = await StripeClient.CreateToken(card, AppConfig.StripePublishableKey);
                    // The amount is charged in dollars and credited to the account in cents.
                    int points = (int)Math.Round(page.Amount * 100);
                    int id = await TransactionController.GetInstance().CreatePurchaseTransactionWithToken(token.Id, page.Amount, points);
                    await page.Navigation.PushModalAsync(new ReceiptPage(new YReceipt { Points = points, TransactionId = id, Token = token.Id, PurchaseDt = DateTime.Now }));
                }
                catch (Exception ex)
                {
                    Refuse(activity, page, ex.Message);
                }
            };
            AddView(view);
        }

        /// <summary>
        /// Tells the user the payment was refused and why, and closes the payment page.
        /// </summary>
        internal static void Refuse(Activity activity, Page page, string reason)
        {
            var alert = new Android.App.AlertDialog.Builder(activity);
            alert.SetTitle("支付失败");
            alert.SetMessage("付款被拒绝: " + reason);
            alert.SetPositiveButton("OK", (o, ae) => { });
            alert.Show();
            page.Navigation.PopAsync();
        }
    }
}
