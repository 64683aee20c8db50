/*
 * Shows the current user's avatar above a grouped menu list and reloads the avatar from the SQLite
 * store each time the page appears. The list takes its groups from the binding context's
 * "MenuItems", with each group header bound to "Key". On appearing, the avatar record for the
 * session's current user is fetched; its bytes are shown if found, or the bundled "photo.png" if
 * not.
 */
using FFImageLoading.Forms.Sample.Models;
using FFImageLoading.Forms.Sample.PageModels;
using System;
using Xamarin.Forms;
using norteRa.SqliteDb;
using fenmeRen.Controller;
using FFImageLoading.Forms;
using DLToolkit.PageFactory;

namespace FFImageLoading.Forms.Sample.Pages
{
    public class HomePage : ContentPage, IBasePage<HomePageModel>
    {
        /// <summary>
        /// Created in the constructor and given its image source by OnAppearing.
        /// </summary>
        Image avatar;
        public HomePage()
        {
            Title = "修改头像";


            var menuListView = new ListView
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                RowHeight = 60,
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each row binds its text, detail, command and command parameter to same-named
                    // properties of its item.
                    var textCell = new TextCell();
                    textCell.SetBinding(TextCell.TextProperty, "Title");
                    textCell.SetBinding(TextCell.DetailProperty, "Detail");
                    textCell.SetBinding(TextCell.CommandProperty, "Command");
                    textCell.SetBinding(TextCell.CommandParameterProperty, "CommandParameter");
                    return textCell;
                }),
                IsGroupingEnabled = true,
                GroupDisplayBinding = new Binding("Key")
            };
            if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
            {
                // Selection is cleared straight away, so a tapped row does not stay highlighted
                // and can be tapped again; this is done only on Android and iOS.
                menuListView.ItemSelected += (sender, e) =>
                {
                    menuListView.SelectedItem = null;
                };
            }
            menuListView.SetBinding(ListView.ItemsSourceProperty, "MenuItems");
            
            avatar = new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };
            avatar.HeightRequest = 300;
            avatar.WidthRequest = 300;
            var scrollView = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(0, 10, 0, 0),
                    Children =
                    {
                        avatar,menuListView
                    }
                }
            };

            Content = scrollView;
        }
        protected override async void OnAppearing()
        {
            UserAvatar result = await SqliteDbManager.Instance.GetUserAvatar(SessionController.GetInstance().CurrentUser.Id);
            if (result != null)
            {
                if (avatar != null)
                {
                    // The factory opens a new MemoryStream over the stored bytes on each call.
                    avatar.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(result.OriginalBytes));
                }
            }
            else
            {
                avatar.Source = ImageSource.FromFile("photo.png");
            }
            // Runs only after the database lookup has completed.
            base.OnAppearing();
        }
    }
}
