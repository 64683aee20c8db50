using Xamarin.Forms;
using norteRa.Resource;
using DLToolkit.PageFactory.Forms;
using XLabs.Ioc;
using XLabs.Forms.Services;
using XLabs.Forms.Controls;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.Server;

namespace norteRa.MyAccount
{
    public partial class SOLNENEXContractPage : ContentPage
    {
        /// <summary>
        /// The page holds no logic of its own; everything it shows comes from its XAML.
        /// </summary>
        public SOLNENEXContractPage()
        {
            InitializeComponent();




        }




    }
}
