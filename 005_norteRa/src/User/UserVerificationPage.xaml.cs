/*
 * Lets the current user pick photos as verification material, lays them out in a three-column
 * grid, and uploads each one as a file asset on submit. Item i of Bilds and child i of pictureGrid
 * are the same picture, so adding in the same order keeps taps and the viewer in step. A single
 * tap selects a cell by its position, and a double tap opens the selected picture full screen. The
 * constructor starts loading the user's education and files, and sets the binding only once both
 * have finished.
 */
using TapEventArgs = MR.Gestures.TapEventArgs;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using fenmeRen.Controller;
using norteRa.Util;
using XLabs.Platform.Services.Media;
using System.IO;
using XLabs.Ioc;
using System.Net.Http.Headers;
using XLabs.Platform.Device;
using XLabs.Platform.Services;
using fenmeRen.Model;
using XLabs;
using System.Net.Http;
using norteRa.QAs;

namespace norteRa.User
{
    public partial class UserVerificationPage : ContentPage
    {
        UserVerificationPageMVVM mvvm;
        /// <summary>
        /// -1 means nothing is selected; any other value is an index into both Bilds and
        /// pictureGrid.Children.
        /// </summary>
        int selectedImageNo = -1;

        public UserVerificationPage(bool bverify = true)
        {
            mvvm = new UserVerificationPageMVVM();

            mvvm.user = SessionController.GetInstance().CurrentUser;

            mvvm.IsVerifyPage = bverify;

            InitializeComponent();
            // pullDetails is async void, so the constructor returns first and the bindings appear
            // later.
            pullDetails();
        }

        private async void pullDetails()
        {
            await UserController.GetInstance().PopulateEducation(mvvm.user);

            await FileAssetController.GetInstance().GetFilesByOwner("user", mvvm.user.Id);
            

            BindingContext = mvvm;
        }
        private async void AddPicture(object sender, EventArgs args)
        {
               var device = Resolver.Resolve<IDevice>();
            var mediaPicker = device.MediaPicker;
            var mfoptions = new CameraMediaStorageOptions()
            {
                DefaultCamera = CameraDevice.Front,
            };


            try
            {
                var mediaFile = await mediaPicker.SelectPhotoAsync(mfoptions);
                if (mediaFile != null && !string.IsNullOrEmpty(mediaFile.Path))
                {
                    Image img = new Image();
                    img.Source = new FileImageSource { File = mediaFile.Path };
                    // The cell comes from the count before the add. For example, 4 pictures give
                    // row 1, column 1.
                    int row = mvvm.Bilds.Count / 3;
                    int column = mvvm.Bilds.Count - row * 3;

                    if (column >= 3)
                    {
                        row++;
                        column = 0;
                    }
                    
                    // The image goes into the grid before the file goes into Bilds, so both get
                    // the same index.
                    pictureGrid.Children.Add(img, column++, row);
                    mvvm.Bilds.Add(mediaFile);
                }
            }
            catch (TaskCanceledException ex) { }
        }
        void RemovePicture(object sender, EventArgs args)
        {
           
        }

        public void PictureGrid_Tapped(object sender, TapEventArgs e)
        {
            // Each axis is split into thirds. For example, a touch at X 250 and Y 50 in a 300 by
            // 300 view gives column 2, row 0, index 2.
            int column = (int)(e.Touches[0].X * 3 / e.ViewPosition.Width);
            int row = (int)(e.Touches[0].Y * 3 / e.ViewPosition.Height);

            int index = column + 3 * row;

            // Tapping past the last picture clears the selection and turns the old cell white
            // again.
            if (index >= mvvm.Bilds.Count)
            {
                if (selectedImageNo >= 0)
                    pictureGrid.Children[selectedImageNo].BackgroundColor = Color.White;

                selectedImageNo = -1;
            }
            else
            {
                // Tapping the cell that is already selected leaves it selected.
                if (selectedImageNo != index)
                {
                    if (selectedImageNo >= 0)
                        pictureGrid.Children[selectedImageNo].BackgroundColor = Color.White;

                    pictureGrid.Children[index].BackgroundColor = Color.Black;
                    selectedImageNo = index;
                }
            }
        }

        public async void PictureGrid_DoubleTapped(object sender, TapEventArgs e)
        {
            // Reuses the tap logic to select first, so double-tapping an empty cell opens nothing.
            PictureGrid_Tapped(sender, e);

            if (selectedImageNo >= 0)
            {
                await Navigation.PushModalAsync(new NavigationPage(new ImageViewerPage(mvvm.Bilds[selectedImageNo].Path)));
            }
        }

        public async void OnSubmitButtonClicked(object sender, EventArgs args)
        {
            IMyAppUtil myAppUtil = Resolver.Resolve<IMyAppUtil>();
            // With no pictures, the user is asked to confirm, and only "yes" moves on to the
            // submitted page.
            if (mvvm.Bilds.Count < 1)
            {
                bool result = await myAppUtil.YesOrNo("提示", "您还没有点选任何认证信息，是否忽略提交？", "是", "返回");

                if (result == true)
                    await Navigation.PushModalAsync(new NavigationPage(new VerificationPageSubmited()));
            }
            else
            {
                // Uploads run one after another, each read into bytes and owned by the current
                // user.
                foreach(MediaFile photo in mvvm.Bilds)
                {
                    byte[] bytes = await myAppUtil.FileToByte(photo.Path);
                    YFileAsset asset  = new YFileAsset();

                    asset.OwnerType = "user";
                    asset.OwnerId = mvvm.user.Id;
                    asset.BinaryData = bytes;
                    asset.Metadata = "1";   // verification picture

                    await FileAssetController.GetInstance().SaveFileAsset(asset);
                }

                // Runs only after every upload has been awaited.
                await Navigation.PushModalAsync(new NavigationPage(new VerificationPageSubmited()));
            }
         }

        public async void ShowContractPage(object sender, EventArgs args)
        {
            IMyAppUtil myAppUtil = Resolver.Resolve<IMyAppUtil>();

            // Opens the user agreement in a web page through the app utility.
            myAppUtil.OpenWebUrl("https://app.example/useragreement_cn/");
        }

    }
}
