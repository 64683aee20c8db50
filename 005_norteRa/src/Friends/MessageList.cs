/*
 * Holds messages in a plain list whose Add and Remove calls raise nothing; a single Reset event
 * goes out only when NotifyChanges is called after edits.
 */
using System.Collections.Generic;

using System.Collections.Specialized;

using fenmeRen.Controller;
using fenmeRen.Model;

namespace norteRa.Friends
{
    public class MessageList : List<fenmeRen.Model.YMessage>, INotifyCollectionChanged
    {
        public MessageList()
        {
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void NotifyChanges()
        {
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }


}
