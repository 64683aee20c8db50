/*
 * Extends YUser with a consultant's work, location, service, pricing, rating and sign-up details;
 * CurrentTitle is another name for Title.
 */
namespace fenmeRen.Model
{
    public class YConsultant : YUser
    {
        public YConsultant()
        {
        }

        public string CurrentEmployer
        {
            get;
            set;
        }

		public string Address 
		{
			get;
			set;
		}

		public string State 
		{
			get;
			set;
		}

        public string Industry
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

		public string ServiceArea 
		{
			get;
			set;
		}

		public string Availability 
		{
			get;
			set;
		}

        /// <summary>
        /// Rate and Price are nullable, so null, meaning no value stored, is kept apart from zero.
        /// </summary>
        public float? Rate
        {
            get;
            set;
        }

		public float? Price 
		{
			get;
			set;
		}

        /// <summary>
        /// A byte array of its own, separate from the Avatardata inherited from YUser; setting one
        /// leaves the other unchanged.
        /// </summary>
        public byte[] ThumbnailAvatar
        {
            get;
            set;
        }

		/// <summary>
		/// GoodRatio, ReplyRatio, NumServices and NumFans are stored values; nothing here computes
		/// them.
		/// </summary>
		public float GoodRatio {
			get;
			set;
		}

		public float ReplyRatio {
			get;
			set;
		}

		public int NumServices {
			get;
			set;
		}

		public int NumFans {
			get;
			set;
		}


        public string CurrentTitle
        {
            get { return this.Title; }
            set { Title = value; }
        }

        //3. referal代码，姓名
        public string ReferalName
        {
            get;
            set;
        }

        public string ReferalCode
        {
            get;
            set;
        }

        //4. 英文名，领英主页链接
        public string EnglishName
        {
            get;
            set;
        }

        public string Linkedin
        {
            get;
            set;
        }

        //5. 在美国的身份（记得插入1， 2， 3， 4， 5， 6， 7， 99让其他来自定义）
        public int? USStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Free text that goes with USStatus; nothing here checks the two against each other.
        /// </summary>
        public string USStatusOthers
        {
            get;
            set;
        }

        //6. 是否为学社成员（插入1， 2，不确定）
        public int? IsOrginizationMember
        {
            // A nullable code, so null means no answer is stored and is distinct from every listed
            // code.
            get;
            set;
        }

        //7. 社团是哪些
        public string Organization
        {
            get;
            set;
        }

        //8. 认证情况（输入string）
        public string Certificate
        {
            get;
            set;
        }

        /// <summary>
        /// Separate from the inherited Id; nothing here keeps the two equal.
        /// </summary>
        public int UserId
        {
            get;
            set;
        }
    }
}
