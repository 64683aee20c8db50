using FFImageLoading.Forms.Sample.PageModels;
using System;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using DLToolkit.PageFactory;
using norteRa.Home;
using norteRa.QAs;
using norteRa.Consultants;
using norteRa.Friends;
using norteRa.MyAccount;
using System.Threading.Tasks;

namespace FFImageLoading.Forms.Sample.Pages
{
    public class BackToProfilePage : ContentPage, IBasePage<BackToProfilePageModel>
    {
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            await BackToMainPage();
        }

        private async Task BackToMainPage()
        {
            // A new tab root replaces the whole navigation stack rather than popping back to it;
            // the user lands on their own account section, with the profile on top.
            var tabbedPage = new norteRa.MainTabbedPage();
            Application.Current.MainPage = tabbedPage;
            tabbedPage.SelectedItem = tabbedPage.AccountTab;

            await tabbedPage.AccountTab.PushAsync(new MyProfilePage());
        }
    }

}
