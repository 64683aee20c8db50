/*
 * Drives a consultant list page with tabs for recommended consultants, the user's favourites and
 * consultants available now, a history tab that opens another page, and free-text search. The
 * static category string, set by ShowConsultants or by the search button, decides which source
 * SearchConsultants loads from and what LoadMore appends. Item appear and disappear events track
 * whether the last row is on screen, and an upward swipe on a cell then pages in more rows through
 * LoadMore. Login and logout events, registered in the constructor, reset the page to the
 * recommended tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using fenmeRen.Model;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Event;

using norteRa.MyAccount;
using norteRa.Message;
using norteRa;

namespace norteRa.Consultants
{
	public partial class ConsultantMasterPage : ContentPage, LogoutEventListener, LoginEventListener
	{
		public ConsultantList Consultants { get; set; }
		/// <summary>
		/// Static, so a mode picked on one instance is read by every instance; the values set are
		/// "system", "search", "favorite" and "room".
		/// </summary>
		public static string category { get; set; }
		/// <summary>
		/// Set in pairs with CanAddFavorite: the favourites tab sets this true and CanAddFavorite
		/// false, while the system and search tabs do the reverse.
		/// </summary>
		public bool CanRemove { get; set; }
		public bool CanAddFavorite { get; set; }
		/// <summary>
		/// True only after the "room" tab is chosen; every other tab except history sets it false.
		/// </summary>
		public bool IsInAvailableConsultingMode { get; set; }
		public ICommand ViewConsultantsCommand { get; set; }

		public string HeaderText { get; set; }
		/// <summary>
		/// Static; refreshed by ShowConsultants for a logged-in user and by the favourite load in
		/// SearchConsultants.
		/// </summary>
		public static List<YConsultant> MyFavoriteConsultantList { get; set; }

		/// <summary>
		/// True while the last row of Consultants is on screen; set by OnItemAppearing and cleared
		/// by OnItemDisappearing and LoadMore.
		/// </summary>
		private bool lastVisible = false;
		/// <summary>
		/// False once a page comes back shorter than the page size: the list has all there is.
		/// </summary>
		private bool hasMore = true;

		public ConsultantMasterPage()
		{
			Consultants = new ConsultantList();

			InitializeComponent();

			// Bound from the view with a tab name as parameter; the Task returned by
			// ShowConsultants is not awaited here.
			ViewConsultantsCommand = new Command<string>((t)=>
				{
					ShowConsultants(t);
				});

			// The page binds to itself, so the XAML reads Consultants, the flags and the command
			// from this instance.
			BindingContext = this;
			listView.ItemAppearing += OnItemAppearing;
			listView.ItemDisappearing += OnItemDisappearing;

			// Starting in "system" mode makes the SearchConsultants call below load the first page
			// of recommended consultants.
			category = "system";
			CanRemove = false;
			CanAddFavorite = true;
			HeaderText = "导师";

			// After these registrations, Logedout and Logedin run whenever the session changes.
			EventManagerController.Instance.LogoutEventManager.AddLogoutEventListener(this);
			EventManagerController.Instance.LoginEventManager.AddLoginEventListener(this);

			SearchConsultants(null, null);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Width is not positive before the first layout, so the search box keeps its XAML
			// width until then and afterwards spans the page less 20 units.
			if (Width > 0) 
			{
				searchText.WidthRequest = Width - 20;
			}

			YUser user = SessionController.GetInstance().CurrentUser;
			if (user != null)
			{
				categoryTab1.Text = user.UsertypeStr == "consultant" ? "其他导师" : "导师推荐";
			}
			else
			{
				categoryTab1.Text = "导师推荐";
			}
		}

		/// <summary>
		/// Switches tabs: sets the mode, flags, header label and tab colours, then reloads through
		/// SearchConsultants; "history" instead pushes MyTransactionPage and leaves category as it
		/// was. IsBusy is set for the whole call and is cleared again on each early return.
		/// </summary>
		public async Task ShowConsultants(string viewname)
		{
			IsBusy = true;

			YUser user = SessionController.GetInstance().CurrentUser;
			if (user != null)
			{
				// Fetched on every tab switch for a logged-in user before any branch runs, so the
				// favourites are current whichever tab follows.
				MyFavoriteConsultantList = await ConsultantController.GetInstance().GetMyFavoriteConsultant();
				categoryTab1.Text = user.UsertypeStr == "consultant" ? "其他导师" : "导师推荐";
			}
			// Favourites and the available list need a session: a guest goes to the login flow
			// and the tab shown stays as it was.
			else if (viewname == "favorite" || viewname == "room")
			{
				await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);
				IsBusy = false;
				return;
			}


			if (viewname == "searchconsultant")
			{
				setTabBackgroundColor (viewname);
				IsInAvailableConsultingMode = false;
				labelText.Text = "搜素结果";
				// searchText is left as typed, so the search reuses the current query.
				ConsultantMasterPage.category = "search";
				CanRemove = false;
				CanAddFavorite = true;
				await SearchConsultants (null, null);
			}
			else if (viewname == "room")
			{
				setTabBackgroundColor (viewname);
				labelText.Text = "当前在线可以咨询的导师";
				IsInAvailableConsultingMode = true;
				ConsultantMasterPage.category = "room";
				await SearchConsultants (null, null);
			}
			else if (viewname == "history")
			{
				// The guard above covers only favourites and room, so a guest asking for history
				// is caught here.
				if (SessionController.GetInstance().CurrentUser == null)
				{
					await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);
					IsBusy = false;
					return;
				}
					
				IsInAvailableConsultingMode = false;
				MyTransactionPage history = new MyTransactionPage ();
				await this.Navigation.PushAsync (history);
			}
			else if (viewname == "system")
			{
				setTabBackgroundColor (viewname);
				labelText.Text = "推荐导师";
				IsInAvailableConsultingMode = false;
				CanRemove = false;
				CanAddFavorite = true;
				ConsultantMasterPage.category = "system";
				searchText.Text = string.Empty;
				await SearchConsultants (null, null);
			}
			else if (viewname == "favorite")
			{
				setTabBackgroundColor (viewname);
				labelText.Text = "我收藏的导师";
				IsInAvailableConsultingMode = false;
				CanRemove = true;
				CanAddFavorite = false;
				ConsultantMasterPage.category = "favorite";
				searchText.Text = string.Empty;
				await SearchConsultants(null, null);
			}


			IsBusy = false;
		}

		/// <summary>
		/// Highlights the tab matching category with the selected colour as background and white
		/// text; every other tab gets the normal background with the selected colour as text, so a
		/// name such as "search" leaves all four unhighlighted.
		/// </summary>
		private void setTabBackgroundColor(string category)
		{
			Color categoryTabNormalBgColor = Color.FromHex ("#F0F0F0");
			Color categoryTabSelectedBgColor = Color.FromHex ("#00A1E9");

			if (category == "system")
			{
				categoryTab1.BackgroundColor = categoryTabSelectedBgColor;
				categoryTab1.TextColor = Color.White;
			}
			else
			{
				categoryTab1.BackgroundColor = categoryTabNormalBgColor;
				categoryTab1.TextColor = categoryTabSelectedBgColor;
			}

			if (category == "favorite") 
			{
				categoryTab2.BackgroundColor = categoryTabSelectedBgColor;
				categoryTab2.TextColor = Color.White;
			}
			else
			{
				categoryTab2.BackgroundColor = categoryTabNormalBgColor;
				categoryTab2.TextColor = categoryTabSelectedBgColor;
			}

			if (category == "room")
			{
				categoryTab3.BackgroundColor = categoryTabSelectedBgColor;
				categoryTab3.TextColor = Color.White;
			}
			else
			{
				categoryTab3.BackgroundColor = categoryTabNormalBgColor;
				categoryTab3.TextColor = categoryTabSelectedBgColor;
			}

			if (category == "history")
			{
				categoryTab4.BackgroundColor = categoryTabSelectedBgColor;
				categoryTab4.TextColor = Color.White;
			}
			else
			{
				categoryTab4.BackgroundColor = categoryTabNormalBgColor;
				categoryTab4.TextColor = categoryTabSelectedBgColor;
			}
		}

		/// <summary>
		/// XAML event handler; it passes its non-null sender on, which puts SearchConsultants into
		/// search mode.
		/// </summary>
		public async void OnSearchButtonPressed(object sender, EventArgs args)
		{
			await SearchConsultants(sender, args);
		}

		/// <summary>
		/// Replaces the list with the first page for the current category. A non-null sender means
		/// the search button fired it and forces "search"; tab switches pass null and keep the
		/// category they set.
		/// </summary>
		public async Task SearchConsultants(object sender, EventArgs args)
		{
			if (sender != null)
			{
				ConsultantMasterPage.category = "search";
			}

			// Checked after the sender override, so a search from the button never needs a
			// session.
			if ((category == "favorite" || category == "room") &&
				SessionController.GetInstance().CurrentUser == null)
			{
				await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);
				return;
			}

			// Clearing first makes Consultants.Count zero below, so every load here starts at
			// offset 0.
			Consultants.Clear();

			if (ConsultantMasterPage.category == "system")
			{
				var recommendConsultants = await ConsultantController.GetInstance().GetRecommendedConsultants(Consultants.Count, AppConfig.PageSize);
				// With a page size of 20, a full page of 20 leaves hasMore true, while 12 results
				// set it false and stop further paging.
				hasMore = recommendConsultants.Count == AppConfig.PageSize;

				foreach(var consultant in recommendConsultants)
				{
					Consultants.Add(consultant);
				}
			}
			else if (ConsultantMasterPage.category == "favorite")
			{
				// Favourites arrive as one whole list, with no offset or page size.
				ConsultantMasterPage.MyFavoriteConsultantList = await ConsultantController.GetInstance().GetMyFavoriteConsultant();

				foreach (var consultant in ConsultantMasterPage.MyFavoriteConsultantList)
				{
					Consultants.Add(consultant);
				}
			}
			else if (ConsultantMasterPage.category == "room")
			{
				// One page from offset 0; hasMore keeps whatever the previous mode set, and
				// LoadMore does not page this mode.
				var availableConsultants = await ConsultantController.GetInstance().GetAvailableConsultants(0, AppConfig.PageSize);

				foreach(var consultant in availableConsultants)
				{
					Consultants.Add(consultant);
				}
			}
			else
			{
				// Reached for "search" and any other category, querying with the text in the
				// search box.
				var searchResult = await ConsultantController.GetInstance().SearchConsultants(searchText.Text, Consultants.Count, AppConfig.PageSize);
				hasMore = searchResult.Count == AppConfig.PageSize;

				foreach(var consultant in searchResult)
				{
					Consultants.Add(consultant);
				}
			}

			Consultants.NotifyChanges();
		}


		public async void ItemTapped(object sender, EventArgs args)
		{
			// The selected item is taken as the tapped consultant, and its education is filled in
			// before the detail page is built from it.
			var consultant = (YConsultant)listView.SelectedItem;
			await UserController.GetInstance().PopulateEducation(consultant);
			var consultantDetailPage = new ConsultantDetailPage(consultant);
			await this.Navigation.PushAsync(consultantDetailPage);
		}

		void Cell_Swiped(object sender, MR.Gestures.SwipeEventArgs e)
		{
			if (e.Direction == MR.Gestures.Direction.Up)
			{
				// Paging needs an upward swipe while the last row is on screen, and stops once a
				// short page has cleared hasMore.
				if (lastVisible == true && hasMore == true)
					LoadMore();
			}
		}

		async void AddRemoveFavorite(object sender, EventArgs args)
		{
			var button = (Button)sender;
			var consultant = (YConsultant)button.CommandParameter;
			if (consultant == null) return;

			// On the favourites tab the button removes after confirmation; on every other tab it
			// adds.
			if (ConsultantMasterPage.category == "favorite")
			{
				bool result = await this.DisplayAlert("确认", "确实要删除?", "Yes", "No");
				if (result)
				{
					var success = await ConsultantController.GetInstance().RemoveMyConsultant(consultant);
					if (!success)
					{
						await this.DisplayAlert("出错", "请稍后再试", "OK");
					}
					else
					{
						// The row leaves the local list only after the server reports success, so
						// a failed removal keeps it shown.
						Consultants.Remove(consultant);
						Consultants.NotifyChanges();
					}
				}
			}
			else
			{
				var success = await ConsultantController.GetInstance().Add2MyConsultant(consultant);
				if (!success)
				{
					// A false result from the add is reported as the consultant being already
					// added.
					await this.DisplayAlert("出错", "已经加入", "OK");
				}
				else
				{
					await this.DisplayAlert("成功", "添加成功", "OK");
				}
			}
		}

		/// <summary>
		/// Appends the next page using the current Count as offset; only "system" and "search"
		/// page. The last item counts as off screen till the new last one appears, so another
		/// swipe meanwhile loads nothing.
		/// </summary>
		async void LoadMore()
		{
			lastVisible = false;
			if (ConsultantMasterPage.category == "system")
			{
				var recommendConsultants = await ConsultantController.GetInstance().GetRecommendedConsultants(Consultants.Count, AppConfig.PageSize);
				// The offset is the current Count: with 40 rows loaded, the request starts at row
				// 40 and the results are appended after them.
				hasMore = recommendConsultants.Count == AppConfig.PageSize;

				foreach(var consultant in recommendConsultants)
				{
					Consultants.Add(consultant);
				}
			}
			else if (ConsultantMasterPage.category == "search")
			{
				var users = await ConsultantController.GetInstance().SearchConsultants(searchText.Text, Consultants.Count, AppConfig.PageSize);
				hasMore = users.Count == AppConfig.PageSize;

				foreach(var u in users)
				{
					Consultants.Add(u);
				}
			}

			Consultants.NotifyChanges();
		}

		async void OnItemAppearing(object Sender, ItemVisibilityEventArgs e)
		{
			var item = (YConsultant)e.Item;

			// This guard keeps the index Count - 1 from being -1 on an empty list.
			if (Consultants.Count < 1)
			{
				return;
			}

			// The event item is compared by reference with the last element of Consultants.
			if (item == Consultants[Consultants.Count - 1])
			{
				lastVisible = true;
			}
		}

		async void OnItemDisappearing(object Sender, ItemVisibilityEventArgs e)
		{
			var item = (YConsultant)e.Item;

			if (Consultants.Count < 1)
			{
				return;
			}

			if (item == Consultants[Consultants.Count - 1])
			{
				lastVisible = false;
			}
		}


		public void Logedout(LogoutEvent e)
		{
			ResetController();
		}

		public void Logedin(LoginEvent e)
		{
			// If the login page is on top of the stack, it is popped so the user lands back here,
			// and the page then resets.
			int count = this.Navigation.NavigationStack.Count;

			if (count > 0)
			{
				Page currentPage = this.Navigation.NavigationStack[count - 1];

				if (currentPage is MyAccount.LoginPage)
				{
					this.Navigation.PopAsync (false);
				}
			}

			ResetController();
		}

		/// <summary>
		/// Used on both login and logout, so the reload and the favourites fetch in ShowConsultants
		/// see the new session state.
		/// </summary>
		public async void ResetController()
		{
			ConsultantMasterPage.category = "system";
			await ShowConsultants (ConsultantMasterPage.category);
		}

		public async void GotoMessages(object sender, EventArgs args)
		{
			var msgDetailPage = new MessageDetailPage();
			await this.Navigation.PushAsync(msgDetailPage);
		}

		public async void GotoConsultantSettings(object sender, EventArgs args)
		{
			// Guests get the login page; logged-in users who are not consultants get no page at
			// all.
			if (SessionController.GetInstance().CurrentUser == null)
			{
				var loginPage = new LoginPage();
				await this.Navigation.PushAsync(loginPage);
				return;
			}

			if (SessionController.GetInstance().CurrentUser.UsertypeStr == "consultant")
			{
				var consultantSettingsPage = new ConsultantSettingsPage();
				// Settings open modally, unlike the other pages, which are pushed onto the
				// navigation stack.
				await this.Navigation.PushModalAsync(consultantSettingsPage);
			};
		}
	}
}
