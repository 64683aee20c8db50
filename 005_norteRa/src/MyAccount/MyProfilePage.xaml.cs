/*
 * Shows and edits the signed-in user's profile. The constructor binds a view model whose Me is the
 * session's current user, and saving sends that object to UserController. Each time the page
 * appears, the avatar is read from the local SQLite cache first. Only when no cached thumbnail
 * exists is it fetched through AvatarController and written back to the cache. Picking a photo
 * uses the device media picker from the XLabs container, and tapping the avatar replaces the
 * application's main page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using XLabs.Platform.Services.Media;
using DLToolkit.PageFactory;
using FFImageLoading.Forms.Sample.PageModels;
using fenmeRen.Model;
using fenmeRen.Controller;
using norteRa.Util;
using ImageCircle.Forms.Plugin.Abstractions;
using System.IO;
using norteRa.SqliteDb;
using XLabs.Ioc;
using XLabs.Platform.Device;

namespace norteRa.MyAccount
{
    public partial class MyProfilePage : ContentPage
    {
        MyProfilePageMVVM mvvm = new MyProfilePageMVVM();
        public MyProfilePage()
        {
            InitializeComponent();
            // Me must be set before the binding context, and OnAppearing reads Me.Id, so a session
            // user has to exist before the page is shown.
            mvvm.Me = SessionController.GetInstance().CurrentUser;
            this.BindingContext = mvvm;
            var tgr = new TapGestureRecognizer();
            tgr.Tapped += async (sender, e) =>
            {
                DisplayCroppedImagePage(null, null);
            };
            MyAvatar.GestureRecognizers.Add(tgr);
        }

        async Task<YUser> GetUserById(int id)
        {
            ResponseObject<YUser> responseObj = await UserController.GetInstance().QueryUserById(id);
            // Only the payload of the response wrapper is returned; the other response details are
            // dropped.
            return responseObj.TheObject;
        }

        public async void SaveProfile(object sender, EventArgs args)
        {
            // This is the page's own IsBusy from ContentPage, not the view model's, and it clears
            // only after the user dismisses the success alert.
            IsBusy = true;
            await UserController.GetInstance().UpdateUserProfile(mvvm.Me);
            await DisplayAlert("成功", "您的信息已保存", "OK");
            IsBusy = false;
        }

        private async void DisplayCroppedImagePage(object sender, EventArgs e)
        {
            Application.Current.MainPage = new XamarinFormsPageFactory().Init<HomePageModel, PFNavigationPage>();
        }

        async void SelectPicture(object sender, System.EventArgs args)
        {
            var device = XLabs.Ioc.Resolver.Resolve<IDevice>();
            var appUtil = Resolver.Resolve<IMyAppUtil>();
            var photoPicker = device.MediaPicker;

            var options = new CameraMediaStorageOptions
            {
                DefaultCamera = CameraDevice.Front,
                MaxPixelDimension = 400
            };

            try
            {
                using MediaFile mediaFile = await photoPicker.SelectPhotoAsync(options);

                // An empty path means no photo was chosen, so the avatar is left unchanged.
                if (string.IsNullOrEmpty(mediaFile.Path))
                {
                    return;
                }

                Image image = new Image();
                // The picked file and its source stream are closed once the avatar is set.
                using Stream source = mediaFile.Source;
                // Files over 1,000,000 bytes are compressed to 640 by 640 through IMyAppUtil. For
                // example, a 2,500,000-byte photo is compressed, while a 600,000-byte one is
                // loaded straight from its path.
                if (source.Length > 1000000)
                {
                    // 1MB
                    byte[] profileImage = appUtil.CompressImage(source, 640, 640);
                    // The factory builds a new MemoryStream over the same bytes each time the
                    // image source is read.
                    image.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(profileImage));
                }
                else
                {
                    image.Source = new FileImageSource() { File = mediaFile.Path };
                }

                if (image.Width > 100)
                {
                    // The factor is 100 divided by the current size, so a width of 400 scales by
                    // 0.25 over 250 ms.
                    await image.RelScaleTo(100 / image.Width, 250);
                }

                if (image.Height > 100)
                {
                    await image.RelScaleTo(100 / image.Height, 250);
                }
                MyAvatar.Source = image.Source;
            }
            catch (System.Threading.Tasks.TaskCanceledException e)
            {
            }
        }

       

        // Async method
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            UserAvatar cachedAvatar = await SqliteDbManager.Instance.GetUserAvatar(mvvm.Me.Id);

            // A cache row with missing or empty thumbnail bytes counts as a miss and falls through
            // to the network fetch.
            if (cachedAvatar != null && cachedAvatar.ThumbnailBytes != null && cachedAvatar.ThumbnailBytes.Length > 0)
            {
                MyAvatar.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(cachedAvatar.ThumbnailBytes));
            }
            else
            {
                // get data
                Avatar result = await AvatarController.GetInstance().GetAvatar(mvvm.Me.Id);
                if (result != null && result.Thumbnail != null && result.Thumbnail.Length > 0)
                {
                    MyAvatar.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(result.Thumbnail));
                    UserAvatar ua = new UserAvatar();
                    ua.UserId = result.UserID;
                    ua.ThumbnailBytes = result.Thumbnail;
                    ua.OriginalBytes = result.Original;
                    // Both the thumbnail and the original bytes are stored, so the next appearance
                    // is served from the cache.
                    await SqliteDbManager.Instance.SaveUserAvatar(ua);
                }
            }
        }

        private byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16384];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Copies the stream in 16 KB chunks until Read returns 0, then returns everything
                // read as one array.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                byte[] output = ms.ToArray();

                ms.Flush();

                return output;
            }
        }
    }
}
