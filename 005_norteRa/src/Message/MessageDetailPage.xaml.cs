/*
 * Shows a list of messages for one category at a time and binds the page to itself. The item
 * appearing and disappearing handlers track whether the last loaded message is on screen. A right
 * swipe on a cell while it is, and while Messages.hasMore is set, asks Messages for another batch
 * in the current category. Choosing a tab or searching clears the list, sets the static category
 * and reloads with an empty filter or the search box text. Deleting asks for confirmation, deletes
 * through MessageController, then removes the item from the list and notifies.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using fenmeRen;
using fenmeRen.Model;
using fenmeRen.Controller;


namespace norteRa.Message
{
    public partial class MessageDetailPage : ContentPage
    {
        /// <summary>
        /// True while the final item of Messages is displayed. OnItemAppearing and
        /// OnItemDisappearing set it, and Cell_Swiped reads it.
        /// </summary>
        private bool lastVisible;
        private bool hasMore = true;
        private Command loadMoreCommand;

        public MessageList Messages
        {
            get; set;
        }
        /// <summary>
        /// Static, so it is shared by every instance. Each constructor resets it to "system", which
        /// also changes it for any page that already exists. The values set here are "system",
        /// "event", "consultant", "friend" and "search".
        /// </summary>
        public static string category { get; set; }
        public Command LoadMoreCommand
        {
            get { return loadMoreCommand; }
        }
        public MessageDetailPage()
        {
            this.Title = "Messages";

            this.Messages = new MessageList();
            MessageDetailPage.category = "system";
            // listView is created by InitializeComponent, so the handlers below can only be
            // attached after this call.
            InitializeComponent();

            listView.ItemAppearing += OnItemAppearing;
            listView.ItemDisappearing += OnItemDisappearing;

            listView.ItemTapped += (sender, e) =>
            {
                var m = e.Item as YMessage;
            };

            this.BindingContext = this;

            // The first load is not awaited, so the constructor returns before it finishes.
            Messages.LoadMore(category, string.Empty);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        /// <summary>
        /// Nothing is deleted for a user who is not signed in. The button's CommandParameter must
        /// be a YMessage or the cast throws. The controller delete is awaited before the local
        /// removal, so if it throws, the item stays in the list.
        /// </summary>
        public async void DeleteMessage(object sender, EventArgs args)
        {
            if (SessionController.GetInstance().CurrentUser == null)
            {
                await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);
                return;
            }

            var btn = (Button)sender;
            var m = (YMessage)btn.CommandParameter;
            var confirmed = await DisplayAlert("确认", "确实要删除消息?", "Yes", "No");
            if (confirmed)
            {
                await MessageController.GetInstance().DeleteMessage(m);
                this.Messages.Remove(m);
                this.Messages.NotifyChanges();
            }
        }

        /// <summary>
        /// Works like DeleteMessage but with no sign-in check, and it takes the message directly
        /// instead of reading it from a button.
        /// </summary>
        public async void deleteMessageById(YMessage ym)
        {
            var confirmed = await DisplayAlert("确认", "确实要删除消息?", "Yes", "No");
            if (confirmed)
            {
                await MessageController.GetInstance().DeleteMessage(ym);
                this.Messages.Remove(ym);
                this.Messages.NotifyChanges();
            }
        }

        /// <summary>
        /// Opens the message from listView.SelectedItem rather than from sender. PushAsync is not
        /// awaited.
        /// </summary>
        public void MessageTapped(object sender, EventArgs args)
        {
            var m = (YMessage)listView.SelectedItem;
            var page = new MessageDisplayPage(m);
            page.Title = m.Title;
            this.Navigation.PushAsync(page);

        }

        /// <summary>
        /// Loads more only on a right swipe, while the last item is visible and Messages.hasMore is
        /// true, all three together.
        /// </summary>
        async void Cell_Swiped(object sender, MR.Gestures.SwipeEventArgs e)
        {
            if (e.Direction == MR.Gestures.Direction.Right && this.lastVisible && this.Messages.hasMore)
                await Messages.LoadMore(category, string.Empty);
        }

        /// <summary>
        /// The early return on an empty list keeps the index Count - 1 from becoming -1. Only the
        /// item equal (by ==) to the current last message sets the flag.
        /// </summary>
        async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
        {
            var m = (YMessage)e.Item;
            if (Messages.Count < 1)
                return;

            if (m == Messages[Messages.Count - 1])
            {
                this.lastVisible = true;
            }
        }

        /// <summary>
        /// Mirrors OnItemAppearing: the flag clears only when the current last item scrolls away.
        /// </summary>
        async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
        {
            var m = (YMessage)e.Item;
            if (Messages.Count < 1)
                return;

            if (m == Messages[Messages.Count - 1])
            {
                this.lastVisible = false;
            }
        }

        /// <summary>
        /// Tab colours are left as they were. Later swipe loads use category "search" with an empty
        /// filter string.
        /// </summary>
        public async void SearchMessages(object sender, EventArgs args)
        {
            category = "search";
            this.headerLabel.Text = "搜索消息";
            this.Messages.Clear();
            await Messages.LoadMore(category, searchText.Text);
        }

        public async void SwitchCategory(object sender, EventArgs args)
        {
            var btn = (Button)sender;
            var tab = (string)btn.CommandParameter;
            // Mentor ("consultant") and friend tabs need sign-in. On this early return, category,
            // the list and tab colours are left unchanged.
            if ((tab == "consultant" || tab == "friend") && SessionController.GetInstance().CurrentUser == null)
            {
                await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);

                return;
            }

            // Colours are updated only after the awaited load completes.
            category = tab;
            this.headerLabel.Text = btn.Text + "消息";
            this.Messages.Clear();
            await Messages.LoadMore(category, string.Empty);

            setTabBackgroundColor(category);


        }

        /// <summary>
        /// Highlights at most one of the four tabs, the one whose key equals category. For example,
        /// "event" makes categoryTab2 blue with white text and the other three light grey with blue
        /// text. "search" or any other value leaves all four unhighlighted.
        /// </summary>
        private void setTabBackgroundColor(string category)
        {
            var white = Xamarin.Forms.Color.FromHex("#F0F0F0");
            var blue = Xamarin.Forms.Color.FromHex("#00A1E9");

            if (category == "system")
            {
                categoryTab1.BackgroundColor = blue;
                categoryTab1.TextColor = Xamarin.Forms.Color.White;
            }
            else
            {
                categoryTab1.BackgroundColor = white;
                categoryTab1.TextColor = blue;
            }

            if (category == "event")
            {
                categoryTab2.BackgroundColor = blue;
                categoryTab2.TextColor = Xamarin.Forms.Color.White;
            }
            else
            {
                categoryTab2.BackgroundColor = white;
                categoryTab2.TextColor = blue;
            }

            if (category == "consultant")
            {
                categoryTab3.BackgroundColor = blue;
                categoryTab3.TextColor = Xamarin.Forms.Color.White;
            }
            else
            {
                categoryTab3.BackgroundColor = white;
                categoryTab3.TextColor = blue;
            }

            if (category == "friend")
            {
                categoryTab4.BackgroundColor = blue;
                categoryTab4.TextColor = Xamarin.Forms.Color.White;
            }
            else
            {
                categoryTab4.BackgroundColor = white;
                categoryTab4.TextColor = blue;
            }
        }
    }
}
