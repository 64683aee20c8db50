/*
 * Builds the home page's three-entry menu (take a photo, pick from the gallery, go back) and
 * exposes it grouped by section for binding. The first two commands ask the XLabs media picker for
 * an image path. When a non-empty path comes back, it is stored on the AvatarController instance
 * and the cached crop page model is told to Reload before its page is pushed. An empty path,
 * returned on cancellation or when no path is available, leaves the user where they are. A
 * separate command reloads the cached transformation page model with a given type and pushes its
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Input;
using Xamarin.Forms;
using DLToolkit.PageFactory;

using FFImageLoading.Forms.Sample.Models;
using MenuItem = FFImageLoading.Forms.Sample.Models.MenuItem;
using System.Collections.ObjectModel;


using System.Threading.Tasks;
using XLabs.Platform.Services.Media;
using XLabs.Platform.Device;
using XLabs.Ioc;
using fenmeRen.Controller;
using norteRa.Util;

namespace FFImageLoading.Forms.Sample.PageModels
{
    public class HomePageModel : BasePageModel
    {
        /// <summary>
        /// A collection tagged with a Key so a grouped list can show one header per key. The
        /// constructor copies the items into Items in their given order.
        /// </summary>
        public class Grouping<K, T> : ObservableCollection<T>
        {
            public Grouping(K key, IEnumerable<T> items)
            {
                Key = key;
                foreach (var item in items)
                    this.Items.Add(item);
            }

            public K Key { get; private set; }
        }

        public HomePageModel()
        {
            OpenTransformationExampleCommand = new PageFactoryCommand<Type>((Type transformationType) =>
            {
                // The action is sent to the cached model before PushPage, so the model has the new
                // transformation type by the time its page is shown.
                PageFactory.GetPageFromCache<TransformationPageModel>().SendActionToPageModel<TransformationPageModel>((model) => { model.ReloadTransformation(transformationType); }).PushPage();
            });

            List<MenuItem> items = new List<MenuItem>
                {
                    new MenuItem { Section = " ", Title = "照相", Command = new PageFactoryCommand(async () => {
						//go to crop avatar page
						var path = await GetPhotoUrl();
						// Only a non-empty path leads on to the crop page. The path is stored
						// before the crop model is told to Reload.
						if(path != string.Empty){
							AvatarController.GetInstance().ThumbnailUrl = path;
							PageFactory.GetPageFromCache<CropTransformationPageModel>().SendActionToPageModel<CropTransformationPageModel>(model => { model.Reload(); }).PushPage();
						}
					}) },
                    new MenuItem { Section = " ", Title = "从手机相册选择", Command = new PageFactoryCommand(async () => {
						//go to crop avatar page
						var path = await GetImageUrl();
						if(path != string.Empty){
							AvatarController.GetInstance().ThumbnailUrl = path;
							PageFactory.GetPageFromCache<CropTransformationPageModel>().SendActionToPageModel<CropTransformationPageModel>(model => { model.Reload(); }).PushPage();
						}
					}) },
                    new MenuItem { Section = " ", Title = "返回", Command = new PageFactoryCommand(() => { PageFactory.GetPageFromCache<BackToProfilePageModel>().PushPage(animate: false); }) }
                };

                // All three items share the section " ", so the grouping yields a single group
                // holding them in their listed order.
                var sorted =
                from item in items
                group item by item.Section into itemGroup
                select new Grouping<string, MenuItem>(itemGroup.Key, itemGroup);

                MenuItems = new ObservableCollection<Grouping<string, MenuItem>>(sorted);
            }

            /// <summary>
            /// Assigned once, in the constructor.
            /// </summary>
            public ObservableCollection<Grouping<string, MenuItem>> MenuItems
            {
                get { return GetField<ObservableCollection<Grouping<string, MenuItem>>>(); }
                set { SetField(value); }
            }

            public ICommand OpenTransformationExampleCommand
            {
                get { return GetField<ICommand>(); }
                set { SetField(value); }
            }

            private async Task<string> GetImageUrl(){
                return await SelectPicture(null, null);
            }

            private async Task<string> GetPhotoUrl(){
                return await TakePicture(null, null);
            }

            /// <summary>
            /// Returns the captured photo's path, or an empty string if the capture throws
            /// TaskCanceledException or the file's path is null or empty.
            /// </summary>
            private async Task<string> TakePicture(object sender, EventArgs args){
                var path = string.Empty;

                var device = Resolver.Resolve<IDevice>();//findby interfaces
                var myapputil = Resolver.Resolve<IMyAppUtil>();
                var picker = device.MediaPicker;

                // Defaults to the front camera, with MaxPixelDimension set to 400.
                var config = new CameraMediaStorageOptions{
					DefaultCamera = CameraDevice.Front,
					MaxPixelDimension = 400
				};

                MediaFile file = null;
				try{
					file = await picker.TakePhotoAsync(config);
					if (!string.IsNullOrEmpty(file.Path)) {
						path = file.Path;
						return path;
					}
				}catch(TaskCanceledException){ 

				}
                path = string.Empty;
                return path;
            }

            /// <summary>
            /// Same flow as TakePicture, except that SelectPhotoAsync picks an existing photo and
            /// the same camera options are passed along.
            /// </summary>
            private async Task<string> SelectPicture(object sender, EventArgs args){
				var path = string.Empty;
				var device = Resolver.Resolve<IDevice>();//findby interfaces
				var myapputil = Resolver.Resolve<IMyAppUtil>();
				var picker = device.MediaPicker;

				var config = new CameraMediaStorageOptions{
					DefaultCamera = CameraDevice.Front,
					MaxPixelDimension = 400
				};

				MediaFile file = null;
				try{
					file = await picker.SelectPhotoAsync(config);
					if (!string.IsNullOrEmpty(file.Path)) {
						path = file.Path;
						return path;
					}
				}catch(TaskCanceledException){ 

				}
                path = string.Empty;
                return path;
			}
    }
}
