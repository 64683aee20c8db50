using System.Collections.Generic;
using DLToolkit.PageFactory;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using fenmeRen.Controller;
using Xamarin.Forms;

namespace FFImageLoading.Forms.Sample.PageModels
{
    /// <summary>
    /// Crops the picked avatar picture: a pinch zooms and a pan moves the square crop, and each
    /// change gives the image a new crop transformation.
    /// </summary>
    public class CropTransformationPageModel : BasePageModel
    {
        // The crop image is 300 points wide and high, so a pan of 300 points moves the crop by one
        // whole picture width.
        const double ViewSize = 300d;

        double zoomFactor = 1d, xOffset, yOffset, panStartX, panStartY;

        public List<ITransformation> Transformations
        {
            get { return GetField<List<ITransformation>>(); }
            set { SetField(value); }
        }

        public string LoadingImagePath
        {
            get { return GetField<string>(); }
            set { SetField(value); }
        }

        public string ErrorImagePath
        {
            get { return GetField<string>(); }
            set { SetField(value); }
        }

        public string ImagePath
        {
            get { return GetField<string>(); }
            set { SetField(value); }
        }

        /// <summary>
        /// Shows the picture just picked (AvatarController.ThumbnailUrl), uncropped.
        /// </summary>
        public void Reload()
        {
            zoomFactor = 1d;
            xOffset = 0d;
            yOffset = 0d;
            LoadingImagePath = "photo.png";
            ErrorImagePath = "photo.png";
            ImagePath = AvatarController.GetInstance().ThumbnailUrl;
            ReloadTransformation();
        }

        public void PinchImage(PinchGestureUpdatedEventArgs e)
        {
            if (e.Status != GestureStatus.Running)
                return;
            // Scale is the change since the last update; the crop never zooms out past the whole
            // picture.
            zoomFactor = System.Math.Max(1d, zoomFactor * e.Scale);
            ReloadTransformation();
        }

        public void PanImage(PanUpdatedEventArgs e)
        {
            if (e.StatusType == GestureStatus.Started)
            {
                panStartX = xOffset;
                panStartY = yOffset;
            }
            else if (e.StatusType == GestureStatus.Running)
            {
                // Dragging the picture right moves the crop left over it.
                xOffset = panStartX - e.TotalX / ViewSize / zoomFactor;
                yOffset = panStartY - e.TotalY / ViewSize / zoomFactor;
                ReloadTransformation();
            }
        }

        public void FreeResources()
        {
            Transformations = null;
            ImagePath = null;
        }

        void ReloadTransformation()
        {
            Transformations = new List<ITransformation> { new CropTransformation(zoomFactor, xOffset, yOffset, 1d, 1d) };
        }
    }
}
