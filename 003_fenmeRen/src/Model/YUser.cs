/*
 * Holds a user's login, contact, education and verification details. Name is computed from
 * LastName and FirstName by GetCombinedName, but writing Name sets only FirstName, so a written
 * value is not read back unchanged. The IsEmailVerified, IsStudyVerified and IsNameVerified ints
 * map onto the bool Verify flags for code that passes 0 and 1. RestfulUserDao serializes a YUser
 * for login and returns one from its user queries.
 */
using System;

namespace fenmeRen.Model
{
    public class YUser
    {
		public YUser()
		{
		}

        public int Id
        {
            get;
            set;
        }

        public string LoginName
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Reading goes through GetCombinedName, which also turns a null LastName into empty, so
        /// any read, including one made by a serializer, changes the object. Writing sets FirstName
        /// only: with LastName "Lu", setting Name = "Bo" makes Name read "Lu,Bo".
        /// </summary>
        public string Name
        {
            get
            {
                return GetCombinedName();
            }
            set
            {
                FirstName = value;
            }
        }

        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// The text form of the user type, held apart from the int UserType; nothing here keeps the
        /// two in step.
        /// </summary>
        public string UsertypeStr
        {
            get;
            set;
        }

        // This field is added for Java support
        public byte[] Avatardata
        {
            get;
            set;
        }

        public int UserType
        {
            get;
            set;
        }

        public int Status
        {
            get;
            set;
        }

        public Nullable<DateTime> CreateTime
        {
            get;
            set;
        }

        public string LastName
        {
            get;
            set;
        }

        public string FirstName
        {
            get;
            set;
        }

        public string NickName
        {
            get;
            set;
        }

        public string Sex
        {
            get;
            set;
        }

        public Nullable<DateTime> Birthday
        {
            get;
            set;
        }

        public string SSN
        {
            get;
            set;
        }

        public string PicturePath
        {
            get;
            set;
        }

        public Nullable<int> LoginType
        {
            get;
            set;
        }

        public string MobilePhone1
        {
            get;
            set;
        }

        public string MobilePhone2
        {
            get;
            set;
        }

        public string HomePhone1
        {
            get;
            set;
        }

        public string HomePhone2
        {
            get;
            set;
        }

        public string WorkPhone1
        {
            get;
            set;
        }

        public string WorkPhone2
        {
            get;
            set;
        }

        public string Address1
        {
            get;
            set;
        }

        public string Address2
        {
            get;
            set;
        }

        public string WeChat
        {
            get;
            set;
        }

		public string College
		{
			get;
			set;
		}

		public string Major
		{
			get;
			set;
		}

		/// <summary>
		/// The US and CN education fields are parallel sets of Id, school, major, degree, address
		/// and study dates; the int Ids read 0 when unset.
		/// </summary>
		public int USEducationId
		{
			get;
			set;
		}

		public string USUniversity
		{
			get;
			set;
		}

		public string USMajor
		{
			get;
			set;
		}

		public string USDegree
		{
			get;
			set;
		}

		public string USUniversityAddress
		{
			get;
			set;
		}

		public int USMajorId
		{
			get;
			set;
		}

		public int USSchoolId
		{
			get;
			set;
		}

		public int USEduTypeId
		{
			get;
			set;
		}

		public int CNEducationId
		{
			get;
			set;
		}

		public string CNUniversity
		{
			get;
			set;
		}

		public string CNMajor
		{
			get;
			set;
		}

		public string CNDegree
		{
			get;
			set;
		}

		public string CNUniversityAddress
		{
			get;
			set;
		}

		public int CNMajorId
		{
			get;
			set;
		}

		public int CNSchoolId
		{
			get;
			set;
		}

		public int CNEduTypeId
		{
			get;
			set;
		}

		public DateTime? USStudyStart
		{
			get;
			set;
		}

		public DateTime? USStudyEnd
		{
			get;
			set;
		}

		public DateTime? CNStudyStart
		{
			get;
			set;
		}

		public DateTime? CNStudyEnd 
		{
			get;
			set;
		}

		public bool VerifyEmail 
        {
			get;
			set;
		}

        public bool VerifyAbroadStudy
        {
			get;
			set;
		}

		public bool VerifyRealName 
		{
			get;
			set;
		}

		public int? LocationId
		{
			get;
			set;
		}

        public int IsEmailVerified 
		{
			get { return VerifyEmail ? 1 : 0; }
			// Only 1 sets the flag; any other value, such as 2 or -1, clears it, and the property
			// then reads back as 0.
			set { VerifyEmail = value == 1; }
		}

		public int IsStudyVerified 
		{
			get { return VerifyAbroadStudy ? 1 : 0; }
			set { VerifyAbroadStudy = value == 1; }
		}

		public int IsNameVerified
		{
			get { return VerifyRealName ? 1 : 0; }
			set { VerifyRealName = value == 1; }
		}

        public string GetCombinedName()
        {
            if (LastName == null)
                LastName = string.Empty;

            // The upper and lower forms match only when LastName has no cased letters, for example
            // when it is empty or written in Chinese characters. In that case no comma is added,
            // so an empty LastName with FirstName "Bo" gives "Bo".
            if (LastName.ToUpper() == LastName.ToLower())
                return LastName + FirstName;
            // A null FirstName adds nothing, so LastName "Lu" with no FirstName gives "Lu,".
            return LastName + "," + FirstName;
        }
    }
}
