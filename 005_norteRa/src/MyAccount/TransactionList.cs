using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Collections.Specialized;

namespace norteRa.MyAccount
{
    public class TransactionRecord
    {
        public TransactionRecord()
        {
        }

        public YTransaction Transaction { get; set; }
        public String Name { get; set; }
        public String Subject { get; set; }
        public DateTime Date { get; set; }
        public String Type { get; set; }
    }


    /// <summary>
    /// A List does not raise change events by itself, so callers must call NotifyChanges after
    /// editing the contents.
    /// </summary>
    public class TransactionList : List<TransactionRecord>, INotifyCollectionChanged
    {
        public TransactionList()
        {

        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public void NotifyChanges()
        {
            // Sends a single Reset, which tells bound views to reload the whole list rather than
            // apply one change.
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
