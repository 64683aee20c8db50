/*
 * Wraps a single user model, Me, as a view model for binding.
 */
using Xamarin.Forms;
using fenmeRen.Controller;


namespace norteRa.MyAccount
{
    public class MyProfilePageMVVM
    {
        public MyProfilePageMVVM()
        {
        }

		public fenmeRen.Model.YUser Me { get; set; }
    }
}
