/*
 * Drafts a question with text, photos, tags and a reward, then submits it and reports the points
 * cost. The page's handlers share the mvvm object, which holds the draft question, the tag list
 * and the picked photo files. The picked photo files in Bilds and the paths in ImageUrls are kept
 * in step with the picture grid's children, so one index names the same picture in all three.
 * selectedImageNo carries the tapped picture from the tap handlers to removal and viewing.
 * Submitting validates the draft, creates the question through QuestionController, uploads photos
 * only after creation succeeds, records the points, opens the success page and flags the list page
 * for a refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

using fenmeRen.Model;
using TapEventArgs = MR.Gestures.TapEventArgs;
using fenmeRen.Controller;
using norteRa.Util;
using fenmeRen;
using XLabs.Platform.Device;
using XLabs.Ioc;
using XLabs.Platform.Services.Media;

namespace norteRa.QAs
{
    public partial class CreateQuestionPage : ContentPage
    {
        /// <summary>
        /// Index of the highlighted picture in ImageUrls, Bilds and the grid's children; -1 means
        /// no picture is selected.
        /// </summary>
        int selectedImageNo = -1;
        public QuestionViewMode mvvm { get; set; }
        /// <summary>
        /// Kept so that submit can reject an entry that still shows the placeholder text.
        /// </summary>
        private string stPlaceholder = AppResources.question_detail_label;
        public CreateQuestionPage()
        {
            // The Rewards tab is the one shown first; the draft's Content holds the placeholder
            // until submit copies the typed text over it.
            mvvm = new QuestionViewMode();
            mvvm.IsShowPictures = false;
            mvvm.IsShowTags = false;
            mvvm.IsShowRewards = true;
            this.Title = "Submit your question";
            mvvm.TheQuestion = new YQuestion
            {
                ImageUrls = new List<string>(),
                QuestionTags = new List<YQuestionTag>(),
                Content = AppResources.question_detail_label
            };
            mvvm.QuestionTags = new ObservableCollection<YQuestionTag>();
            // InitializeComponent must run before txtEntry and the grid are touched below.
            InitializeComponent();

            // Not awaited, so BindingContext is set later, once the account has loaded.
            InitAccount();
            
            txtEntry.Text = AppResources.question_detail_label;
            txtEntry.TextColor = Color.FromHex("#646464");
            
            this.txtEntry.Bounds.Inflate(new Size(2, 2));
            // The focus handlers swap the grey placeholder in and out, since this entry has no
            // placeholder of its own.
            txtEntry.Focused += async (object sender, FocusEventArgs e) =>
            {
                CheckEntryFocus(true);
            };
            txtEntry.Unfocused += async (object sender, FocusEventArgs e) => 
            {
                CheckEntryFocus(false);
            };
        }
        /// <summary>
        /// On focus, the text is cleared only while it still equals the placeholder, so typed text
        /// survives. On blur, the placeholder comes back only when the text is empty.
        /// </summary>
        public async void CheckEntryFocus(bool bfocus) {
            if (bfocus) {
                if (txtEntry.Text == AppResources.question_detail_label)
                {
                    txtEntry.Text = string.Empty;
                    txtEntry.TextColor = Color.Black;
                }
            } else {
                if (txtEntry.Text == string.Empty)
                {
                    txtEntry.Text = AppResources.question_detail_label;
                    txtEntry.TextColor = Color.FromHex("#646464");
                }
            }
        }

        public async void InitAccount()
        {
            // BindingContext is assigned only after the account and balance are filled, so the
            // bindings first see a loaded account.
            mvvm.Account = await SessionController.GetInstance().GetAccount();
            mvvm.MyAvailablePoints = (float)mvvm.Account.Balance;
            BindingContext = mvvm;
        }
        // Event Handler for Tabs
        public void ShowPictures(object sender, EventArgs args)
        {
            mvvm.IsShowPictures = true;
            mvvm.IsShowTags = false;
            mvvm.IsShowRewards = false;
            // The grid is rebuilt from ImageUrls three to a row, with j as the column and i as the
            // row. For example, five paths land at columns and rows (0,0) (1,0) (2,0) (0,1) (1,1).
            questionPictureGrid.Children.Clear();
            if (mvvm.TheQuestion.ImageUrls != null)
            {
                int i = 0;
                int j = 0;
                foreach (var imageUrl in mvvm.TheQuestion.ImageUrls)
                {
                    Image img = new Image();
                    img.Source = new FileImageSource() { File = imageUrl };
                    questionPictureGrid.Children.Add(img, j++, i);
                    if (j >= 3)
                    {
                        i++;
                        j = 0;
                    }
                }
            }
            setTabBackgroundColor();
        }
        /// <summary>
        /// Only tabs 1 and 3 are recoloured here. The selected tab gets a blue background with
        /// white text, and the other gets a grey background with blue text.
        /// </summary>
        private void setTabBackgroundColor() {
            Color offcolor = Color.FromHex("#F0F0F0");
            Color oncolor = Color.FromHex("#00A1E9");
            if (mvvm.IsShowPictures)
            {
                this.categoryTab1.BackgroundColor = oncolor;
                this.categoryTab1.TextColor = Color.White;
            }
            else {
                this.categoryTab1.BackgroundColor = offcolor;
                this.categoryTab1.TextColor = oncolor;
            }
            if (mvvm.IsShowRewards)
            {
                this.categoryTab3.BackgroundColor = oncolor;
                this.categoryTab3.TextColor = Color.White;
            }
            else {
                this.categoryTab3.BackgroundColor = offcolor;
                this.categoryTab3.TextColor = oncolor;
            }
        }
        public void ShowTags(object sender, EventArgs args)
        {
            mvvm.IsShowPictures = false;
            mvvm.IsShowTags = true;
            mvvm.IsShowRewards = false;
            setTabBackgroundColor();
        }
        public void ShowRewards(object sender, EventArgs args)
        {
            mvvm.IsShowPictures = false;
            mvvm.IsShowTags = false;
            mvvm.IsShowRewards = true;
            setTabBackgroundColor();
        }
        // Event Handlers for Pictures
        async void AddPicture(object sender, EventArgs args)
        {
            // The device's media picker is fetched from the XLabs resolver.
            var device = Resolver.Resolve<IDevice>();
            var picker = device.MediaPicker;
            var PhotoOptions = new CameraMediaStorageOptions
            {
                DefaultCamera = CameraDevice.Front,
                MaxPixelDimension = 400
            };
            // If the user cancels the pick, a TaskCanceledException is caught, and the grid and
            // lists stay unchanged.
            try
            {
                MediaFile photo = await picker.SelectPhotoAsync(PhotoOptions);
                if (photo != null && !string.IsNullOrEmpty(photo.Path))
                {
                    Image img = new Image();
                    img.Source = new FileImageSource() { File = photo.Path };
                    // The new cell comes from the current count: with 4 pictures, i = 1 and j = 4
                    // - 3 = 1, so the new image goes to column 1, row 1.
                    int i = mvvm.TheQuestion.ImageUrls.Count / 3;
                    int j = mvvm.TheQuestion.ImageUrls.Count - i * 3;
                    if (img.Width > 800)
                    {
                        await img.RelScaleTo(800 / img.Width);
                    }
                    if (img.Height > 800)
                    {
                        await img.RelScaleTo(800 / img.Height);
                    }
                    if (j >= 3)
                    {
                        i++;
                        j = 0;
                    }
                    questionPictureGrid.Children.Add(img, j++, i);
                    // The path and the file are added together, so their indexes keep matching the
                    // grid child just added.
                    mvvm.TheQuestion.ImageUrls.Add(photo.Path);
                    mvvm.Bilds.Add(photo);
                }
            }
            catch (TaskCanceledException)
            { }

        }
        void RemovePicture(object sender, EventArgs args) {
            if (selectedImageNo >= 0) {
                // The lists shrink first, while the removed view is still in the grid, so the
                // views after it sit at Children[i + 1].
                mvvm.TheQuestion.ImageUrls.RemoveAt(selectedImageNo);
                mvvm.Bilds.RemoveAt(selectedImageNo);
                List<View> tempList = new List<View>();
                for (int i = selectedImageNo; i < mvvm.Bilds.Count; i++) {
                    tempList.Add(questionPictureGrid.Children[i + 1]);
                }
                for (int i = selectedImageNo; i < mvvm.Bilds.Count; i++) {
                    var view = tempList[i - selectedImageNo];
                    // Each later view moves back one cell. Removing index 1 of five moves children
                    // 2, 3 and 4 to cells (col 1, row 0), (col 2, row 0) and (col 0, row 1).
                    int row = i / 3;
                    int col = i - row * 3;
                    if (col >= 3)
                    {
                        row++;
                        col = 0;
                    }
                    // Each view moves back one cell; the child order stays in step with Bilds.
                    Grid.SetRow(view, row);
                    Grid.SetColumn(view, col);
                }
                // The removed picture's view is still a child and is dropped here.
                if (questionPictureGrid.Children.Count > mvvm.Bilds.Count) {
                    questionPictureGrid.Children.RemoveAt(selectedImageNo);
                }
                // The selection is cleared because the index no longer names the same picture.
                selectedImageNo = -1;
            }
        }
        public void PictureGrid_Tapped(object sender, TapEventArgs e)
        {
            // The touch is scaled so that the view's width and height each span three cells. On a
            // 300 by 300 view, a touch at (250, 120) gives x = 2.5 and y = 1.2, which makes index
            // 2 + 3 × 1 = 5.
            var x = e.Touches[0].X * 3 / e.ViewPosition.Width;
            var y = e.Touches[0].Y * 3 / e.ViewPosition.Height;
            int index = (int)x + 3 * (int)y;
            // A tap past the last picture clears the highlight. Otherwise the old pick is turned
            // white and the new one black.
            if (index < mvvm.TheQuestion.ImageUrls.Count)
            {
                if (selectedImageNo != index)
                {
                    if (selectedImageNo >= 0)
                    {
                        questionPictureGrid.Children[selectedImageNo].BackgroundColor = Color.White;
                    }
                    questionPictureGrid.Children[index].BackgroundColor = Color.Black;
                    selectedImageNo = index;
                }
            }
            else {
                if (selectedImageNo >= 0)
                {
                    questionPictureGrid.Children[selectedImageNo].BackgroundColor = Color.White;
                }
                selectedImageNo = -1;
            }
        }
        async public void PictureGrid_DoubleTapped(object sender, TapEventArgs e)
        {
            // The tap handler runs first so that the double-tapped picture becomes the selection
            // before the viewer opens.
            PictureGrid_Tapped(sender, e);
            if (selectedImageNo >= 0)
            {
                // The viewer is opened modally inside a NavigationPage and closes itself with
                // PopModalAsync.
                await Navigation.PushModalAsync(new NavigationPage(new ImageViewerPage(mvvm.TheQuestion.ImageUrls[selectedImageNo])));
            }
        }
        //Event Handlers for Tags
        public void OnRemoveTag(object sender, EventArgs args)
        {
            // Each tag button carries its tag in CommandParameter.
            YQuestionTag tag = (YQuestionTag)((Button)sender).CommandParameter;
            mvvm.QuestionTags.Remove(tag);
        }
        async public void AddTag(object sender, EventArgs args)
        {            
            // AddTagPage receives the page's own ObservableCollection, so tags it adds show here
            // without being copied back.
            await Navigation.PushAsync(new AddTagPage(mvvm.QuestionTags));
        }

        // Event Handlers for Rewards

        async public void OnSubmitButtonClicked(object sender, EventArgs args)
        {
            if (mvvm.TheQuestion.Rewards == 0)
            {
                // A reward left at 0 becomes 5.
                mvvm.TheQuestion.Rewards = 5;
            }
            if (!"您所提供的图片的内容关系到您的隐私，可能会导致您的账户和个人信息的泄露，确认要提交吗？".Equals(""))
            {
                // Declining the confirmation returns before any validation or server call.
                var yesOrNot = await DisplayAlert("确认", "您所提供的图片的内容关系到您的隐私，可能会导致您的账户和个人信息的泄露，确认要提交吗？", AppResources.yes, AppResources.no);
                if (!yesOrNot) return;
            }
            mvvm.TheQuestion.CreatedDate = DateTime.Now;
            // The text must be non-empty and changed from the placeholder, and an anonymity type
            // must be chosen.
            if (string.IsNullOrEmpty(txtEntry.Text) || txtEntry.Text == stPlaceholder)
            {
                await DisplayAlert(AppResources.question_detail_label, AppResources.question_detail_on_enter_null, AppResources.ok);
                return;
            }
            else if (mvvm.TheQuestion.AnonymousType == null)
            {
                await DisplayAlert(AppResources.submit_message_title, AppResources.message_anonymity_null, AppResources.ok);
                return;
            }
            mvvm.TheQuestion.Content = txtEntry.Text;
            mvvm.TheQuestion.CreatedDate = DateTime.Now;
            // The question's tags are refilled from the page's list, so a submit again after a
            // failed one sends each tag once.
            mvvm.TheQuestion.QuestionTags?.Clear();
            foreach (YQuestionTag tag in mvvm.QuestionTags)
            {
                // The list is created lazily when the draft has none.
                if (mvvm.TheQuestion.QuestionTags == null)
                {
                    mvvm.TheQuestion.QuestionTags = new List<YQuestionTag>();
                }
                mvvm.TheQuestion.QuestionTags.Add(tag);
            }
            //Upload picture files
            mvvm.TheQuestion.CreatedDate = DateTime.Now;
            // The price is fixed at 100 before the question is sent.
            mvvm.TheQuestion.Question_Price = 100;
            // The question is replaced by what the controller returns; a failure (it throws) skips
            // the photo upload, shows the failure message and keeps the draft for another try.
            YQuestion created = null;
            try
            {
                created = await QuestionController.GetInstance().CreateQuestion(mvvm.TheQuestion);
            }
            catch (Exception)
            {
            }
            mvvm.TheQuestion = created ?? mvvm.TheQuestion;
            IMyAppUtil myutil = DependencyService.Get<IMyAppUtil>();
            // Photos are uploaded one at a time. Each one is read into bytes through the
            // platform's IMyAppUtil and attached to the question the server returned.
            if (mvvm.Bilds != null && created != null)
            {
                foreach (var photo in mvvm.Bilds)
                {
                    byte[] buffer = await myutil.FileToByte(photo.Path);
                    await mvvm.TheQuestion.AddPicture(buffer, AzureConfiguration.APP_CODE, FileAssetType.ImageFile);
                }
            }
            if (created == null)
            {
                string message = AppResources.message_create_question_fail;
                await DisplayAlert(AppResources.popup_title, message, AppResources.ok);
            }
            else
            {
                string message = AppResources.popup_success_create_question;
                // The deducted points are the price, or 100 when the price is 0.
                int point_deducted = mvvm.TheQuestion.Question_Price;
                if (mvvm.TheQuestion.Question_Price==null|| mvvm.TheQuestion.Question_Price==0)
                {
                    point_deducted = 100;
                }
                string message_point = "";
                string message_last_balance_info = ",帐户余额：";
                string message_last_balance = "0";
                string anonymityName = "用户" + SessionController.GetInstance().GetCurAccountId().ToString();
                // The points record is started without being awaited.
                QuestionController.GetInstance().CreatePoint(SessionController.GetInstance().GetCurAccountId().ToString(), anonymityName, mvvm.TheQuestion.AnonymousType, mvvm.TheQuestion.Id, point_deducted, 0);
                message_point = point_deducted.ToString() + "积分";
                string message_info = AppResources.Point_Manage_Info_1 + message_point;
                int balance = 0;
                if (mvvm.Account.Balance != null)
                {
                    // The balance shown is computed locally from the loaded account: a balance of
                    // 250 with 100 deducted gives 150.
                    balance = (int)mvvm.Account.Balance - point_deducted;
                    message_last_balance = balance.ToString() + "积分";
                }
                message_last_balance_info = message_last_balance_info + message_last_balance;
                message = message + message_info + message_last_balance_info;
                // For these three reward types, the built message is replaced by the matching
                // resource text.
                switch (mvvm.TheQuestion.RewardType)
                {
                    case RewardType.Plugin: message = AppResources.create_question_plugin; break;
                    case RewardType.Point: message = AppResources.create_question_point; break;
                    case RewardType.Money: message = AppResources.create_question_money; break;
                }
                
                await Navigation.PushAsync(new SubmitQuestionSucessPage(mvvm.TheQuestion ));
                await Task.Delay(10);
                // Setting this flag asks the view model to return to the previous page after the
                // success page.
                mvvm.BackToPreviousPage = true;
                // When the list page last showed tab 3, the friends page is refreshed; otherwise
                // the unanswered page is.
                if (norteRa.App.QAListPage.LastShownQATab != 3)
                {
                    norteRa.App.QAListPage.NeedRefreshingUnAnsweredPage = true;
                }
                else
                {
                    norteRa.App.QAListPage.NeedRefreshingMyFriendsPage = true;
                }
            }

        }
        async public void ShowPointsInfoPage(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new PointsInfoPage());
        }
    }
}
