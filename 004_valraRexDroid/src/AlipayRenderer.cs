using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Widget;
using com.alipay.sdk.app;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.MyAccount;
using norteRa.Payment;
using View = Android.Views.View;
using Button = Android.Widget.Button;

[assembly: ExportRenderer(typeof(AlipayPage), typeof(valraRex.Droid.AlipayRenderer))]
namespace valraRex.Droid
{
    /// <summary>
    /// Draws AlipayPage: the server signs a new order, the Alipay SDK pays it and the top-up is
    /// recorded; the receipt opens, or a refusal is shown and the page closes.
    /// </summary>
    public class AlipayRenderer : PageRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null || this.Element == null)
            {
                return;
            }
            AlipayPage page = (AlipayPage)e.NewElement;
            Activity activity = this.Context as Activity;
            View view = activity.LayoutInflater.Inflate(Resource.Layout.AlipayLayout, this, false);
            view.FindViewById<TextView>(Resource.Id.AmountTextView).Text = "$" + page.Amount;

            view.FindViewById<Button>(Resource.Id.PayButton).Click += async (sender, args) =>
            {
                try
                {
                    string outTradeNo = Guid.NewGuid().ToString("N");
                    string order = await SignController.GetInstance().GetSign(outTradeNo, page.Amount.ToString());
                    // PayTask.pay blocks until the payment ends, so it runs off the main thread.
                    string result = await Task.Run(() => new PayTask(activity).pay(order, true));
                    if (!result.Contains("resultStatus={9000}"))
                    {
                        StripeRenderer.Refuse(activity, page, Regex.Match(result, "memo={(.*?)}").Groups[1].Value);
                        return;
                    }
                    // The amount is charged in dollars and credited to the account in cents.
                    int points = (int)Math.Round(page.Amount * 100);
                    int id = await TransactionController.GetInstance().CreateAlipayTransaction(outTradeNo, page.Amount, points);
                    await page.Navigation.PushModalAsync(new AlipayReceiptPage(new YReceipt { Points = points, TransactionId = id, Token = outTradeNo, PurchaseDt = DateTime.Now }));
                }
                catch (Exception ex)
                {
                    StripeRenderer.Refuse(activity, page, ex.Message);
                }
            };
            AddView(view);
        }
    }
}
