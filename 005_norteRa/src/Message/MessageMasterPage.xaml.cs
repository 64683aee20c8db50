/*
 * Acts as the master pane of a master-detail message view. Its table binds to the page itself, so
 * ViewMessagesCommand receives a category string and asks the owning master-detail page to open
 * the matching detail page.
 */
using System;
using System.Windows.Input;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using fenmeRen.Config;
using fenmeRen.Controller;   
using fenmeRen.Model;

namespace norteRa.Message
{
	public partial class MessageMasterPage : ContentPage
	{
		MessageMasterDetailPage mdpage;

		public MessageMasterPage(MessageMasterDetailPage mdpage)
		{
            Title = "消息";

			this.mdpage = mdpage;
			this.ViewMessagesCommand = new Command<string>((t) => NavigateToMessages(t));

			InitializeComponent();

        // This runs after InitializeComponent because tableView exists only once the XAML has
        // loaded.
        this.tableView.BindingContext = this;

      }

      public ICommand ViewMessagesCommand
      {
         get;
         set;
      }

      public async void NavigateToMessages(string msgcategory)
		{
         await this.mdpage.OpenDetailPage(msgcategory);
      }
      public async void SearchMessages(object sender,EventArgs args)
	   {
      }
   }
}
