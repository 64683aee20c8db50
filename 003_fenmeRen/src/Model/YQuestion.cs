using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using fenmeRen.Controller;

namespace fenmeRen.Model
{
    public class YQuestion
    {
		public YQuestion()
		{
		}

		public int Id
		{
			get;
			set;
		}

		public string Title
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
		/// UserId, CreatedDate and Body read and write CreatedById, CreatedDtUtc and Content.
		/// Setting either name changes both.
		/// </summary>
		public int UserId
		{
			get { return CreatedById; }
			set { CreatedById = value; }
		}

		public string UserName
		{
			get;
			set;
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

		public int Status
		{
			get;
			set;
		}

		public int ReplyNum
		{
			get;
			set;
		}

		public bool NeedAnswer
		{
			get;
			set;
		}

		public float Rewards
		{
			get;
			set;
		}

		/// <summary>
		/// Price shares storage with Rewards. Writing narrows the double to float, e.g. 0.1 reads
		/// back as 0.100000001490116.
		/// </summary>
		public double Price 
		{
			get { return Rewards; }
			set { Rewards = (float)value; }
		}

        /// <summary>
        /// ImageUrls and QuestionTags start null, so check for null before iterating.
        /// </summary>
        public List<string> ImageUrls
        {
            get;
            set;
        }

		public int NumLikes
		{
			get;
			set;
		}

		public bool IsEditorRecommended
		{
			get;
			set;
		}

		public int? RewardAnswerId
		{
			get;
			set;
		}

		public YUser createdBy
		{
			get;
			set;
		}

		public bool QuestionLikeFlag
		{
			get;
			set;
		}

		public List<YQuestionTag> QuestionTags
		{
			get;
			set;
		}

		/// <summary>
		/// True exactly when RewardAnswerId is set. Writes are ignored, so assigning this never
		/// changes the state.
		/// </summary>
		public bool RewardIsDisbursed {
			get { return RewardAnswerId == null ? false : true; }
			set { }
		}

		/// <summary>
		/// The points that asking costs, set by the page that creates the question.
		/// </summary>
		public int Question_Price { get; set; }

		/// <summary>
		/// 0 asks under the user's name, 1 anonymously; null until the asker has chosen.
		/// </summary>
		public int? AnonymousType { get; set; }

		public RewardType? RewardType { get; set; }

		/// <summary>
		/// Stores a picture as a file asset of this question (owner "question" and this Id, so
		/// the question's page finds it); call once the question has its Id.
		/// </summary>
		public async Task<YFileAsset> AddPicture(byte[] data, string appCode, FileAssetType type)
		{
			// Metadata holds appCode, "/", then the enum's name, not its number.
			var fa = new YFileAsset { OwnerType = "question", OwnerId = Id, BinaryData = data, Metadata = appCode + "/" + type };
			// The Id returned by the save is copied onto the asset, so the caller gets it back
			// with its stored Id.
			fa.Id = await FileAssetController.GetInstance().SaveFileAsset(fa);
			return fa;
		}

    }

    /// <summary>
    /// Members have no explicit values: Plugin is 0, Point 1, Money 2. Reordering them changes any
    /// stored number.
    /// </summary>
    public enum RewardType
    {
        Plugin, Point, Money
    }
}
