/*
 * Shows one question with its pictures, tags and answers, and lets a signed-in user like the
 * question or an answer and post a reply. The constructor builds the view model from the given
 * question, copying its tags into an observable collection and starting with an empty answer
 * collection, then loads the XAML and starts renderData. renderData binds the view model and runs
 * the three loaders in order while IsBusy is set. Pictures come from FileAssetController by owner
 * type "question" and the question Id, tags come from the question itself, and answers come from
 * QuestionController. The like handlers call the server first, then adjust the local count and
 * flag and push the change through the view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Xamarin.Forms;
using XLabs.Forms.Controls;
using XLabs.Platform.Services;
using System.Collections.ObjectModel;

using fenmeRen.Controller;
using fenmeRen.Model;
using Xamarin.Forms.Xaml;

namespace norteRa.QAs
{
	public partial class ViewQuestionPage : ContentPage
	{
		/// <summary>
		/// View model bound to the page and read or changed by every loader and handler below.
		/// </summary>
		public QuestionViewMode mvvm { get; set; }
		public ViewQuestionPage(YQuestion question)
		{
			mvvm = new QuestionViewMode
			{
				IsShowPictures = true,
				IsShowTags = true,
				IsShowRewards = true,
			};
			Title = "Question";

			mvvm.TheQuestion = question;
			mvvm.QuestionTags = new ObservableCollection<YQuestionTag>();
			// A question with null tags still gets an empty collection.
			if (question.QuestionTags != null)
			{
				foreach (var tag in question.QuestionTags)
				{
					mvvm.QuestionTags.Add(tag);
				}
			}
			mvvm.TheAnswers = new ObservableCollection<YAnswer>();

			// The loaders use the XAML elements PictureList and tagHolder, so they can only run
			// after this call.
			InitializeComponent();
			renderData();

		}

		async void renderData()
		{

			BindingContext = mvvm;
			IsBusy = true;

			await renderImages();
			await renderTags();
			await renderAnswers();

			IsBusy = false;
			BindingContext = mvvm;

		}
		public async Task renderImages()
		{
			PictureList.Children.Clear();
			List<YFileAsset> files = await FileAssetController.GetInstance().GetFilesByOwner("question", mvvm.TheQuestion.Id);
			// A null or empty file list hides the picture strip.
			if (files != null && files.Count > 0)
			{
				PictureList.IsVisible = true;

				foreach (var fa in files)
				{
					Image mImage = new Image();
					// The factory opens a new MemoryStream over the same bytes each time the
					// source is read.
					mImage.Source = ImageSource.FromStream(() => new MemoryStream(fa.BinaryData));

					PictureList.Children.Add(mImage);
				}
			}
			else
			{
				PictureList.IsVisible = false;
			}

		}
		public async Task renderTags()
		{
			tagHolder.Children.Clear();

			if (mvvm.TheQuestion.QuestionTags != null && mvvm.TheQuestion.QuestionTags.Count > 0)
			{
				tagHolder.IsVisible = true;
				foreach (var tag in mvvm.TheQuestion.QuestionTags)
				{
					Label  tagLabel = new Label
					{
						Text = "#" + tag.Name,
						FontSize = 14,
					};
					tagHolder.Children.Add(tagLabel
					);
				}
			}
			else
			{
			tagHolder.IsVisible = false;
			}
		}
		public async Task renderAnswers()
		{
			List<YAnswer> answers = await QuestionController.GetInstance().GetAnswers4Question(mvvm.TheQuestion.Id);
			// Clearing first makes a second run replace the answers instead of appending them.
			mvvm.TheAnswers.Clear();
			foreach (var answer in answers)
			{
				mvvm.TheAnswers.Add(answer);
			}
		}

		public async void LikeQuestion(object Sender, EventArgs args)
		{
			if (SessionController.GetInstance().CurrentUser == null)
			{
				await DisplayAlert("需要登录", "请您先登录", "OK");
				return;
			}

			if (!mvvm.TheQuestion.QuestionLikeFlag)
			{
				await QuestionController.GetInstance().ILikeQuestion(mvvm.TheQuestion.Id);
			}
			else
			{
				await QuestionController.GetInstance().IDisLikeQuestion(mvvm.TheQuestion.Id);
			}
			// The count is adjusted from the flag before it is flipped: a liked question with 5
			// likes goes to 4 and unliked, an unliked one goes from 5 to 6. If the server call
			// throws, neither value changes.
			mvvm.TheQuestion.NumLikes = mvvm.TheQuestion.QuestionLikeFlag ? mvvm.TheQuestion.NumLikes - 1 : mvvm.TheQuestion.NumLikes + 1;
			mvvm.TheQuestion.QuestionLikeFlag = !mvvm.TheQuestion.QuestionLikeFlag;

			mvvm.NotifyQuestionUpdated();
		}

		public async void LikeAnswer(object sender, EventArgs args)
		{
			if (SessionController.GetInstance().CurrentUser == null)
			{
				await DisplayAlert("需要登录", "请您先登录", "OK");
				return;
			}

			Button btn = (Button)sender;
			// The answer comes from the button's CommandParameter, so each like button in the
			// template must be bound to its answer.
			YAnswer answer = (YAnswer)btn.CommandParameter;

			if (!answer.AnswerLikeFlag)
			{
				await QuestionController.GetInstance().ILikeAnswer(answer.Id);
			}
			else
			{
				await QuestionController.GetInstance().IDisLikeAnswer(answer.Id);
			}
			answer.NumLikes = answer.AnswerLikeFlag ? answer.NumLikes - 1 : answer.NumLikes + 1;
			answer.AnswerLikeFlag = !answer.AnswerLikeFlag;


			mvvm.NotifyAnswerUpdated(answer);
		}

		public async void CreateReply(object Sender, EventArgs args)
		{
			if (SessionController.GetInstance().CurrentUser == null)
			{
				await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);
				return;
			}
			// Editor-recommended questions take no replies.
			if (mvvm.TheQuestion.IsEditorRecommended)
			{
				await DisplayAlert("谢谢", "回复已关闭", "OK");
				return;
			}
			// The editor is emptied before IsAnswering shows it.
			answerEditor.Text = String.Empty;
			mvvm.IsAnswering = true;
		}

		public async void SaveReply(object Sender, EventArgs args)
		{
			YAnswer answer = new YAnswer
			{
				Content = answerEditor.Text,
				CreatedById = SessionController.GetInstance().CurrentUser.Id,
				CreatedDtUtc = DateTime.UtcNow,
				QuestionId = mvvm.TheQuestion.Id
			};
			YAnswer createdAnswer;
			// A reply the server refuses (an empty one) or can't take throws; the editor stays open.
			try
			{
				createdAnswer = await QuestionController.GetInstance().CreateAnswer(answer);
			}
			catch (Exception)
			{
				await DisplayAlert("回复失败", String.Empty, "OK");
				return;
			}
			answer.UserName = SessionController.GetInstance().CurrentUser.NickName;
			// The server's returned answer is listed, not the local object built above.
			mvvm.TheAnswers.Add(createdAnswer);
			mvvm.IsAnswering = false;
			await DisplayAlert("谢谢回复", String.Empty, "OK");
		}
	}
}
