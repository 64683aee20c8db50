/*
 * Shows a page for writing a message to a friend and sending it. The constructor builds a YNote
 * addressed to the other side of the friend record, with placeholder detail text, and binds the
 * view to it through MessageViewMode. The submit handler rejects a note whose detail still equals
 * that placeholder, sends it through MessageController, shows an alert, then raises SendSucceeded.
 * Cancel raises SendSucceeded as well. FriendList is a list of friends that tells bound views to
 * reload only when NotifyChanges is called.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using XLabs.Forms;
using XLabs.Ioc;
using XLabs.Platform.Services.Media;
using XLabs.Forms.Controls;
using XLabs;
using XLabs.Data;
using fenmeRen.Model;
using fenmeRen.Controller;
using Xamarin.Forms.Xaml;

namespace norteRa.Friends{
    /// <summary>
    /// Message view mode.
    /// </summary>
    public class MessageViewMode : ObservableObject
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public YNote Message { get; set; }

        public bool isShowPictures { get; set; }

        /// <summary>
        /// Setting this property raises a change notification so bound views update; writing the
        /// public backing field directly raises none.
        /// </summary>
        public bool IsShowPictures {
            get { return isShowPictures; }
            set { isShowPictures = value; NotifyPropertyChanged(() => IsShowPictures); }
        }



        //-------error handling--------

        public string errors { get; set; }

        /// <summary>
        /// Holds the validation text shown to the user; an empty string means the last submit
        /// passed validation.
        /// </summary>
        public string Errors
        {
            get
            {
                return errors;
            }

            set
            {
                errors = value;
                NotifyPropertyChanged(() => Errors);
            }
        }

        /// <summary>
        /// Gets or sets the tap picture command.
        /// </summary>
        /// <value>The tap picture command.</value>
        public Command TapPictureCommand { get; set; }

        /// <summary>
        /// Notifies the question updated.
        /// </summary>
        public void NotifyQuestionUpdated()
        {
        }
    }

    ///////////////////////////////////////////////////////
    public partial class MessagePage : ContentPage
    {

        /// <summary>
        /// Serves as the page's BindingContext, so the view reads and edits Message through it.
        /// </summary>
        public MessageViewMode mvvm { get; set;}
        public event EventHandler SendSucceeded;
        public event EventHandler SendFailed;

        /// <summary>
        /// Raises the event only when a handler is attached, so a page with no subscribers does
        /// nothing here.
        /// </summary>
        void OnSendSucceeded(){
            if (SendSucceeded != null) {
                SendSucceeded (this, EventArgs.Empty);
            }
        }

        void OnSendFailed(){
            if (SendFailed != null) {
                SendFailed (this, EventArgs.Empty);
            }
        }

		public MessagePage (YFriend friend)
		{
            mvvm = new MessageViewMode { IsShowPictures = false,Errors = string.Empty};
           
            this.Title = "消息发送";

            // sender and receiver
            var receiver = SessionController.GetInstance().CurrentUser.Id == friend.ToUserId ? friend.FromUserId : friend.ToUserId;

            // The receiver is whichever id in the friend record is not the current user: with
            // current user 7 and a record From 3 To 7, ToUserId becomes 3; otherwise the record's
            // ToUserId is used.
            mvvm.Message = new YNote {
                Category = "friend",
                Detail = "详细内容",
                FromUserId = SessionController.GetInstance().CurrentUser.Id,
                ToUserId = receiver, 
                ToUserName = friend.NickName,
                ReceiverStatus = 3
            };

			// BindingContext is set after the XAML is loaded, so the controls it creates bind to
			// mvvm.
			InitializeComponent ();

			this.BindingContext = mvvm;
		}

        public async void OnSubmitButtonClicked(Object sender, EventArgs args){
            // A detail still equal to the placeholder set in the constructor counts as blank and
            // stops the send.
            this.mvvm.Errors = mvvm.Message.Detail == "详细内容" ? "Content can not be blank." : string.Empty;
            if (!string.IsNullOrEmpty (this.mvvm.Errors)) {
                return;
            }
            var result = await MessageController.GetInstance().SendMessage(mvvm.Message);
            await DisplayAlert ("成功", "消息已经发送", "OK");
            // Raised only after the alert is dismissed.
            OnSendSucceeded ();
        }

        public void OnCancelButtonClicked(Object sender, EventArgs args){
            // Cancel raises the same event as a successful send, so subscribers handle both the
            // same way.
            OnSendSucceeded ();
        }
	}
    ////////////////////////////////////////////////////



    /// <summary>
    /// Friend list.
    /// </summary>
    public class FriendList:List<YFriend>,System.Collections.Specialized.INotifyCollectionChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FriendList"/> class.
        /// </summary>
        public FriendList()
        {
        }

        /// <summary>
        /// Occurs when collection changed.
        /// </summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Notifies the changes.
        /// </summary>
        public void NotifyChanges(){
            // Reset tells listeners to reload the whole list; adding or removing items through
            // List raises nothing, so callers must call this after changing the list.
            if (CollectionChanged != null) {
                CollectionChanged (this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs (System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }
    }

}
