using XLabs.Data;

using fenmeRen.Model;

namespace norteRa.Chatroom
{
	/// <summary>
	/// Bindable state for the page that starts a paid call: the balance and the fund check arrive
	/// after the page is bound, so each setter raises a change notice.
	/// </summary>
	public class ChatStartPageMVVM : ObservableObject{
		YConsultant consultant;
		string consultantPrice;
		string balance;
		bool enoughFund;

		public YConsultant Consultant{
			get{ return consultant; }
			set{ consultant = value; NotifyPropertyChanged (() => this.Consultant); }
		}

		public string ConsultantPrice{
			get{ return consultantPrice; }
			set{ consultantPrice = value; NotifyPropertyChanged (() => this.ConsultantPrice); }
		}

		public string Balance{
			get{ return balance; }
			set{ balance = value; NotifyPropertyChanged (() => this.Balance); }
		}

		public bool EnoughFund{
			get{ return enoughFund; }
			set{ enoughFund = value; NotifyPropertyChanged (() => this.EnoughFund); }
		}
	}
}
