/*
 * A consultant list whose ordinary List edits raise no event; calling NotifyChanges after a batch
 * sends one Reset so bound views reload everything.
 */
using fenmeRen.Model;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace norteRa.Consultants
{
    public class ConsultantList : List<YConsultant>, INotifyCollectionChanged
    {
        public ConsultantList() : base() { }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public void NotifyChanges()
        {
            var changed = CollectionChanged;
            if (changed != null)
                changed(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
