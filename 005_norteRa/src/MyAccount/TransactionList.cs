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

        /// <summary>
        /// What the row shows: the kind of movement, its icon, the signed amount and the other
        /// party.
        /// </summary>
        public String TransactInOut { get; set; }
        public String ImageSource { get; set; }
        public String AmountText { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// Money that came into this account: its amount is shown with "+".
        /// </summary>
        public bool IsReceipt()
        {
            return AmountText != null && AmountText.StartsWith("+");
        }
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
