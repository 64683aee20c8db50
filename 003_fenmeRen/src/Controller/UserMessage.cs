/*
 * Carries a result to show the user: a status code with validation or logic error text, or a
 * success message. The parameterless constructor sets StatusCode to "0", while the success-message
 * constructor leaves StatusCode null.
 */
using System;

namespace fenmeRen.Controller
{
	//meant to communicate to user
	public class UserMessage
	{
		
		public static String ERRORCODE_NETWORK = "500";
		public static String ERRORCODE_USERINPUT = "501";
		public static String ERRORCODE_SERVICE = "502";
		public UserMessage ()
		{
			StatusCode = "0";
		}
		
		public UserMessage(string successMessage){
			SuccessMessage = successMessage;
		}
		
		public UserMessage(string code, string validationerror, string logicerror = null)
		{
			StatusCode = code;
			ValidationError = validationerror;
			LogicError = logicerror;
		}
		
		public String ValidationError {
		 set; get;
		}
		public String LogicError {
		 set; get;
		}
		public String SuccessMessage {
		 set; get;
		}
		
		public String StatusCode {
		set;get;		
		}
	}
}
