/*
 * Builds a page where the user frames an avatar image with pinch and pan gestures and then
 * confirms it. The image control binds its source, placeholders and transformations to the page
 * model, and both gesture handlers pass each update event to that model. Confirming renders the
 * shown image to two PNG sizes, saves them locally for the current session user, uploads them
 * through the avatar controller and copies the thumbnail onto the session user. The app then
 * returns to a fresh main tabbed screen. Each time the page disappears it asks the model to free
 * its resources.
 */
using DLToolkit.PageFactory;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using fenmeRen.Model;
using fenmeRen.Controller;
using norteRa.SqliteDb;

namespace FFImageLoading.Forms.Sample.Pages
{
    public class CropTransformationPage : ContentPage, IBasePage<PageModels.CropTransformationPageModel>
    {
        public CropTransformationPage()
        {
            Title = "头像图片";
            var cachedImage = new CachedImage
            {
                WidthRequest = 300,
                HeightRequest = 300,
                DownsampleToViewSize = true,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                CacheDuration = TimeSpan.FromDays(30),
                FadeAnimationEnabled = false,
                Aspect = Aspect.AspectFill,
                TransparencyEnabled = true
            };
            // These bindings resolve against the page model, so changes the model makes to
            // Transformations or ImagePath show up in this image.
            cachedImage.SetBinding<PageModels.CropTransformationPageModel>(CachedImage.TransformationsProperty, v => v.Transformations);
            cachedImage.SetBinding<PageModels.CropTransformationPageModel>(CachedImage.LoadingPlaceholderProperty, v => v.LoadingImagePath);
            cachedImage.SetBinding<PageModels.CropTransformationPageModel>(CachedImage.ErrorPlaceholderProperty, v => v.ErrorImagePath);
            cachedImage.SetBinding<PageModels.CropTransformationPageModel>(CachedImage.SourceProperty, v => v.ImagePath);

            var pathLabel = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) };
            pathLabel.SetBinding<PageModels.CropTransformationPageModel>(Label.TextProperty, v => v.ImagePath);

            var hintLabel = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center, Text = "手指滑动调整相片" };

            var changeHeadBtn = new Button
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("#00A1E9"),
                HeightRequest = 38,
                TextColor = Color.White,
                BorderRadius = 5,
                BorderWidth = 0,
                WidthRequest = 100,
                Text = "确认"
            };
            var actIndicator = new ActivityIndicator { IsVisible = false, IsEnabled = true, IsRunning = true };
            // The steps run in a fixed order: capture both PNGs, save locally, upload, update the
            // session user, then navigate. The activity indicator is visible only across this
            // span.
            changeHeadBtn.Clicked += async delegate {
                actIndicator.IsVisible = true;
                // Renders the image as currently shown to a 100x100 PNG for the thumbnail; the
                // next line renders a 640x640 PNG for the full-size copy.
                byte[] thumbBytes = await cachedImage.GetImageAsPngAsync(100, 100);
                byte[] orgBytes = await cachedImage.GetImageAsPngAsync(640, 640);

                int id = fenmeRen.Controller.SessionController.GetInstance().CurrentUser.Id;
                // Avatar is the upload payload. The UserAvatar built below is the local database
                // record and carries the same two byte arrays.
                Avatar avatar = new Avatar { 
                    UserID =id,
                    Thumbnail=thumbBytes,
                    Original = orgBytes,
                };

                // The local save is awaited before the upload and sits outside the try block. If
                // it throws, the handler stops there and neither uploads nor navigates.
                await SqliteDbManager.Instance.SaveUserAvatar(new UserAvatar
                {
                    UserId = id,
                    ThumbnailBytes = thumbBytes,
                    OriginalBytes = orgBytes,
                });

                // A failed upload (ChangeAvatar gives 1 only on success) is told; the flow still
                // updates the session user and leaves the page.
                try
                {
                    // Any exception from the upload or from the alert is swallowed by the empty
                    // catch, so control still reaches the session update.
                    var ret = await AvatarController.GetInstance().ChangeAvatar(avatar);
                    if (ret != 1)
                        await DisplayAlert("出错", "头像没有上传，请稍后再试", "OK");
                }
                catch (Exception e) { }

               YUser myUser = SessionController.GetInstance().CurrentUser;
               if (myUser != null)
               {
                   // Only the 100x100 thumbnail is stored on the session user; the 640x640 copy is
                   // not.
                   myUser.Avatardata = thumbBytes;
               }
                actIndicator.IsVisible = false;
                await this.BackToMainPage();
            };

            var content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 60),
                    Children =
                    {
                        cachedImage,
                        changeHeadBtn,
                        actIndicator,
                    }
                }
            };

            var pinchGesture = new PinchGestureRecognizer();
            // The page keeps no gesture state of its own; each pinch or pan update goes straight
            // to the model as it arrives.
            pinchGesture.PinchUpdated += (sender, e) => {
                this.GetPageModel().PinchImage(e);
            };

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += (sender, e) => {
                this.GetPageModel().PanImage(e);
            };

            // Both recognizers are attached to the image itself, so only gestures made on the
            // image reach the model.
            cachedImage.GestureRecognizers.Add(pinchGesture);
            cachedImage.GestureRecognizers.Add(panGesture);

            Content = content;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs after the base handler each time the page leaves the screen.
            this.GetPageModel().FreeResources();
        }

        /// <summary>
        /// Replaces the app's main page with a new five-tab screen, so the earlier navigation stack
        /// is dropped, and shows the profile on the account tab.
        /// </summary>
        private async Task BackToMainPage()
        {
            var tabbedPage = new norteRa.MainTabbedPage();
            Application.Current.MainPage = tabbedPage;
            // The account tab is selected before the push, so the profile page opens on the tab
            // the user is shown.
            tabbedPage.SelectedItem = tabbedPage.AccountTab;

            await tabbedPage.AccountTab.PushAsync(new norteRa.MyAccount.MyProfilePage());
        }
    }
}
