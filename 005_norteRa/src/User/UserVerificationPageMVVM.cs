/*
 * Holds the verification page's state: the picked media files, the current user, and two flags
 * that raise change notifications when set.
 */
using System.Collections.Generic;
using fenmeRen.Model;
using XLabs.Data;
using XLabs.Platform.Services.Media;

namespace norteRa.User
{
    public class UserVerificationPageMVVM : ObservableObject
    {
        private bool isVerifyPage;
        private bool isBusy;

        /// <summary>
        /// A plain list with no change notifications, kept in the same order as the grid's
        /// children.
        /// </summary>
        public List<MediaFile> Bilds { get; set; } = new List<MediaFile>();

        public UserVerificationPageMVVM()
        {
        }

        public YUser user { get; set; }

        /// <summary>
        /// Set from the page constructor's bverify argument.
        /// </summary>
        public bool IsVerifyPage
        {
            get
            {
                return isVerifyPage;
            }
            set
            {
                isVerifyPage = value;
                NotifyPropertyChanged(() => IsVerifyPage);
            }
        }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                NotifyPropertyChanged(() => IsBusy);
            }
        }
    }
}
