/*
 * Two Entry behaviours plus a page with its view model. MaxLengthValidator cuts text to a bindable
 * limit, and NumberValidatorBehavior turns the text red when it does not parse as a number. Each
 * behaviour hooks TextChanged when attached and unhooks it when detached. The page builds its view
 * model with pictures hidden and no errors, binds to it, and pops itself when submit is clicked.
 */
using System;
using Xamarin.Forms;
using XLabs.Data;
using XLabs.Forms.Controls;
using fenmeRen;
using fenmeRen.Controller;

namespace norteRa.Friends
{
	//this is for behavior handling limit length
	public class MaxLengthValidator : Behavior<Entry>
	{
		/// <summary>
		/// Defaults to 0, so unless MaxLength is set, any non-empty text is cut to empty.
		/// </summary>
		public static readonly BindableProperty MaxLengthProperty =
			BindableProperty.Create("MaxLength", typeof(int), typeof(MaxLengthValidator), 0);

		public int MaxLength
		{
			get { return (int)GetValue(MaxLengthProperty); }
			set { SetValue(MaxLengthProperty, value); }
		}

		protected override void OnAttachedTo(Entry bindable)
		{

			bindable.TextChanged += bindable_TextChanged;
		}

		void bindable_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (e.NewTextValue.Length > 0)
			{
				// Setting the shortened Text raises TextChanged again, but the new value already
				// fits, so the second pass changes nothing; for example, MaxLength 4 turns "12345"
				// into "1234".
				if (e.NewTextValue.Length > MaxLength)
				{
					((Entry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
				}
			}
		}

		protected override void OnDetachingFrom(Entry bindable)
		{

			bindable.TextChanged -= bindable_TextChanged;
		}
	}

	//This is to verify if it is all number
	public class NumberValidatorBehavior : Behavior<Entry>
	{
		protected override void OnAttachedTo(Entry entry)
		{
			entry.TextChanged += OnEntryTextChanged;
			base.OnAttachedTo(entry);
		}

		protected override void OnDetachingFrom(Entry entry)
		{
			entry.TextChanged -= OnEntryTextChanged;
			base.OnDetachingFrom(entry);
		}

		void OnEntryTextChanged(object sender, TextChangedEventArgs args)
		{
			double result;
			// TryParse follows the current culture, and empty text also fails, so a cleared entry
			// turns red; "12.5" keeps the default colour while "12a" turns red.
			bool isValid = Double.TryParse(args.NewTextValue, out result);
			((Entry)sender).TextColor = isValid ? Color.Default : Color.Red;
		}
	}

	public class FriendInviteOKViewMode : ObservableObject
    {
        public FriendInviteOKViewMode()
        {
        }
        public bool isShowPictures { get; set; }
        public string errors { get; set; }

        public Command TapPictureCommand { get; set; }
        /// <summary>
        /// The public setters raise PropertyChanged so bound views refresh; writing the lower-case
        /// properties directly sets the value without notifying.
        /// </summary>
        public bool IsShowPictures
        {
            get { return isShowPictures; }
            set
            {
                isShowPictures = value;
                NotifyPropertyChanged(() => IsShowPictures);
            }
        }

        public string Errors
        {
            get { return errors; }
            set
            {
                errors = value;
                NotifyPropertyChanged(() => Errors);
            }
        }

        public void NotifyQuestionUpdated()
        {
		}
    }

	public partial class FriendInviteOKPage : ContentPage
	{
		public FriendInviteOKViewMode mvvm { get; set; }
		public FriendInviteOKPage()
		{
			mvvm = new FriendInviteOKViewMode
			{
				IsShowPictures = false,
				Errors = String.Empty  

			};
			this.Title = "邀请好友";

			InitializeComponent();
			this.BindingContext = mvvm;
		}
		public async void OnSubmitButtonClicked(object sender, EventArgs args)
		{
			await Navigation.PopAsync();
		}
	}
}
