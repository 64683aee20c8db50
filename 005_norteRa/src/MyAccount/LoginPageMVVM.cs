/*
 * Holds the login form's name and password, both starting empty, plus a busy flag; only IsBusy
 * raises a property-change notification when set.
 */
using Xamarin.Forms;
using XLabs.Data;

namespace norteRa.MyAccount
{
    public class LoginPageMVVM : ObservableObject
    {
        public string LoginName
        {
            get;
            set;
        } = string.Empty;

        public string Password
        {
            get;
            set;
        } = string.Empty;

		bool _isBusy;
        public LoginPageMVVM()
        {
			
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged(() => IsBusy);
            }
        }
    }
}
