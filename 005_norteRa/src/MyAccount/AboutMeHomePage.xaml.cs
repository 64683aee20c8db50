/*
 * Shows the signed-in user's profile and a menu of account actions. The constructor fills the menu
 * and registers the page as a login event listener. Each time the page appears, OnAppearing
 * updates the view model from the current session. It loads the avatar from the local SQLite
 * cache, or else from the server, and then caches it. Taps on list items are dispatched on each
 * item's Parameter string, and users who are not logged in are sent to LoginPage first. Logedin
 * pops a LoginPage left on top of this page's navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen;
using fenmeRen.Controller;
using fenmeRen.Model;
using fenmeRen.Event;
using System.IO;
using norteRa.Util;
using XLabs.Ioc;
using norteRa.QAs;

namespace norteRa.MyAccount
{
	public partial class AboutMeHomePage : ContentPage,LoginEventListener
	{
		/// <summary>
		/// Shared view model set as BindingContext; its MenuItems feed the list, and IsLoggedIn and
		/// Me drive the rest of the bindings.
		/// </summary>
		AboutMeHomePageMVVM mvvm = new AboutMeHomePageMVVM();
		/// <summary>
		/// Kept as one instance because HomeMenuItem has no Equals override, so Contains and Remove
		/// match this exact object; that lets the logout entry be added at most once and removed
		/// reliably.
		/// </summary>
		HomeMenuItem exitMenu = new HomeMenuItem("AboutMe_LogOut.png", "退出账号", "Logout");
		public AboutMeHomePage()
		{
            //#MyQA
            mvvm.MenuItems.Add(new HomeMenuItem("AboutMe_Edit.png", "编辑个人信息", "ShowMyProfile"));
            // Each Parameter string must match a branch in ItemTapped, or tapping the item does
            // nothing.
            mvvm.MenuItems.Add(new HomeMenuItem("AboutMe_MyQuestion.png", "我的问题", "ShowMyQuestions"));
            mvvm.MenuItems.Add(new HomeMenuItem("AboutMe_MyAnwsers.png", "我的回答", "ShowMyAnswers"));

            //#MyConsulting
            mvvm.MenuItems.Add(new HomeMenuItem("AboutMe_MyConsult.png", "我的咨询", "ShowMyConsults"));
			mvvm.MenuItems.Add(new HomeMenuItem("AboutMe_MyMoney.png", "我的账号", "ShowMyAccount"));
			InitializeComponent();


			BindingContext = mvvm;


            // After this registration, Logedin runs whenever a login event is raised, as
            // LoginPage.StartLogin does after a successful login.
            EventManagerController.Instance.LoginEventManager.AddLoginEventListener(this);

		}

       
        /// <summary>
        /// Runs on every appearance, so the menu and profile re-sync after returning from login or
        /// logout; being async void, the awaits below complete after the base call returns.
        /// </summary>
        protected async override void OnAppearing()
        {
 

            if (SessionController.GetInstance().CurrentUser == null)
            {
                mvvm.IsLoggedIn = false;
                // While logged out, a blank user is bound rather than null.
                mvvm.Me = new YUser { Name = string.Empty, Email = string.Empty };

                if (mvvm.MenuItems.Contains(exitMenu))
                {
                    mvvm.MenuItems.Remove(exitMenu);
                }


            }
            else
            {
                mvvm.Me = SessionController.GetInstance().CurrentUser;
    
                //Avatar

                var cachedAvatar = await SqliteDb.SqliteDbManager.Instance.GetUserAvatar(mvvm.Me.Id);
                // A cache hit needs a row with non-empty thumbnail bytes; a missing row, null
                // bytes or zero-length bytes all fall through to the server fetch.
                if(cachedAvatar != null && cachedAvatar.ThumbnailBytes !=null && cachedAvatar.ThumbnailBytes.Length >0 )
                {
                    // The factory lambda builds a fresh MemoryStream each time the image source is
                    // opened, so a consumed stream is never reused.
                    MyAvatar.Source = ImageSource.FromStream(() => new MemoryStream(cachedAvatar.ThumbnailBytes));
                }else
                {
                    // If the server returns nothing or an empty thumbnail, the avatar source is
                    // left unchanged and nothing is cached.
                    var result = await AvatarController.GetInstance().GetAvatar(mvvm.Me.Id);
                    if( (result != null) &&(result.Thumbnail != null) && (result.Thumbnail.Length > 0 ))
                    {
                        MyAvatar.Source = ImageSource.FromStream(() => new MemoryStream(result.Thumbnail));

                        //CacheAvatar
                        var avatarToSave = new SqliteDb.UserAvatar();
                        avatarToSave.UserId = result.UserID;
                        avatarToSave.ThumbnailBytes = result.Thumbnail;
                        avatarToSave.OriginalBytes = result.Original;

                        // Thumbnail and original are both stored, so the next appearance takes the
                        // cache branch above.
                        await SqliteDb.SqliteDbManager.Instance.SaveUserAvatar(avatarToSave);
                    }
                }




                mvvm.IsLoggedIn = true;
                // IsLoggedIn and Me are plain auto-properties, so setting them alone raises no
                // change notification for the bindings.
                mvvm.NotifyChanges();

                // Repeated appearances while logged in would otherwise append the logout entry
                // again each time.
                if (!mvvm.MenuItems.Contains(exitMenu))
                {
                    mvvm.MenuItems.Add(exitMenu);
                }
            }
        }




        //My Profile
		public async void ShowMyProfile(object sender, EventArgs args)
		{
            await Navigation.PushAsync(new MyProfilePage());
		}

        //My Questions
        public async void ShowMyQuestions(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new norteRa.QAs.QuestionDetailPage("myquestion"));
        }
        //My Answers
        public async void ShowMyAnswers(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new norteRa.QAs.QAMyAnswersPage());
        }
        //Edit My tags
        public async  void ShowMyTags(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new MyUserTagPage());
        }

        public async void ShowMyConsults(object sender, EventArgs args)
		{
			
            await Navigation.PushAsync(new MyTransactionPage());
		}


        public async void ShowMyAccount(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new MyAccountPage());
        }


        //Logged out
 		public async void Logout(object sender, EventArgs args)
		{
            // DisplayAlert returns true only when the accept button is chosen; cancelling leaves
            // the session untouched.
            bool isOk = await this.DisplayAlert(string.Empty, "确认退出", "是", "否");
            if (isOk)
            {
                ///Call login controller to logout
                await UserController.GetInstance().Logoff();

                // App-level logoff hook resolved from the XLabs container; it runs after the
                // controller's logoff completes.
                await Resolver.Resolve<IMyAppUtil>().OnUserLogoff();

                if (mvvm.MenuItems.Contains(exitMenu))
                {
                    mvvm.MenuItems.Remove(exitMenu);
                }

                mvvm.IsLoggedIn = false;
                // Unlike the logged-out branch of OnAppearing, Me is cleared to null here.
                mvvm.Me = null;
                mvvm.NotifyChanges();
            }
		}

        public async void ShowLogin(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new LoginPage());
        }


        //点击item事件
        public async void ItemTapped(object sender, EventArgs args)
        {
            // SelectedItem may be null; that case is handled only after the login check below.
            var item = (HomeMenuItem)listView.SelectedItem;
            // Any tap while not logged in opens the login page, whatever item was chosen.
            if (SessionController.GetInstance().CurrentUser == null) //如果没登录，则立刻跳转登录页面
            {
                await Navigation.PushAsync(new LoginPage());
                return;
            }

            if (item != null)
            {
                // Handlers are async void and called without await, so navigation proceeds after
                // this method returns; an unmatched Parameter falls through with no action.
                if (item.Parameter == "ShowMyProfile")
                {
                    this.ShowMyProfile(sender, args);

                }else if (item.Parameter == "ShowMyQuestions")
                {
                    this.ShowMyQuestions(sender, args);

                }else if (item.Parameter == "ShowMyAnswers")
                {
                    this.ShowMyAnswers(sender, args);
                }
                else if (item.Parameter == "ShowMyTags")
                {
                    this.ShowMyTags(sender, args);

                }else if (item.Parameter == "ShowMyConsults")
                {
                    this.ShowMyConsults(sender, args);

                }else if (item.Parameter == "ShowMyAccount")
                {
                    this.ShowMyAccount(sender, args);

                }else if (item.Parameter == "Logout")
                {
                    this.Logout(sender, args);
                }            
            }
        }

        /// <summary>
        /// Called through LoginEventManager; it pops without animation, and only when a LoginPage
        /// is on top of this page's own navigation stack.
        /// </summary>
        public void Logedin(LoginEvent e)
        {
            var count = this.Navigation.NavigationStack.Count;
            if(count > 0)
            {
                var topPage = this.Navigation.NavigationStack[count - 1];
                if(topPage is LoginPage)
                {
                    this.Navigation.PopAsync(false);
                }
            }
        }
    }
}
