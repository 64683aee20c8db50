/*
 * Hosts the question section as a master-detail page. The master menu calls OpenDetailPage with a
 * key such as "hot.question". That method fetches the first page for the key, sets the detail
 * title from the titles map, passes the results to the detail page and closes the menu. The detail
 * starts on "recommend", and the menu starts open.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using fenmeRen.Controller;
using fenmeRen.Config;


using Xamarin.Forms;
using System.Threading.Tasks;

namespace norteRa.QAs
{
	public class QuestionMasterDetailPage:MasterDetailPage
	{
		QuestionMasterPage masterPage;
		QuestionDetailPage detailPage;
		Dictionary<string, string> titles = new Dictionary<string, string>();
		public QuestionMasterDetailPage()
		{
			
			this.Title = "问答";

			masterPage = new QuestionMasterPage(this);
			this.Master = masterPage;

			detailPage = new QuestionDetailPage("recommend");
			this.Detail = detailPage;
			this.Detail.BindingContext =this.Detail;

			// On platforms other than iOS, tapping the detail content opens the menu.
			if (Device.OS != TargetPlatform.iOS) {
				TapGestureRecognizer tap = new TapGestureRecognizer ();
				tap.Tapped += (sender, args) => {
					IsPresented = true;
				};

				detailPage.Content.BackgroundColor = Color.Transparent; //问题，会点不到底下content
				detailPage.Content.GestureRecognizers.Add (tap);
			}

			this.IsPresented = true;

			// Keys must match the names QuestionMasterPage passes, because OpenDetailPage reads
			// titles by indexer and an unknown key throws KeyNotFoundException.
			titles ["hot.question"] = "热门";
			titles ["recommend.question"] = "推荐";
			titles ["latest.question"] = "最新";
			titles ["paid.question"] = "悬赏";
			titles ["my.question"] = "我的问题";

		}


		/// <summary>
		/// Same dispatch as QuestionList.QueryQuestionsByMode, but with full keys, and
		/// "paid.question" takes the place of "reward"; no match returns null.
		/// </summary>
		public static async Task<List<YQuestion>> QueryQuestionsByMode(string pagename, int ifrom, int isize)
		{
			List<YQuestion> ret = null;

			if ( pagename.StartsWith("hot.question") ) {
				ret = await QuestionController.GetInstance().GetHotQuestions(ifrom, isize);
			} else if (  pagename.StartsWith("recommend.question")) {
				ret = await QuestionController.GetInstance().GetRecommendedQuestions(ifrom, isize);
			} else if ( pagename.StartsWith("latest.question")) {
				ret = await QuestionController.GetInstance().GetLatestQuestions(ifrom, isize);
			} else if ( pagename.StartsWith("paid.question") ) {
				ret = await QuestionController.GetInstance().GetPaidQuestions(ifrom, isize);
			} else if ( pagename.StartsWith("my.question")) {
				ret = await QuestionController.GetInstance().GetMyQuestions(ifrom, isize);
			} 

			return ret;
		}


		public async void OpenDetailPage(string pagename)
		{
			// Always requests the first page, offset 0, for the chosen key.
			var ret = await QueryQuestionsByMode(pagename, 0, AppConfig.PageSize);

			this.Detail.Title = titles [pagename];
			this.detailPage.SetInitialQuestions(pagename, ret);

			IsPresented = false;
		}
	}

}
