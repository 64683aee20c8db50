using Xamarin.Forms;
using XLabs.Forms.Controls;

namespace norteRa
{
    /// <summary>
    /// The app's root: five tabs (home, questions, consultants, friends, account), each page in
    /// its own navigation stack. A new one drops every earlier stack.
    /// </summary>
    public class MainTabbedPage : ExtendedTabbedPage
    {
        public MainTabbedPage()
        {
            BackgroundColor = Color.White;
            TintColor = Color.White;
            BarTintColor = Color.Blue;

            // Tab order is home, recommended, consultants, friends, account.
            Children.Add(Tab(new norteRa.Home.QuestionHomePage()));
            Children.Add(Tab(new norteRa.QAs.QuestionDetailPage("recommend")));
            Children.Add(Tab(new norteRa.Consultants.ConsultantMasterPage()));
            Children.Add(Tab(new norteRa.Friends.FriendMasterPage()));
            Children.Add(Tab(new norteRa.MyAccount.AboutMeHomePage()));
        }

        /// <summary>
        /// The account tab, whose root is AboutMeHomePage.
        /// </summary>
        public NavigationPage AccountTab => (NavigationPage)Children[4];

        static NavigationPage Tab(Page root)
        {
            var navigationPage = new NavigationPage(root);
            NavigationPage.SetHasNavigationBar(navigationPage, true);
            return navigationPage;
        }
    }
}
