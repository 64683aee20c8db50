/*
 * Shows one consultant's profile page. The constructor fills a view model with star images, a
 * formatted price and a default action label, then starts an async refresh that reloads the
 * consultant, loads event messages and sets the favorite label before assigning the
 * BindingContext. OnAppearing queries the online status to choose the action label and decides
 * whether the add-friend controls apply. StartConsulting branches on that label's text, so the
 * label also serves as state. AddFriend checks an in-memory list and then the SQLite store before
 * sending a request, and records a successful request in both.
 */
using Xamarin.Forms;
using System;
using System.Net.Http;
using System.Xml.Serialization;
using norteRa.SqliteDb;
using fenmeRen.Controller;
using fenmeRen.Model;
using norteRa.Chatroom;
using fenmeRen.Config;
using norteRa.Message;
using fenmeRen;

namespace norteRa.Consultants
{
    public partial class ConsultantDetailPage : ContentPage
    {
        /// <summary>
        /// Shared by every handler, but it only becomes the page's binding context once
        /// pullMoreInfo has finished.
        /// </summary>
        ConsultantDetailPageMVVM mvvm;
        /// <summary>
        /// Index of the selected tab: 0 details, 1 activities, 2 rating. It starts at 0, so the
        /// details tab counts as selected.
        /// </summary>
        int lasttab = 0;
        /// <summary>
        /// Holds the object passed in, because pullMoreInfo replaces mvvm.Consultant with a freshly
        /// fetched copy. The friend, price and booking code read this field instead.
        /// </summary>
        YConsultant consultantToCall;

        public ConsultantDetailPage(YConsultant consultant)
        {
            this.mvvm = new ConsultantDetailPageMVVM();

            this.mvvm.Consultant = consultant;
            this.consultantToCall = consultant;
            this.mvvm.ThumbnailAvatar = consultant.ThumbnailAvatar;

            // A missing rate is treated as 3, which yields three full stars and two untouched
            // slots.
            var rating = this.mvvm.Consultant.Rate.HasValue ? this.mvvm.Consultant.Rate.Value : 3f;

            // Each slot is set to half at x.5 and overwritten with full at the next whole number.
            // Slots below their threshold keep the view model's default. Example: 3.5 gives slots
            // 0–2 full, slot 3 half, and slot 4 unchanged.
            if (rating >= 0.5)
                this.mvvm.StarRating0 = "Stars_HalfVertical.png";
            if (rating >= 1f)
                this.mvvm.StarRating0 = "Stars_Full.png";

            if (rating >= 1.5)
                this.mvvm.StarRating1 = "Stars_HalfVertical.png";
            if (rating >= 2f)
                this.mvvm.StarRating1 = "Stars_Full.png";

            if (rating >= 2.5)
                this.mvvm.StarRating2 = "Stars_HalfVertical.png";
            if (rating >= 3f)
                this.mvvm.StarRating2 = "Stars_Full.png";

            if (rating >= 3.5)
                this.mvvm.StarRating3 = "Stars_HalfVertical.png";
            if (rating >= 4f)
                this.mvvm.StarRating3 = "Stars_Full.png";

            if (rating >= 4.5)
                this.mvvm.StarRating4 = "Stars_HalfVertical.png";

            // The last star uses "greater than 4.9" rather than 5, so 4.95 shows full while
            // exactly 4.9 shows half.
            if (rating > 4.9)
                this.mvvm.StarRating4 = "Stars_Full.png";

            // The int cast drops any fraction before dividing by 100. For example, 2550 becomes
            // 25.50 and 1999.7 becomes 19.99. A null price shows as 0.00.
            double price = (consultant.Price == null) ? 0 : (int)(consultant.Price.Value) / 100d;

            // Produces text such as "$25.50/30分钟".
            this.mvvm.ConsultingPrice = "$" + price.ToString("0.00") + "/30分钟";
            // This is only the initial label. OnAppearing overwrites it whenever the status is 0,
            // 1 or 2.
            this.mvvm.Action = "立即咨询";

            InitializeComponent();

            var tapGestureRecognizer = new TapGestureRecognizer();
            // Tapping the avatar opens a modal page keyed by the consultant's UserId.
            tapGestureRecognizer.Tapped += async (sender, e) =>
            {
                await this.Navigation.PushModalAsync(new DisplayAvatarPage(consultant.UserId));
            };
            Avatar.GestureRecognizers.Add(tapGestureRecognizer);

            // Async void, so the constructor continues at the first await and the page is built
            // before any data arrives.
            this.pullMoreInfo();
        }

