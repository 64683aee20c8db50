/*
 * Shows image bytes in a modal page bound to a TransformImageViewModel; CloseWin pops the page off
 * the modal stack.
 */
using System;
using System.IO;
using GestureSample.ViewModels;
using Xamarin.Forms;

namespace GestureSample.Views
{
    public partial class ContentPageXaml
    {
        public ContentPageXaml(byte[] source)
        {
            InitializeComponent();
            // Each call of the stream factory wraps the same array in a fresh MemoryStream.
            chatPicture.Source = ImageSource.FromStream (() => new MemoryStream (source));
            BindingContext = new TransformImageViewModel();
        }
        public async void CloseWin (object sender, EventArgs e)
        {
            await Navigation.PopModalAsync ();
        }
    }
}
