/*
 * A plain data holder for one chat message: the ids of the message, its chat log and its sender,
 * the item's kind, its text or byte content, and when it was sent.
 */
using System;

namespace fenmeRen.Model
{
    public class YChatLogMessage
    {
        public YChatLogMessage()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public int ChatLogId
        {
            get;
            set;
        }

        public int FromUserId
        {
            get;
            set;
        }

        /// <summary>
        /// "signal", "text", "image" or "audio".
        /// </summary>
        public String ItemType
        {
            get;
            set;
        }

        /// <summary>
        /// No check here ties StringData or BinaryData to ItemType.
        /// </summary>
        public String StringData
        {
            get;
            set;
        }

        public byte[] BinaryData
        {
            get;
            set;
        }

        public DateTime SentDtUtc
        {
            get;
            set;
        }
    }
}
