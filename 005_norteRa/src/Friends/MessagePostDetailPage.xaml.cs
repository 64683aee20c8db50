/*
 * Shows one message on a page bound to a MessagePostDetailViewMode and lets the user delete it.
 * After the user confirms, it deletes through MessageController, choosing the sent or received
 * call by who sent the message. It then raises DeleteSucceeded with that message and pops itself
 * off the navigation stack.
 */
using System;
using Xamarin.Forms;
using fenmeRen.Model;
using fenmeRen.Controller;

namespace norteRa.Friends
{
    public partial class MessagePostDetailPage : ContentPage
    {
        public MessagePostDetailPage(YMessage message)
        {
			mvvm = new MessagePostDetailViewMode() { Errors = string.Empty };
            Title = "短信内容";
			mvvm.Message = message;

            InitializeComponent();
            // mvvm already holds the message when it becomes the binding context, so bindings read
            // it on their first pass.
            BindingContext = mvvm;
        }

		public MessagePostDetailViewMode mvvm
		{
			get;
			set;
		}


		// Fire an event to notify that the given message has been deleted:
		public delegate void MessageDeletionEventHandler(object sender, MessageDeletionEventArgs e);
		public event MessageDeletionEventHandler DeleteSucceeded;

		void OnDeleteSucceeded(MessageDeletionEventArgs eventArgs)
		{
			// Pass the event on up to the parent:
			if (DeleteSucceeded != null)
			{
				DeleteSucceeded(this, eventArgs);
			}
		}


		public async void OnDeleteButtonClicked(object sender, EventArgs args)
        {
			bool answer = await DisplayAlert("确认", "您真要删除此消息?", "Yes", "No");

			if  (answer) {
				// A message the current user sent goes through DeleteMySentMessage; any other goes
				// through DeleteMyReceivedMessage.
				if (mvvm.Message.FromUserId == fenmeRen.Controller.SessionController.GetInstance().CurrentUser.Id) {
					await fenmeRen.Controller.MessageController.GetInstance().DeleteMySentMessage(mvvm.Message.Id);
				}
				else{
					await fenmeRen.Controller.MessageController.GetInstance().DeleteMyReceivedMessage(mvvm.Message.Id);
				}
				MessageDeletionEventArgs deletionArgs = new MessageDeletionEventArgs()
				{
					MessageDeleted = mvvm.Message,

				};

				// Trigger the event here...
				OnDeleteSucceeded(deletionArgs);
				// The event is raised synchronously just before this pop, so subscribers have
				// already handled it when the page leaves.
				await Navigation.PopAsync();
			}

        }


        public async void OnCancelButtonClicked(object sender, EventArgs args)
        {
           
        }

    }
}
