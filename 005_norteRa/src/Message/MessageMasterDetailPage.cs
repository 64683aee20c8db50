/*
 * Builds a master-detail container with a MessageMasterPage, which receives this container, as the
 * master and a new MessageDetailPage as the detail. The master pane is opened on creation. On
 * platforms other than iOS, tapping the detail content opens it again.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;

namespace norteRa.Message
{
    public class MessageMasterDetailPage : MasterDetailPage
    {
        MessageMasterPage masterPage;
        MessageDetailPage detailPage;
        /// <summary>
        /// The keys match the category strings used by MessageDetailPage and map them to Chinese
        /// labels.
        /// </summary>
        Dictionary<string, string> categoryNames = new Dictionary<string, string>();
        private string currentPageName;
        public MessageMasterDetailPage()
        {
            categoryNames["system"] = "系统";
            categoryNames["consultant"] = "导师";
            categoryNames["event"] = "活动";
            categoryNames["friend"] = "朋友";

            this.Title = "消息";

            masterPage = new MessageMasterPage(this);

            this.Master = masterPage;
            detailPage = new MessageDetailPage();
            this.Detail = detailPage;
            Detail.BindingContext = detailPage;

            // On iOS no tap recognizer is added, so tapping the detail content does not reopen the
            // master there.
            if (Device.OS != TargetPlatform.iOS)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, args) =>
                        {
                            IsPresented = true;
                        };
                detailPage.Content.BackgroundColor = Color.Transparent;
                detailPage.Content.GestureRecognizers.Add(tap);
            }
            IsPresented = true;
        }


        public async Task OpenDetailPage(String msgcategory)
        {
        }
    }
}
