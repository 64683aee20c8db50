/*
 * A contract page whose constructor only builds its XAML-declared content through
 * InitializeComponent.
 */
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Forms.Controls;
using fenmeRen.Controller;
using fenmeRen.Model;

namespace norteRa.MyAccount
{
    public partial class SOLNENEXContractPage : ContentPage
    {
        public SOLNENEXContractPage()
        {
            InitializeComponent();




        }




    }
}
