using System;
using System.Collections.Generic;

namespace norteRa.MyAccount
{
	public class UserRegistrationPageMVVM
	{
		/// <summary>
		/// Role names as the server spells them (UserRole); a new registration takes the first.
		/// </summary>
		public List<string> RoleTypeEns { get; set; } = new List<string>(Enum.GetNames(typeof(UserRole)));

		public string Email { get; set; }
		public string Password { get; set; }
		public string Password2 { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string NickName { get; set; }
	}
}
