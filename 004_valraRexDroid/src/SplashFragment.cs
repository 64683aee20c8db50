using Android.OS;
using Android.Views;
using Android.Widget;

namespace valraRex.Droid
{
    /// <summary>
    /// One page of the welcome carousel: it shows the drawable that FragStateSupport gives it.
    /// </summary>
    public class SplashFragment : Android.Support.V4.App.Fragment
    {
        int imageId;

        public void setImageId(int id)
        {
            imageId = id;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var imageView = new ImageView(Activity);
            imageView.SetImageResource(imageId);
            return imageView;
        }
    }
}
