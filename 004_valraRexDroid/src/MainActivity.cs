using Android.App;
using Android.OS;
using Xamarin.Forms.Platform.Android;

// The device that App's container hands out (IDevice), found through DependencyService.
[assembly: Xamarin.Forms.Dependency(typeof(XLabs.Platform.Device.AndroidDevice))]
namespace valraRex.Droid
{
    /// <summary>
    /// The Forms head that SplashScreen starts: it gives Xamarin.Forms its platform and loads the shared App.
    /// </summary>
    [Activity(Label = "valraRex")]
    public class MainActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Forms.Init(this, bundle);
            LoadApplication(new App());
        }
    }
}
