/*
 * Content page that, when constructed, only loads its XAML-defined layout through
 * InitializeComponent.
 */
using Xamarin.Forms;
using XLabs.Forms.Controls;

using fenmeRen.Model;
using fenmeRen.Controller;
using norteRa.SqliteDb;

namespace norteRa
{
    public partial class CropImagePage : ContentPage
    {
        public CropImagePage(byte[] imagebytes)
        {
            InitializeComponent();
        }
    }
}
