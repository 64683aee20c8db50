/*
 * Holds one message with its category, title, sender, receiver, time and text; CreatedDate is
 * another name for CreateDtUtc.
 */
using System;
namespace fenmeRen.Model
{
    public class YMessage
    {
		public YMessage()
		{
		}

		public int Id
		{
			get;
			set;
		}

		public string Category
		{
			get;
			set;
		}

		public string Title
		{
			get;
			set;
		}

		public int FromUserId
		{
			get;
			set;
		}

		public int ToUserId
		{
			get;
			set;
		}

		public DateTime CreateDtUtc
		{
			get;
			set;
		}

		public DateTime CreatedDate
		{
			get { return CreateDtUtc; }
			set { CreateDtUtc = value; }
		}

		public string Detail
		{
			get;
			set;
		}

		public YUser fromUser
		{
			get;
			set;
		}

		public YUser toUser
		{
			get;
			set;
		}

		public string FromUserName
		{
			get;
			set;
		}

		/// <summary>
		/// True whenever ToUserId is nonzero, so a message whose ToUserId is left at its default 0
		/// counts as not private.
		/// </summary>
		public bool IsPrivateMessage
		{
			get
			{
				return ToUserId != 0;
			}
		}
    }
}
