/*
 * Page whose content comes entirely from its XAML, loaded in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace norteRa
{
    public partial class ImageTest : ContentPage
    {
        public ImageTest()
        {
            InitializeComponent();
        }
    }
}
