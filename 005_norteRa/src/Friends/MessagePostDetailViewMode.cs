/*
 * Holds the message shown on the detail page and an error string whose setter raises a
 * property-change notification; Message and TapPictureCommand raise none.
 */
using Xamarin.Forms;
using XLabs.Data;
using fenmeRen.Model;

namespace norteRa.Friends
{
	public class MessagePostDetailViewMode : ObservableObject
	{
        public MessagePostDetailViewMode()
		{

		}

        public YMessage Message
        {
            get;
            set;
        }

        public string errors { get; set; }

		public string Errors
		{
			get
			{
				return errors;
			}
            set
            {
                errors = value;

                NotifyPropertyChanged(() => Errors);
            }
		}

        public void NotifyQuestionUpdated()
        {

        }

        public Command TapPictureCommand { get; set; }
	}
}
