/*
 * Holds a calling screen's title and two call flags. Each setter stores the value and then raises
 * a change notice named by a lambda, so bound views refresh.
 */
using Xamarin.Forms;
using XLabs.Data;
using System.Linq.Expressions;

using fenmeRen.Controller;
using fenmeRen;


namespace norteRa.Chatroom
{
	public class CallingPageMVVM : ObservableObject{
		string title;
		bool isCalling;
		bool beingCalled;

		public CallingPageMVVM ()
		{

		}

		public bool IsCalling{get{
				return isCalling;
			}
			set{
				isCalling = value;
				// The expression names the property, so the notice follows a rename of it.
				NotifyPropertyChanged<bool> (() => this.IsCalling);
			}
		}

		public bool BeingCalled{get{
				return beingCalled;
			}
			set{
				beingCalled = value;
				NotifyPropertyChanged<bool> (() => this.BeingCalled);
			}
		}

		public string Title{get{
				return title;
			}
			set{
				title = value;
				NotifyPropertyChanged<string> (() => this.Title);
			}
		}
	}
}
