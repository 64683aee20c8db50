/*
 * Holds one student–consultant chat session and its messages; UserId, StartTime and EndTime are
 * other names for the stored fields.
 */
using System;
using System.Collections.Generic;

namespace fenmeRen.Model
{
    public class YChatLog
    {
		/// <summary>
		/// Starts as an empty list, so callers can add without a null check unless someone assigns
		/// null.
		/// </summary>
		public List<YChatLogMessage> Items
		{
			get;
			set;
		} = new List<YChatLogMessage>();



        public YChatLog()
        {
        }

        public int Id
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

        public DateTime StartDtUtc
        {
            get;
            set;
        }

        public DateTime EndDtUtc
        {
            get;
            set;
        }

		public int UserId
		{
			get { return StudentId;  }
			set { StudentId = value; }
		}

		public DateTime StartTime
		{
			get { return StartDtUtc; }
			set { StartDtUtc = value;}
		}

		public DateTime? EndTime {
			get { return EndDtUtc; }
			// A null value is ignored and the old end time is kept; the getter never returns null,
			// so an unset end reads as DateTime's default value.
			set { if (value != null) { EndDtUtc = (DateTime)value; } }
		}

    }
}
