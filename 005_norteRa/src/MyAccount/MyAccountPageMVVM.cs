/*
 * Holds the state shown on the account page: consultant and availability flags, a busy flag, the
 * balance text and a status label. Each property setter writes its backing field and then raises a
 * change notification from the ObservableObject base, so bound views refresh. The public fields
 * can also be written directly, which changes the value without any notification.
 */
using XLabs.Data;

namespace norteRa.MyAccount
{
    public class MyAccountPageMVVM : ObservableObject
    {
        public bool isConsultant = false;
        public bool isAvailable = false;
        private bool _isBusy = false;
        /// <summary>
        /// Balance is kept as display text starting at "0", not as a number.
        /// </summary>
        public string currentBalance = "0";
        public string statusLabel = "导师设置空闲";

        public MyAccountPageMVVM()
        {
        }

        public string StatusLabel
        {
            get { return statusLabel; }
            set
            {
                statusLabel = value;
                NotifyPropertyChanged(() => this.StatusLabel);
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged(() => this.IsBusy);
            }
        }

       

        public string CurrentBalance
        {
            get { return currentBalance; }
            set
            {
                currentBalance = value;
                NotifyPropertyChanged(() => this.CurrentBalance);
            }
        }

        public bool IsConsultant
        {
            get { return isConsultant; }
            set
            {
                isConsultant = value;
                NotifyPropertyChanged(() => this.IsConsultant);
            }
        }

        public bool IsAvailable
        {
            get { return isAvailable; }
            set
            {
                isAvailable = value;
                NotifyPropertyChanged(() => this.IsAvailable);
            }
        }
    }
}
