/*
 * Describes a purchase receipt: points bought, transaction id, token and purchase time.
 */
using System;

namespace fenmeRen.Model
{
    public class YReceipt
    {
        public YReceipt()
        {
        }

        public Int32 Points { get; set; }

        public Int32 TransactionId { get; set; }

        public string Token { get; set; }

        public DateTime PurchaseDt { get; set; }

    }
}
