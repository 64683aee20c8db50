/*
 * Collects a friend's first name, last name and email through a bound view model, checks that all
 * three are filled, and sends a referral invitation from the current session user through
 * FriendController. FriendInviteViewMode holds the form state and raises change notifications so
 * the XAML bindings refresh. FriendInvitePage creates that view model, loads its XAML and then
 * binds to it. On submit, validation sets IsFormValid and Errors, and only valid input reaches the
 * send, with IsBusy raised around the awaited call. A result other than -1 shows a confirmation
 * and leaves the page, while -1 shows a retry alert and keeps the form open.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen.Model;
using fenmeRen.Controller;

namespace norteRa.Friends
{	
    /// <summary>
    /// View model for the invite form; each wrapping property stores its value and then calls
    /// NotifyPropertyChanged with a lambda naming itself.
    /// </summary>
    public class FriendInviteViewMode : XLabs.Data.ObservableObject
    {
        public FriendInviteViewMode() { }
        
        /// <summary>
        /// Writing this lower-case property directly stores the value without notifying bindings;
        /// IsFormValid wraps it and does notify.
        /// </summary>
        public bool isFormValid { get; set; }
        public YFriend Friend { get; set; }
        public string errors { get; set; }
        public Command TapPictureCommand { get; set; }

        private bool _isBusy;

        /// <summary>
        /// Default button label, readable through Action; changing the field directly skips the
        /// notification the Action setter raises.
        /// </summary>
        public string action = "发出邀请";

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged(() => IsBusy);
            }
        }

        public bool IsFormValid
        {
            get { return isFormValid; }
            set
            {
                isFormValid = value;
                NotifyPropertyChanged(() => IsFormValid);
            }
        }

        public string Errors
        {
            get { return errors; }
            set
            {
                errors = value;
                NotifyPropertyChanged(() => Errors);
            }
        }
        public string Action
        {
            get { return action; }
            set
            {
                action = value;
                NotifyPropertyChanged(() => Action);
            }
        }

        public void NotifyQuestionUpdated()
        {
        }
     
    }

    public partial class FriendInvitePage : ContentPage
	{
        public FriendInviteViewMode mvvm { get; set; }
        public event EventHandler SendSucceeded;
        public event EventHandler SendFailed;

        public FriendInvitePage () 
		{		  	
            // Friend starts as an empty YFriend, so the bindings and the submit handler always
            // have an object whose name and email properties can be read.
            mvvm = new FriendInviteViewMode()
            {
                IsFormValid = false,
                Errors = string.Empty,
                Friend = new YFriend(),
                IsBusy = false
            };

            Title = "邀请好友";

            InitializeComponent();

            // BindingContext is set after InitializeComponent, so the XAML bindings resolve
            // against this view model.
            BindingContext = mvvm;	
		}

        void OnSendSucceeded()
        {
            // With no subscribers the event is null, and the call is skipped.
            if (this.SendSucceeded != null)
            {
                SendSucceeded(this, EventArgs.Empty);
            }
        }

        void OnSendFailed()
        {
            if (this.SendFailed != null)
            {
                SendFailed(this, EventArgs.Empty);
            }
        }

        public async void OnSubmitButtonClicked(object sender, EventArgs args)
        {
            // The friend's names and email are checked before anything is sent.
            mvvm.IsFormValid = ValidateInput(mvvm.Friend.FirstName, mvvm.Friend.LastName, mvvm.Friend.Email);
            // A valid submit clears any earlier message, so a corrected retry removes the old
            // error text.
            mvvm.Errors = mvvm.IsFormValid ? string.Empty : "请填写好友的名、姓和邮箱";
            if (!mvvm.IsFormValid)
            {
                return;
            }
            // The busy flag is raised only after validation passes and is lowered as soon as the
            // send call returns.
            mvvm.IsBusy = true;
            
            // The inviter's full name is built from the session user's first and last name and
            // stored on the referral.
            string fullName = SolnenexUtil.FullName(SessionController.GetInstance().CurrentUser.FirstName, SessionController.GetInstance().CurrentUser.LastName);
            Referral referral = new Referral();
            referral.UserId = SessionController.GetInstance().CurrentUser.Id;
            referral.ToFriendEmail = mvvm .Friend.Email;
            referral.FirstName = mvvm.Friend.FirstName;
            referral.LastName = mvvm.Friend.LastName;
            referral.CreatedDate = DateTime.UtcNow;
            referral.FullName = fullName;
            int ret = await FriendController.GetInstance().SendInviteToFriend(referral);
            mvvm.IsBusy = false;
            // Only -1 counts as failure; any other value, such as 0 or a positive id, is treated
            // as sent.
            if (ret != -1)
            {
                await this.DisplayAlert(string.Empty, "好友邀请已发", "OK");
                await this.Navigation.PopAsync();
            }
            else
            {
                await this.DisplayAlert("Failed", "Please try again", "OK");
            }
        
        }

        
        bool ValidateInput(string firstName, string lastName, string email)
        {
            // IsNullOrEmpty rejects null and "" only, so a whitespace value such as " " passes
            // validation.
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) ||string.IsNullOrEmpty(email))
            {
                return false;
            }

            return true;
        }
        

        public async void OnCancelButtonClicked(object sender, EventArgs args)
        {

        }

      
    }
}
