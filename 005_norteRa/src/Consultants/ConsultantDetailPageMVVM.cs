/*
 * Holds display state for a consultant detail view as a bindable object. Favorite text, online
 * status, the ownership flag, the added flag, action and the three tab flags raise change
 * notifications through the inherited NotifyPropertyChanged helper. The consultant, star images,
 * price, avatar and activities are plain properties that notify nothing. Tab 1 starts visible and
 * tabs 2 and 3 start hidden, and nothing here keeps the three flags exclusive.
 */
using System;
using System.Collections.Generic;
using XLabs.Data;
using Xamarin.Forms;

namespace norteRa.Consultants
{
	public class ConsultantDetailPageMVVM : ObservableObject
	{
		/// <summary>
		/// Every star starts as the empty image, so an unrated consultant shows five empty stars
		/// until a caller replaces them.
		/// </summary>
		public ConsultantDetailPageMVVM ()
		{
			//init stars.
			StarRating0 = "Stars_Empty.png";
			StarRating1 = "Stars_Empty.png";
			StarRating2 = "Stars_Empty.png";
			StarRating3 = "Stars_Empty.png";
			StarRating4 = "Stars_Empty.png";
		}

		public bool CanConsult{ get; set; } = true;

		private string addFavoriteText = String.Empty;

		public string AddFavoriteText {
			get {
				return addFavoriteText;
			}
			set {
				addFavoriteText = value;
				NotifyPropertyChanged (() => AddFavoriteText);
			}
		}

		private string onlineStatus;

		public string OnlineStatus {
			get {
				return onlineStatus;
			}
			set {
				onlineStatus = value;
				NotifyPropertyChanged (() => OnlineStatus);
			}
		}

		private bool isMeConsultant = false;

		public bool IsMeConsultant {
			get {
				return isMeConsultant;
			}
			set {
				isMeConsultant = value;
				NotifyPropertyChanged (() => IsMeConsultant);
			}
		}

		/// <summary>
		/// These public fields back ShowTab1 to ShowTab3, and writing them directly skips the
		/// change notification.
		/// </summary>
		public bool showTab1 = true;

		public bool showTab2 = false;

		public bool showTab3 = false;

		/// <summary>
		/// This auto-property backs IsAdded, and setting it directly does not notify bound views.
		/// </summary>
		public bool isAdded { get; set; }

		public bool IsAdded {
			get {
				return isAdded;
			}
			set {
				isAdded = value;
				NotifyPropertyChanged (() => IsAdded);
			}
		}

		public string action { get; set; }

		public string Action {
			get {
				return action;
			}
			set {
				action = value;
				NotifyPropertyChanged (() => Action);
			}
		}

		public bool ShowTab1 {
			get {
				return showTab1;
			}
			set {
				showTab1 = value;
				NotifyPropertyChanged (() => ShowTab1);
			}
		}

		public bool ShowTab2 {
			get {
				return showTab2;
			}
			set {
				showTab2 = value;
				NotifyPropertyChanged (() => ShowTab2);
			}
		}

		public bool ShowTab3 {
			get {
				return showTab3;
			}
			set {
				showTab3 = value;
				NotifyPropertyChanged (() => ShowTab3);
			}
		}

		/// <summary>
		/// Setting this or any property below after binding does not refresh the view, because none
		/// of them raises a notification.
		/// </summary>
		public fenmeRen.Model.YConsultant Consultant { get; set; }
		// Star rating image properties
		public string StarRating0 { get; set; }
		// Star rating image properties
		public string StarRating1 { get; set; }
		// Star rating image properties
		public string StarRating2 { get; set; }
		// Star rating image properties
		public string StarRating3 { get; set; }
		// Star rating image properties
		public string StarRating4 { get; set; }
		public string ConsultingPrice{ get; set; }
		public Byte[] ThumbnailAvatar{ get; set; }

		public List<fenmeRen.Model.YMessage> Activities { get; set; }
	

	}
}