        private async void pullMoreInfo()
        {
            // The lookup uses the Id of the consultant passed in. From here on, mvvm.Consultant is
            // the fetched copy.
            this.mvvm.Consultant = await ConsultantController.GetInstance().GetConsultantById(this.mvvm.Consultant.Id);

            // Loads the first page (offset 0, AppConfig.PageSize items) of the session user's
            // messages in the "event" category for the activities tab.
            this.mvvm.Activities = await fenmeRen.Controller.MessageController.GetInstance().GetMyMessagesByCategory("event", 0, AppConfig.PageSize);

            //On Favor text
            if (SessionController.GetInstance().CurrentUser == null)
                this.mvvm.AddFavoriteText = string.Empty;
            else
            {
                //find if it is in my favour list
                var favour = await ConsultantController.GetInstance().GetMyFavoriteConsultant();

                // Linear scan that compares Ids and stops at the first match.
                var isFound = false;
                foreach (var fav in favour)
                {
                    if (fav.Id == this.mvvm.Consultant.Id)
                    {
                        isFound = true;
                        break;
                    }
                }

                if (isFound)
                {
                    this.mvvm.AddFavoriteText = "已收藏";
                }
                else
                {
                    this.mvvm.AddFavoriteText = "＋收藏";
                }
            }

            // Bound views stay empty until every await above has completed. Assigning the view
            // model here makes all the filled values show at once.
            this.BindingContext = this.mvvm;
        }

        /// <summary>
        /// Runs every time the page appears, so returning to it refreshes the status and friend
        /// state.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            //status
            var status = await ConsultantController.GetInstance().GetOnlineStatus(this.mvvm.Consultant.Id);
            // 0 offline, 1 busy, 2 idle. Only idle sets the label that StartConsulting treats as
            // "chat now". Any other value leaves both properties as they were.
            if (status == 0)
            {
                this.mvvm.OnlineStatus = "当前不在线";
                this.mvvm.Action = "立即预约";
            }
            else if (status == 1)
            {//busy
                this.mvvm.OnlineStatus = "当前在线但忙碌";
                this.mvvm.Action = "立即预约";
            }
            else if (status == 2)
            {
                this.mvvm.OnlineStatus = "当前在线空闲";
                this.mvvm.Action = "立即咨询";
            }

            var me = fenmeRen.Controller.SessionController.GetInstance().CurrentUser;
            if (me != null)
            {
                // IsMeConsultant ends up true only when the viewer is a consultant who is not yet
                // a friend of this consultant.
                if (me.UsertypeStr == "consultant")//ifme is a consultant, hide favour and ask consulting button
                {
                    var isFriend = await FriendController.GetInstance().IsFriend(this.consultantToCall.UserId, me.Id);

                    if (isFriend)
                    {
                        this.mvvm.IsMeConsultant = false;
                    }
                    else
                    {
                        // Checks the in-memory list first and then SQLite, the same order
                        // AddFriend uses, so a request sent in an earlier session still counts.
                        if (FriendController.GetInstance().GetFriendRequestSent().Contains(this.consultantToCall.UserId))
                        {
                            this.mvvm.IsAdded = true;
                        }
                        else
                        {
                            var isadd = await SqliteDbManager.Instance.IsFriendRequestSent(this.consultantToCall.UserId);
                            
                            if (isadd)
                                this.mvvm.IsAdded = true;
                            else
                                this.mvvm.IsAdded = false;
                        }
                        this.mvvm.IsMeConsultant = true;
                    }
                }
                else
                    this.mvvm.IsMeConsultant = false;
            }
            else
                this.mvvm.IsMeConsultant = false;
        }       

        public void ShowDetails(object sender, EventArgs args)
        {
            // When details is already selected, this method only recolors the tab. Unlike the
            // other two tab handlers, it applies the selected colors unconditionally.
            if (this.lasttab != 0)
            {
                this.HideLastTab(this.lasttab);

                this.mvvm.ShowTab1 = true;
                this.lasttab = 0;
            }

            this.categoryTab1.TextColor = Color.White;
            this.categoryTab1.BackgroundColor = Color.FromHex("#00A1E9");
        }

        public void ShowActivities(object sender, EventArgs args)
        {
            if (this.lasttab != 1)
            {
                this.HideLastTab(this.lasttab);
                this.mvvm.ShowTab2 = true;
                this.lasttab = 1;

                this.categoryTab2.TextColor = Color.White;
                this.categoryTab2.BackgroundColor = Color.FromHex("#00A1E9");
            }
        }

        public void ShowRating(object sender, EventArgs args)
        {
            if (this.lasttab != 2)
            {
                this.HideLastTab(this.lasttab);
                this.mvvm.ShowTab3 = true;
                this.lasttab = 2;

                this.categoryTab3.TextColor = Color.White;
                this.categoryTab3.BackgroundColor = Color.FromHex("#00A1E9");
            }
        }

        public async void AddFavorite(object sender, EventArgs args)
        {
            // Passes the refreshed consultant. On success, the label switches to "已收藏" without
            // querying the favorites list again.
            var result = await ConsultantController.GetInstance().Add2MyConsultant(this.mvvm.Consultant);
            if (result)
            {
                await this.DisplayAlert("成功", "添加成功", "OK");
                this.mvvm.AddFavoriteText = "已收藏";
            }
            else
            {
                await this.DisplayAlert("失败", "添加失败, 请再试", "OK");
            }
        }

