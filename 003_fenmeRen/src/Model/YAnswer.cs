/*
 * Holds one answer to a question: its author, time, text, like count and rewards. Several
 * properties are second names for the same stored value.
 */
using System;
namespace fenmeRen.Model
{
    public class YAnswer
    {
		public YAnswer()
		{
		}

		public int Id
		{
			get;
			set;
		}

		public int QuestionId
		{
			get;
			set;
		}

		public int CreatedById
		{
			get;
			set;
		}

		/// <summary>
		/// Alias of CreatedById. CreatedDate, Body and LikeNum are likewise aliases of
		/// CreatedDtUtc, Content and NumLikes, so writing either name changes both.
		/// </summary>
		public int UserId
		{
			get { return CreatedById; }
			set { CreatedById = value; }
		}

		public DateTime CreatedDtUtc
		{
			get;
			set;
		}

		public DateTime CreatedDate
		{
			get { return CreatedDtUtc; }
			set { CreatedDtUtc = value; }
		}

		public int Status
		{
			get;
			set;
		}

		public string Content
		{
			get;
			set;
		}

		public string Body 
		{
			get { return Content; }
			set { Content = value; }
		}

		/// <summary>
		/// A stored count; nothing here derives it from other data.
		/// </summary>
		public int ReplyNum
		{
			get;
			set;
		}

		public int NumLikes 
		{
			get;
			set;
		}

		public int LikeNum 
		{
			get { return NumLikes; }
			set { NumLikes = value; }
		}

		public float GainedRewards
		{
			get;
			set;
		}

		public bool IsEditorRecommended
		{
			get;
			set;
		}

		public string UserName
		{
			get;
			set;
		}

		public string QuestionTitle
		{
			get;
			set;
		}

		public bool AnswerLikeFlag
		{
			get;
			set;
		}
    }
}
