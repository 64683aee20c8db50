/*
 * Shows a page whose web view opens a fixed address when constructed.
 */
using System;

using Xamarin.Forms;

namespace norteRa.MyAccount
{
	public partial class DisplayContactPage : ContentPage
	{
		public DisplayContactPage()
		{
			InitializeComponent();
			webView.Uri = new Uri ("https://campus-portal.example/useragreement_cn/");
		}
	}
}
