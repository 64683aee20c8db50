/*
 * Holds the state behind a question page: the question, its answers and tags, the flags that show
 * or hide the picture, tag and reward panels, and dollar strings derived from point counts. Its
 * notifying setters and the two Notify methods raise change events through ObservableObject, so
 * bound views refresh. Callers can also change a question or answer object in place and then call
 * the matching Notify method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using XLabs.Data;
using fenmeRen.Model;
using Xamarin.Forms;
using XLabs.Platform.Services.Media;
using XLabs.Forms.Controls;
using XLabs.Platform.Device;

namespace norteRa.QAs
{
    public class QuestionViewMode : ObservableObject
    {
        #region binded properties for answer question
        public YQuestion TheQuestion { get; set; }
        private Boolean isAnswer = false;
        /// <summary>
        /// Stores the value first and then notifies, so a bound view that reads back in the handler
        /// sees the new value.
        /// </summary>
        public Boolean IsAnswering { 
            get { return isAnswer; }
            set
            {
                isAnswer = value;
                NotifyPropertyChanged(() => IsAnswering);
            }
        }

        /// <summary>
        /// Auto-property that backs IsShowPictures. Writing it directly changes the flag without
        /// raising a change event.
        /// </summary>
        public Boolean isShowPictures {get; set;}
        public Boolean IsShowPictures { 
            get{return isShowPictures;}
            set {
                isShowPictures = value;
                NotifyPropertyChanged(() => IsShowPictures);
            }
        }

        public Boolean isShowTags { get; set; }
        public Boolean IsShowTags { 
            get { return isShowTags; }
            set {
                isShowTags = value;
                NotifyPropertyChanged(() => IsShowTags);
            }
        }

        public Boolean isShowRewards { get; set; }
        public Boolean IsShowRewards { 
            get { return isShowRewards;}
            set {
                isShowRewards = value;
                NotifyPropertyChanged(() => IsShowRewards);
            }
        }

        public List<YFileAsset> FileAssets { get; set; } = new List<YFileAsset> { };
        public List<MediaFile> Bilds = new List<MediaFile> { };

        public void NotifyQuestionUpdated()
        {
            NotifyPropertyChanged(() => TheQuestion);
            NotifyPropertyChanged(() => TheQuestion.QuestionTags);
        }

        public ObservableCollection<YQuestionTag> QuestionTags { get; set; }
        public ObservableCollection<YAnswer> TheAnswers { get; set; }

        public float MyAvailablePoints { get; set; }
        public String AvailableMoney
        {
            get
            {
                // Points are in hundredths of a dollar, so 1234 points become "$12.34". The empty
                // setter discards assigned values.
                return "$" + (MyAvailablePoints / 100d).ToString("0.00");
            }
            set {}
        }
        public String RewardsMoney
        {
            get
            {
                // With no question this yields "$0.00". Rewards of 250 give "$2.50".
                double rewardsMoney = (TheQuestion == null ? 0 : TheQuestion.Rewards) / 100d;
                return "$" + rewardsMoney.ToString("0.00"); 
            }
            set { }
        }

        public YAccount Account { get; set; }

        public Boolean IsBusy { get; set; }

        /// <summary>
        /// Set once the question is posted, when the page is done and the user returns.
        /// </summary>
        public Boolean BackToPreviousPage { get; set; }

        public void NotifyAnswerUpdated(YAnswer ans)
        {
            // Swaps only the first answer whose Id matches, keeping its position. If none matches,
            // the list is left as it was, but the notifications below still fire. TheAnswers must
            // be set before this is called.
            for (int i = 0; i < TheAnswers.Count; i++)
            {
                if (TheAnswers[i].Id == ans.Id)
                {
                    // Removing and reinserting makes the collection raise events, so a bound list
                    // redraws that row.
                    TheAnswers.RemoveAt(i);
                    TheAnswers.Insert(i, ans);
                    break;
                }
            }
            NotifyPropertyChanged(() => TheAnswers);
            NotifyPropertyChanged(() => ans.AnswerLikeFlag);
            NotifyPropertyChanged(() => ans.NumLikes);
        }

        public Command TapPictureCommand { get; set; }
        #endregion
    }
}