        public void Cell_ActivitySwiped(object sender, EventArgs args)
        {

        }

        async public void StartConsulting(object sender, EventArgs args)
        {
            // A logged-out user is handed off to the login handling and nothing else happens.
            if (SessionController.GetInstance().CurrentUser == null)
            {
                await SolnenexUtil.HandleUserNotLoggedIn(this.Navigation);
                return;
            }

            // Compares against the literal label text set in OnAppearing, so changing that string
            // changes which branch runs.
            if (this.mvvm.Action == "立即咨询")
            {
                var chatStartPage = new ChatStartPage(this.consultantToCall);

                await this.Navigation.PushAsync(chatStartPage);
            }
            else
            {
                var accountDetail = await SessionController.GetInstance().GetAccount();
                // A missing price counts as 0, so any balance of at least zero passes the check
                // below.
                var consultationPrice = this.consultantToCall.Price == null ? 0f : this.consultantToCall.Price.Value;

                if (accountDetail.Balance >= consultationPrice)
                {
                    // The booking URL carries the consultant Id as cid and the current user Id as
                    // sid, and it opens outside the app through Device.OpenUri.
                    var reserveurl = AppConfig.ScheduleURL + "?cid=" + this.consultantToCall.Id + "&sid=" + SessionController.GetInstance().CurrentUser.Id;

                    Device.OpenUri(new Uri(reserveurl));
                }
                else
                    await this.DisplayAlert("Failed", "您的余额不够，请到账户充值", "OK");
            }
        }

        async public void ViewActivityDetails(object sender, EventArgs args)
        {
            // Reads the list's current selection rather than the event arguments.
            var mes = (fenmeRen.Model.YMessage) this.ActivityListView.SelectedItem;

            var page = new MessageDisplayPage(mes);

            page.Title = mes.Title;

            await this.Navigation.PushAsync(page);
        }

        public void ActivityTapped(object sender, EventArgs args)
        {
            // Forwards the tap to the same navigation as ViewActivityDetails.
            this.ViewActivityDetails(sender, args);
        }

        /// <summary>
        /// Returns one tab to the unselected style (white background, blue text), the inverse of
        /// the selected style, and hides its content.
        /// </summary>
        void HideLastTab(int lasttab)
        {
            if (lasttab == 0)
            {
                this.mvvm.ShowTab1 = false;
                this.categoryTab1.BackgroundColor = Color.White;
                this.categoryTab1.TextColor = Color.FromHex("#00A1E9");
            }
            if (lasttab == 1)
            {
                this.mvvm.ShowTab2 = false;
                this.categoryTab2.BackgroundColor = Color.White;
                this.categoryTab2.TextColor = Color.FromHex("#00A1E9");
            }
            if (lasttab == 2)
            {
                this.mvvm.ShowTab3 = false;
                this.categoryTab3.BackgroundColor = Color.White;
                this.categoryTab3.TextColor = Color.FromHex("#00A1E9");
            }
        }

        async public void AddFriend(object sender, EventArgs e)
        {
            try
            {
                // Stops early without sending when a request to this user is already known in
                // memory or in SQLite.
                if (FriendController.GetInstance().GetFriendRequestSent().Contains(this.consultantToCall.UserId))
                {
                    this.mvvm.IsAdded = true;
                    return;
                }
                else
                {
                    var isadd = await SqliteDbManager.Instance.IsFriendRequestSent(this.consultantToCall.UserId);
                    
                    if (isadd)
                    {
                        this.mvvm.IsAdded = true;
                        return;
                    }
                }

                var friend = new YFriend();
                friend.FromUserId = SessionController.GetInstance().CurrentUser.Id;
                friend.ToUserId = this.consultantToCall.UserId;
                // The timestamp is stored in UTC.
                friend.CreatedDate = DateTime.UtcNow;
                friend.Status = (int)(FriendStatus.ADD);

                // A failed request (-1) is not recorded, so the user may send it again.
                var result = await FriendController.GetInstance().SendFriendRequest(friend);
                // A result of -1 leaves nothing recorded and IsAdded unchanged.
                if (result == -1)
                {
                    return;
                }

                // Recording the request both in memory and in SQLite lets OnAppearing and later
                // AddFriend calls detect it, including after a restart.
                FriendController.GetInstance().GetFriendRequestSent().Add(this.consultantToCall.UserId);
                await SqliteDbManager.Instance.SaveFrindRequestSent(new FriendRequestSent() { UserId = this.consultantToCall.UserId });

                // Setting this flag updates the bound controls before the confirmation alert
                // appears.
                this.mvvm.IsAdded = true;

                await this.DisplayAlert(string.Empty, "您的好友请求已发出， 请等待对方应答。", "OK");
            }
            catch (Exception)
            {
            }
        }
    }
}
