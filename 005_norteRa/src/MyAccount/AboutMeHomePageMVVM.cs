/*
 * Provides the view model for AboutMeHomePage and the menu item type its list binds to. IsLoggedIn
 * and Me are plain auto-properties, so the page assigns them and then calls NotifyChanges to raise
 * notifications for both together.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Data;
using XLabs.Ioc;
using fenmeRen.Model;
using fenmeRen.Controller;
using FFImageLoading.Forms;
using MR.Gestures;

namespace norteRa.MyAccount
{
	public class AboutMeHomePageMVVM : ObservableObject
	{
		public System.Collections.ObjectModel.ObservableCollection<HomeMenuItem> MenuItems { get; set;} = 
			new System.Collections.ObjectModel.ObservableCollection<HomeMenuItem>();

		public AboutMeHomePageMVVM() : base()
		{
		}
		public bool IsLoggedIn { get; set; }
		public YUser Me {get;set;}
		public void NotifyChanges()
		{
			NotifyPropertyChanged (() => IsLoggedIn);
			NotifyPropertyChanged (() => Me);
		}
	}
	/// <summary>
	/// Parameter holds the name that AboutMeHomePage.ItemTapped compares against to choose a
	/// handler.
	/// </summary>
	public class HomeMenuItem
	{
		public HomeMenuItem(string source, string Label, string param)
		{
			ImageSource = source;
			Title = Label;
			Parameter = param;
		}
		public string ImageSource { get; set; }
		public string Title { get; set; }
		public string Parameter { get; set; }
	}
}
