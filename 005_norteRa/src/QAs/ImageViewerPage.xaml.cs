/*
 * Shows one image from the given path in a modal page. The page binds to itself for ImageSrc, and
 * CloseViewer pops it.
 */
using System;

using Xamarin.Forms;

namespace norteRa.QAs
{
    public partial class ImageViewerPage : ContentPage
    {
        public string ImageSrc { get; set; }
        public ImageViewerPage(string src)
        {
            ImageSrc = src;
            InitializeComponent();
            this.BindingContext = this;
        }
        async public void CloseViewer(object sender, EventArgs args) {
            await Navigation.PopModalAsync();
        }
    }    
}
