/*
 * Static helpers for building display names, sending a user who is not logged in to a new
 * LoginPage, and checking an email address against a regular expression.
 */
using System;
using System.Threading.Tasks;
using fenmeRen.Controller;
using fenmeRen.Model;
using Xamarin.Forms;

namespace norteRa
{
	public class SolnenexUtil
	{
		public SolnenexUtil()
		{
		}
        public static  string FullName(string firstName, string lastName) {
            lastName = lastName == null ? string.Empty : lastName;
            // Upper and lower case match only when the last name has no cased letters, such as an
            // empty string or Chinese characters. In that case the last name goes first with no
            // space; otherwise the result is the first name, a space, then the last name.
            return  lastName.ToUpper() == lastName.ToLower() ? lastName + firstName : firstName + " " + lastName; 

        }

        public static async Task HandleUserNotLoggedIn(INavigation nav)
        {
            MyAccount.LoginPage loginPage = new MyAccount.LoginPage();
            await nav.PushAsync(loginPage);
        }


		public static bool emailIsValid(string email)
		{
            string expression = "\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*";
            if (System.Text.RegularExpressions.Regex.IsMatch(email, expression))
            {
                if (System.Text.RegularExpressions.Regex.Replace(email, expression, string.Empty).Length == 0)
                {
                    return true;   
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
		}
	}
}
