/*
 * Code-behind for a page that only loads its XAML-defined content.
 */
using Xamarin.Forms;

namespace norteRa.QAs
{
    public partial class QuestionInfoPage : ContentPage
    {
        public QuestionInfoPage()
        {
            InitializeComponent();
        }
    }
}
