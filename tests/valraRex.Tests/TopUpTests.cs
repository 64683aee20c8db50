/*
 * These tests drive the phone top-up pages through their Android renderers against the shared test
 * server. Start signs in a fresh student, launches the app and selects the account tab. Show
 * pushes a page there and returns its native view, so Type and Tap can work by resource id on the
 * main thread. The server store's BillingPays flag decides whether a payment goes through. Refusal
 * checks that a refused payment returned to the account home with one dialog, and Paid checks the
 * receipt modal against what the store recorded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa;
using norteRa.MyAccount;
using norteRa.Payment;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Forms = Xamarin.Forms.Platform.Android.Forms;
using Id = valraRex.Droid.Resource.Id;
using Application = Xamarin.Forms.Application;
using View = Android.Views.View;

namespace valraRex.Tests
{
	/// <summary>The top-up on the phone: StripePage and AlipayPage as 004's renderers draw them, the app started as stubs/Device starts it.</summary>
	[Collection("App")]
	public class TopUpTests : IDisposable
	{
		public void Dispose()
		{
			// This resets billing to unpaid and clears the session, so the next test in the
			// collection starts refused and signed out.
			Server.Store.BillingPays = false;
			SessionController.GetInstance().ClearInfo();
		}

		static async Task<(YUser Me, NavigationPage Tab)> Start()
		{
			var me = await ServerTests.SignIn();
			DroidTests.Launch(false);
			var tabs = (MainTabbedPage)Application.Current.MainPage;
			// Tab changes go through the main thread, because the page objects are owned by the
			// UI.
			Forms.RunOnMainThread(() => tabs.CurrentPage = tabs.AccountTab);
			return (me, tabs.AccountTab);
		}

		/// <summary>Pushes the page on the account tab as MyAccountPage does; its renderer's view.</summary>
		static View Show(NavigationPage tab, Func<Page> page)
		{
			var shown = Forms.RunOnMainThread(page);
			Forms.RunOnMainThread(() => tab.PushAsync(shown));
			// Pumping lets the push finish and the renderer exist before GetRenderer is asked for
			// it.
			Forms.Pump();
			// The renderer's first child is the native layout that holds the ids Type and Tap look
			// up.
			return Forms.RunOnMainThread(() => Platform.GetRenderer(shown).GetChildAt(0));
		}

		static void Type(View view, int id, string text) => Forms.RunOnMainThread(() => view.FindViewById<EditText>(id).Text = text);

		static void Tap(View view, int id) => ActivityThread.Tap(Forms.RunOnMainThread(() => view.FindViewById(id)));

		static void BuyWithCard(NavigationPage tab, string number, string expiry)
		{
			// A page for 10 shows "$10", and once paid it yields 1000 in balance and receipt
			// points, which is the amount in cents.
			var view = Show(tab, () => new StripePage(10));
			Assert.Equal("$10", Forms.RunOnMainThread(() => view.FindViewById<TextView>(Id.AmountTextView).Text));
			Type(view, Id.stripeNumber, number);
			Type(view, Id.stripeExpiration, expiry);
			Type(view, Id.stripeCvc, "123");
			Tap(view, Id.btnBuy);
		}

		/// <summary>The refusal dialog's text (the dialog is closed) once the payment page has closed.</summary>
		static string Refusal(NavigationPage tab)
		{
			// A refusal closes the payment page, which leaves the account home page on the tab and
			// no modal.
			Assert.IsType<AboutMeHomePage>(tab.CurrentPage);
			Assert.Empty(Application.Current.NavigationProxy.ModalStack);
			var dialog = Forms.RunOnMainThread(() => ActivityThread.Dialogs.Single());
			Forms.RunOnMainThread(() => dialog.Click("OK"));
			return dialog.Message;
		}

		static (float Balance, YTransaction[] TopUps) Account(YUser me)
		{
			lock (TestServer.Store)
				return (TestServer.Store.Account(me.Id).CurrentBalance, TestServer.Store.Transactions.Where(t => t.StudentId == me.Id).ToArray());
		}

		/// <summary>
		/// A card payment shows a ReceiptPage, while Alipay shows a page whose binding context is
		/// an AlipayReceiptPageMvvm; both expose a Receipt.
		/// </summary>
		static YReceipt Receipt(Page modal) => modal is ReceiptPage r ? ((ReceiptPageMvvm)r.BindingContext).Receipt : ((AlipayReceiptPageMvvm)modal.BindingContext).Receipt;

		/// <summary>The paid top-up's receipt is on top, for the amount in cents, of the one top-up recorded, which raised the balance.</summary>
		static void Paid(YUser me, string by)
		{
			var receipt = Receipt(Application.Current.NavigationProxy.ModalStack.Single());
			var (balance, topUps) = Account(me);
			// A fresh student who makes one $10 top-up ends with 1000.
			Assert.Equal(1000, balance);
			Assert.Equal((1000, topUps.Single().Id), (receipt.Points, receipt.TransactionId));
			// The recorded description joins the method name with the receipt's token, e.g.
			// "Top-up by card tok_…".
			Assert.Equal("Top-up by " + by + " " + receipt.Token, topUps.Single().Description);
		}

		[Fact]
		public async Task CardTopUpIsRefusedUnpaidOrWithABadCardAndPaidShowsTheReceipt()
		{
			var (me, tab) = await Start();
			BuyWithCard(tab, "4242 4242 4242 4242", "12/99");
			// A valid test card is still refused while BillingPays is false.
			Assert.Equal("付款被拒绝: Payment declined: the card charge was not made", Refusal(tab));

			Server.Store.BillingPays = true;
			try
			{
				// A number ending in 4241 is refused as incorrect even when billing pays, and
				// nothing is recorded.
				BuyWithCard(tab, "4242 4242 4242 4241", "12/99");
				Assert.Equal("付款被拒绝: Your card number is incorrect.", Refusal(tab));
				Assert.Empty(Account(me).TopUps);

				BuyWithCard(tab, "4242 4242 4242 4242", "12/99");
				Assert.IsType<ReceiptPage>(Application.Current.NavigationProxy.ModalStack.Single());
				Assert.StartsWith("tok_", Receipt(Application.Current.NavigationProxy.ModalStack.Single()).Token);
				Paid(me, "card");
			}
			finally
			{
				// The reset in finally runs even when an assertion fails, so billing never stays
				// on for later tests.
				Server.Store.BillingPays = false;
			}
		}

		[Fact]
		public async Task AlipayTopUpIsRefusedUnpaidAndPaidShowsTheReceipt()
		{
			var (me, tab) = await Start();
			var view = Show(tab, () => new AlipayPage(10));
			Tap(view, Id.PayButton);
			Assert.Equal("付款被拒绝: Payment declined: the Alipay order was not signed", Refusal(tab));
			Assert.Empty(Account(me).TopUps);

			Server.Store.BillingPays = true;
			try
			{
				// The refusal closed the earlier page, so a new one is pushed.
				view = Show(tab, () => new AlipayPage(10));
				Tap(view, Id.PayButton);
				Assert.IsType<AlipayReceiptPage>(Application.Current.NavigationProxy.ModalStack.Single());
				Paid(me, "Alipay");
			}
			finally
			{
				Server.Store.BillingPays = false;
			}
		}
	}
}
