/*
 * Holds one account transaction: amount, parties, date, duration, description and type codes, with
 * FromUserId and ToUserId as nullable views of StudentId and ConsultantId.
 */
using System;

namespace fenmeRen.Model
{
    public class YTransaction
    {
		public YTransaction()
		{
		}

        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a string, while the user Ids here are ints.
        /// </summary>
        public string AccountId
        {
            get;
            set;
        }

        public int StudentId
        {
            get;
            set;
        }

        public int ConsultantId
        {
            get;
            set;
        }

        public float Amount
        {
            get;
            set;
        }

        public Nullable<DateTime> TransactionDate
        {
            get;
            set;
        }

        public Nullable<long> TotalTimeInMinutes
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Text kind of the entry; RestfulUserDao.GetMyTransactions sets it to "deduct" alongside
        /// TransactionType 4.
        /// </summary>
        public string DeductAddType
        {
            get;
            set;
        }

        public Nullable<int> TransactionType
        {
            get;
            set;
        }

        public Nullable<int> ServiceType
        {
            get;
            set;
        }

        public Nullable<int> ChatLogId
        {
            get;
            set;
        }

        public Nullable<int> FromUserId
        {
            get { return this.StudentId; }
            // Null is ignored and StudentId stays as it was; the getter never returns null.
            set { if (value != null) this.StudentId = (int)value; }
        }
        public Nullable<int> ToUserId
        {
            get { return this.ConsultantId; }
            // Null becomes 0, unlike FromUserId: after ToUserId = null, both ConsultantId and
            // ToUserId read 0.
            set { this.ConsultantId = value.HasValue ? value.Value : 0; }
        }
    }
}
