/*
 * Lists the messages exchanged with one friend, either fetched on construction or passed in as a
 * ready list. Fetches go through MessageController in pages of 20, keyed by the current user's id
 * and the friend's id. Paging depends on two flags: lastVisible, kept by the list's appearing and
 * disappearing events, and hasMore, set by LoadMore. An upward swipe loads the next page only when
 * both are true. Tapping a row or pressing its delete button opens MessagePostDetailPage, whose
 * DeleteSucceeded event removes the deleted message from this list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Conn = XLabs.Ioc;
using fenmeRen.Model;
using fenmeRen.Controller;
using XLabs.Forms.Controls;
using System.Windows.Input;
using MR.Gestures;

namespace norteRa.Friends
{
    public partial class MessagePostPage : Xamarin.Forms.ContentPage
	{
        /// <summary>
        /// True while the last row of MyMessageList is on screen.
        /// </summary>
        private bool lastVisible = false;
        public MessagePostPage(YFriend friend)
		{
			Title = "我的短信 - from " + friend.Name;
            Friend = friend;
			MyMessageList = new MessageList();
			
			InitializeComponent();

			ViewFriendsCommand = new Command<string>((t) => ShowFriends(t));
			BindingContext = this;
			listView.ItemAppearing += OnItemAppearing;
			listView.ItemDisappearing += OnItemDisappearing;
			category = "system";
			me = SessionController.GetInstance().CurrentUser;
			// The handlers are attached and me is set before the first load, which reads me.Id.
			LoadMyFriendMessages(null, null); 
		}

		public MessagePostPage(List<YMessage> messages)
        {
            MyMessageList = new MessageList();

            InitializeComponent();

            ViewFriendsCommand = new Command<string>((t) => ShowFriends(t));
            BindingContext = this;
            listView.ItemAppearing += OnItemAppearing;
            listView.ItemDisappearing += OnItemDisappearing;
            category = "system";
            me = SessionController.GetInstance().CurrentUser;
            // Shows the given messages without fetching.
            LoadData(messages);
        }

		public MessageList MyMessageList { get; set; }
		public string category { get; set; }
		public YFriend Friend { get; set; }
		public ICommand ViewFriendsCommand { get; set; }

		/// <summary>
		/// The names invite, recommend, search and system push a MyFriendPage for that view.
		/// searchconsultant instead reloads this page with category set to search. Any other name
		/// does nothing.
		/// </summary>
		public void ShowFriends(string viewname)
		{
			if (viewname == "invite")
			{
				Navigation.PushAsync(new MyFriendPage("invite"));
			}
			else if (viewname == "searchconsultant")
			{
				category = "search";
				// LoadMore only pages when category is system, so after this an upward swipe adds
				// nothing.
				LoadMyFriendMessages(null, null);  
			} else if (viewname == "recommend")
			{
				Navigation.PushAsync(new MyFriendPage("recommend"));
			} else if (viewname == "search")
			{
				Navigation.PushAsync(new MyFriendPage("search"));
			} else if (viewname == "system") {
                category = "system"; 
                Navigation.PushAsync(new MyFriendPage("system"));
            }

		}


		public async void LoadData(List<YMessage> messages)
		{
			try
			{
	            MyMessageList.Clear();
                foreach (var m in messages)
                {
                    MyMessageList.Add(m);
                }


                MyMessageList.NotifyChanges();
			}
			catch (Exception e)
			{

			}

		}


        YUser me;

		public async void LoadMyFriendMessages(object sender, EventArgs args)
		{

			try
			{
				// The friend is whichever side of the Friend record is not the current user: with
				// current user 5 and a record from 9 to 5, friendId is 9.
				int friendId = SessionController.GetInstance().CurrentUser.Id == Friend.ToUserId ? Friend.FromUserId : Friend.ToUserId;

				List<YMessage> messages = await MessageController.GetInstance().GetMyReceivedMessageFromFriend(me.Id, friendId, 0, 20);
				// The list is cleared once the fetch succeeds, so a failed one leaves it as it was.
				MyMessageList.Clear();
                foreach ( YMessage m in messages)
                {
					MyMessageList.Add(m);
                }
                MyMessageList.NotifyChanges();
            }
            catch (Exception e)
            {

            }
		}

		public async void ItemTapped(object sender, EventArgs args)
        {
			try
			{
				// SelectedItem is cast to YMessage; if anything here throws, the catch leaves the
				// page where it is.
				YMessage activeMessage = (YMessage)listView.SelectedItem;
				MessagePostDetailPage msgpage = new MessagePostDetailPage(activeMessage);
				msgpage.DeleteSucceeded += HandleMessageDeletion;
				Navigation.PushAsync(msgpage);


			}
            catch (Exception e)
            {
            }

        }


        /// <summary>
        /// Removes the deleted message from the shown list by object; this handler is subscribed on
        /// each detail page this page opens.
        /// </summary>
        private void HandleMessageDeletion(object sender, MessageDeletionEventArgs eventArgs)
        {
            MyMessageList.Remove(eventArgs.MessageDeleted);
            MyMessageList.NotifyChanges();
        }

        private void Cell_Swiped(object sender, SwipeEventArgs e)
        {
            if ((e.Direction == Direction.Up) && lastVisible && hasMore)
            {
                LoadMore();
            }
        }

        /// <summary>
        /// Starts as true; LoadMore clears it on a short page.
        /// </summary>
        private bool hasMore = true;
        private async void LoadMore()
        {

            try
            {
                if (category == "system")
                {
                    // The next page of the messages from this friend, from the rows already shown;
                    // a short page means there are no more.
                    int friendId = me.Id == Friend.ToUserId ? Friend.FromUserId : Friend.ToUserId;
                    // The offset is the number of rows already shown: with 20 rows, the request
                    // asks for 20 more starting at 20.
                    List<YMessage> messages = await MessageController.GetInstance().GetMyReceivedMessageFromFriend(me.Id, friendId, MyMessageList.Count, 20);
					foreach (YMessage m in messages)
                    {
						MyMessageList.Add(m);
                    }
                    // For example, a page of 7 rows sets hasMore to false, and later swipes stop
                    // loading.
                    hasMore = messages.Count >= 20;
                }


                MyMessageList.NotifyChanges();
            }
            catch (Exception e)
            {
            }
        }

        private async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
		{
            try
            {
                YMessage message = (YMessage)e.Item;
                if (MyMessageList.Count < 1)
                    return;
                // The appearing item is compared with the current last element, so after a load or
                // a removal the flag follows whatever row is last now.
                if (message == MyMessageList[MyMessageList.Count - 1])
                {
                    lastVisible = true;
                }
            }
            catch (Exception e1)
            {
            }
		}

		private async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
		{
            try
            {
                YMessage message = (YMessage)e.Item;
                if (MyMessageList.Count < 1)
                    return;
                if (message == MyMessageList[MyMessageList.Count - 1])
                {
                    // Once the last row leaves the screen, swipe loading is disabled until it
                    // appears again.
                    lastVisible = false;
                }
            }
            catch (Exception e1)
            {
            }
		}


        private void Delete(object sender, EventArgs args)
        {
            // The row's button carries its message in CommandParameter; the deletion itself
            // happens on the detail page after its confirmation.
            Xamarin.Forms.Button button = (Xamarin.Forms.Button)sender;
            YMessage activeMessage = (YMessage) button.CommandParameter;
            MessagePostDetailPage msgpage = new MessagePostDetailPage(activeMessage);
			msgpage.DeleteSucceeded += HandleMessageDeletion;
            Navigation.PushAsync(msgpage);
        }




	}
}
