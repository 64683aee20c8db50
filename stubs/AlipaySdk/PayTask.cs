// Stand-in for the Alipay SDK's pay call (com.alipay.sdk.app.PayTask): a signed order is paid, anything else fails; it talks to no one.
using Android.App;

namespace com.alipay.sdk.app
{
	public class PayTask
	{
		public PayTask (Activity activity)
		{
		}

		/// <summary>Pays the order text (key="value" pairs joined by &amp;); blocks, as the SDK's does, so call it off the main
		/// thread. Answers resultStatus={9000} for an order that carries its sign, {4000} (payment failed) otherwise.</summary>
		public string pay (string orderInfo, bool showLoading)
		{
			bool signed = orderInfo != null && (orderInfo.StartsWith ("sign=") || orderInfo.Contains ("&sign="));
			return signed
				? "resultStatus={9000};memo={};result={" + orderInfo + "&success=\"true\"}"
				: "resultStatus={4000};memo={订单支付失败};result={}";
		}
	}
}
