/*
 * Holds messages that grow one page at a time from the message controller, and raises a Reset
 * collection-change notification so bound views refresh. LoadMore runs a category query, or a text
 * search when the category is "search". The current Count is the offset, so repeated calls walk
 * through the pages in order. hasMore records whether the last page came back full.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Specialized;

using fenmeRen.Config;
using fenmeRen.Controller;   
using fenmeRen.Model;

namespace norteRa.Message
{
    public class MessageList : List<YMessage>, INotifyCollectionChanged
    {
        public Boolean hasMore;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public MessageList()
        {

        }

        public async Task LoadMore(string category, string searchtext = "")
        {
            List<YMessage> msgs = new List<YMessage>();
            // Count is the offset, so each call asks for the page after the items already held.
            // Example: with 20 loaded and PageSize 20, the fetch starts at item 20.
            if (category != "search")
                msgs = await fenmeRen.Controller.MessageController.GetInstance().GetMyMessagesByCategory(category, Count, AppConfig.PageSize);
            else
                msgs = await fenmeRen.Controller.MessageController.GetInstance().SearchMyMessages(searchtext, Count, AppConfig.PageSize);

            if (msgs != null)
            {
                this.AddRange(msgs);
                // A full page means more may follow, and a shorter page ends paging. If msgs is
                // null, hasMore keeps its previous value.
                if (msgs.Count >= AppConfig.PageSize)
                    this.hasMore = true;
                else
                    this.hasMore = false;
            }
            if (CollectionChanged != null)
            {
                // The Reset is raised even when nothing was added.
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void NotifyChanges()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }
}
