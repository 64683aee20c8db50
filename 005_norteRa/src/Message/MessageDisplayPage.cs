/*
 * Shows a single message: the constructor stores it in a small view model and binds the page to
 * that model.
 */
using Xamarin.Forms;
using XLabs;
using XLabs.Data;
using XLabs.Forms.Controls;
using fenmeRen.Controller;
using fenmeRen.Model;
using Xamarin.Forms.Xaml;

namespace norteRa.Message
{
	public class MessageDisplayPageMVVM
	{
		public MessageDisplayPageMVVM ()
		{
		}

		public fenmeRen.Model.YMessage Message { get; set; }
	}

    public partial class MessageDisplayPage : ContentPage
    {
        MessageDisplayPageMVVM mvvm = new MessageDisplayPageMVVM ();

		/// <summary>
		/// The message is stored before InitializeComponent, so bindings find it once the context
		/// is set.
		/// </summary>
		public MessageDisplayPage (fenmeRen.Model.YMessage m)
		{
            mvvm.Message = m;
			InitializeComponent ();
			this.BindingContext = mvvm;
		}
    }
}
