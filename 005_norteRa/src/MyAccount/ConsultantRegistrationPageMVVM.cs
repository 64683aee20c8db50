/*
 * Holds the fields of a consultant registration form as plain auto-properties. It raises no change
 * notification, so values set in code after binding are not pushed to a view. Only VisaTypes
 * starts with values.
 */
using System;
using System.Collections.Generic;

namespace norteRa.MyAccount
{
	public class ConsultantRegistrationPageMVVM
	{
		/// <summary>
		/// Starts with five labels, and the public setter lets the whole list be replaced.
		/// </summary>
		public List<string> VisaTypes { get; set; } = new List<string>()
		{
			"绿卡", "工卡", "OPT", "学生", "其他"
		};

		public ConsultantRegistrationPageMVVM()
		{ }

		public string Login { get; set; }
		public string Password { get; set; }
		public string Password2 { get; set; }

		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }

		public UserRole Role { get; set; }

		public bool IsAgree { get; set; }

		public string NickName { get; set; }
		public string Sex { get; set; }
		/// <summary>
		/// The DateTime fields are not nullable, so they hold DateTime.MinValue until set.
		/// </summary>
		public DateTime Birthday { get; set; }
		public string WeChat { get; set; }
		public string Skype { get; set; }
		public string MobilePhone1 { get; set; }

		public string USUniversity { get; set; }
		public string USMajor { get; set; }
		public string USDegree { get; set; }
		public DateTime USStudyStart { get; set; }
		public DateTime USStudyEnd { get; set; }
		public string USUniversityAddress { get; set; }


		public string ReferalName { get; set; }
		public string ReferalCode { get; set; }
		public string EnglishName { get; set; }
		public string Linkedin { get; set; }

		/// <summary>
		/// Nullable, so unlike the DateTime fields it stays null when never set.
		/// </summary>
		public int? USStatus { get; set; }
		public string USStatusOthers { get; set; }

		public int? IsOrginizationMember { get; set; }
		public string Organization { get; set; }
		public string Certificate { get; set; }

	}
}
