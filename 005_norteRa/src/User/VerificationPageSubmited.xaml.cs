/*
 * Code-behind for a XAML page whose constructor only loads its markup.
 */
using Xamarin.Forms;
using fenmeRen.Controller;
using XLabs;

namespace norteRa.User
{
	public partial class VerificationPageSubmited : ContentPage
	{
        public VerificationPageSubmited()
        {
            InitializeComponent();
        }
    }
}
