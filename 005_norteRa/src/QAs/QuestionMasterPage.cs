/*
 * Builds the side menu of the question section: a form TableView whose cells pass category keys
 * back to the owning QuestionMasterDetailPage or open the page for asking a question. The parent
 * passes itself into the constructor, and each menu action goes through that reference.
 */
using System;
using Xamarin.Forms;
using fenmeRen.Model;
using fenmeRen.Controller;
using fenmeRen.Config;

namespace norteRa.QAs
{
	public class QuestionMasterPage: ContentPage
	{
		QuestionMasterDetailPage mdpage;
		public QuestionMasterPage(QuestionMasterDetailPage mdpage)
		{
			this.Title = "问答";
			this.mdpage = mdpage;

			Label _logo = new Label {
				Text = "问答",
				FontSize =30,
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.Center
			};

			TableView tableview = new TableView
			{
				Intent = TableIntent.Form,
				Root = new TableRoot(string.Empty)
				{
					new TableSection ("类型"){
						// Each key here must exist in QuestionMasterDetailPage's titles map; the
						// last cell opens CreateQuestionPage instead.
						new TextCell(){ Text ="热门", Command = new Command (()=>{ OpenDetailPage("hot.question");}) },
						new TextCell(){ Text ="推荐", Command = new Command (()=>{ OpenDetailPage("recommend.question");}) },
						new TextCell(){ Text ="最新", Command = new Command (()=>{ OpenDetailPage("latest.question");}) },
						new TextCell(){ Text ="悬赏", Command = new Command (()=>{ OpenDetailPage("paid.question");}) },
						new TextCell(){ Text ="我的问题", Command = new Command (()=>{ OpenDetailPage("my.question");}) },
						new TextCell(){ Text ="提问", Command = new Command (()=>{ OpenCreateQuestionPage();}) }
					}
				}
			};

			this.Content =new StackLayout {
				Children={ 
					 tableview
				}
			};

			this.Appearing += (sender, e) => {
				RefreshQuestions();
			};
		}

		public void RefreshQuestions()
		{

		}


		public void OpenDetailPage(string pagename)
		{
			// The parent's method is async void, so this call returns before the questions have
			// loaded.
			this.mdpage.OpenDetailPage(pagename);
		}

		public async void OpenCreateQuestionPage()
		{
			await this.Navigation.PushAsync (new CreateQuestionPage ());
		}
	}
}
