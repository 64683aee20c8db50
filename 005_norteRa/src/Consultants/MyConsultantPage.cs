/*
 * Gives a page a title chosen from the page key passed in, and trims its requested height each
 * time it appears.
 */
using fenmeRen.Model;
using Xamarin.Forms;

namespace norteRa.Consultants
{
	public class MyConsultantPage : ContentPage
	{
		public MyConsultantPage (string page)
		{
			Pagename = page;
			// An unmatched key leaves Title unset.
			if (Pagename == "myconsultant")
			{
				this.Title = "我的导师";
			}
			else if (Pagename == "transaction")
			{
				this.Title = "咨询纪录";
			}
			else if (Pagename == "appointment")
			{
				this.Title = "咨询预约";
			}
			else if (Pagename == "consulting")
			{
				this.Title = "开始咨询";
			}
			else if (Pagename == "myaccount")
			{
				this.Title = "账户";
			}
		}

		public string Pagename { get; set; }
		public YConsultant consultant { get; set; }

		protected override void OnAppearing ()
		{
			// Requests 60 less than the current height, so a height of 700 becomes a request of
			// 640.
			HeightRequest = this.Height - 60;
		}
	}
}
