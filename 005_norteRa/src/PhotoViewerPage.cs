/*
 * Modal page that keeps an image's raw bytes in BinaryData and closes itself through CloseWin.
 */
using System;
using Xamarin.Forms;

namespace norteRa
{
	public class PhotoViewerPage : ContentPage
	{
		public byte[] BinaryData{
			get;
			set;
		}

		public async void CloseWin(Object sender, EventArgs e) {
			await Navigation.PopModalAsync ();
		}

		public PhotoViewerPage (byte[] binaryData)
		{
			this.BinaryData = binaryData;
		}
	}
}
