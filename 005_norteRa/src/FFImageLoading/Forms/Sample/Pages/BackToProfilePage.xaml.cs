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
            // A new tab root replaces the whole navigation stack rather than popping back to it.
            var tp = new ExtendedTabbedPage();

            tp.BackgroundColor = Color.White;
            tp.TintColor = Color.White;
            tp.BarTintColor = Color.Blue;

            // The main page is swapped before the tabs are added, so the tabs are filled on a page
            // that is already shown.
            Application.Current.MainPage = tp;

            var n = new NavigationPage(new QuestionHomePage());
            NavigationPage.SetHasNavigationBar(n, true);

            var n8 = new NavigationPage(new QuestionDetailPage("recommend"));
            NavigationPage.SetHasNavigationBar(n8, true);

            var n13 = new NavigationPage(new ConsultantMasterPage());
            NavigationPage.SetHasNavigationBar(n13, true);

            var n14 = new NavigationPage(new FriendMasterPage());
            NavigationPage.SetHasNavigationBar(n14, true);

            var n7 = new NavigationPage(new AboutMeHomePage());
            NavigationPage.SetHasNavigationBar(n7, true);

            tp.Children.Add(n);
            tp.Children.Add(n8);
            tp.Children.Add(n13);
            tp.Children.Add(n14);
            tp.Children.Add(n7);

            // Selects the last tab, whose root is AboutMeHomePage, so the user lands on their own
            // account section.
            tp.SelectedItem = n7;

            // The profile is pushed through this page's own Navigation, not through the selected
            // tab's navigation stack.
            await Navigation.PushAsync(new MyProfilePage());
        }
    }

}
