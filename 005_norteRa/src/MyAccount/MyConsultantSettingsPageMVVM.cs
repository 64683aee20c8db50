/*
 * Holds consultant-settings state for data binding. Each property setter writes its backing field
 * and then raises a change notification, naming the property through a lambda, so bound views
 * refresh.
 */
using fenmeRen;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using XLabs.Data;

namespace norteRa.MyAccount
{
    public class MyConsultantSettingsPageMVVM : ObservableObject
    {
        /// <summary>
        /// Assigning these public fields directly skips the change notification, because only the
        /// property setters raise it.
        /// </summary>
        public bool isConsultant = false;
        public bool isAvailable = false;
        private bool _isBusy = false;
        /// <summary>
        /// The balance is kept as text and starts as "0".
        /// </summary>
        public string currentBalance = "0";
        /// <summary>
        /// This initial status text is what StatusLabel returns until it is set.
        /// </summary>
        public string statusLabel = "导师设置空闲";

        public string StatusLabel
        {
            get { return statusLabel; }
            // The setter does not compare old and new values, so it notifies on every assignment,
            // including an unchanged one.
            set{
                statusLabel = value;
                NotifyPropertyChanged (() => StatusLabel);
            }
        }

        public bool IsBusy {
            get {
                return _isBusy;
            }
            set {
                _isBusy = value;
                NotifyPropertyChanged (() => IsBusy);
            }
        }

        public string CurrentBalance
        {
            get { return currentBalance; }
            set
            {
                currentBalance = value;
                NotifyPropertyChanged (() => CurrentBalance);
            }
        }
        public bool IsConsultant
        {
            get { return isConsultant; }
            set
            {
                isConsultant = value;
                NotifyPropertyChanged (() => IsConsultant);
            }
        }
        public bool IsAvailable
        {
            get { return isAvailable; }
            set
            {
                isAvailable = value;
                NotifyPropertyChanged (() => IsAvailable);
            }
        }
    }
}
