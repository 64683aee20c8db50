/*
 * Collects a consultant application on a bound form, checks it field by field, then registers a
 * user and saves a consultant record tied to that user. The constructor fills the sex, visa and
 * organization pickers. It also wires the visa and organization pickers to show a free-text entry
 * for their last or "yes" choice. StartRegister stops at the first failed check with an alert and
 * copies picker indexes into the view model before it builds the YConsultant. Saving takes two
 * calls in order: the user is registered first, and its Id is then given to the consultant before
 * the consultant save.
 */
using System;
using Xamarin.Forms;
using fenmeRen.Controller;
using fenmeRen.Model;

namespace norteRa.MyAccount
{
    public partial class ConsultantApplicationPage : ContentPage
    {
        public ConsultantApplicationPage()
        {
            InitializeComponent();
            // mvvm must exist before the date defaults and the VisaTypes loop below;
            // BindingContext is pointed at it only at the end.
            mvvm = new ConsultantRegistrationPageMVVM();
            //默认生日
            mvvm.Birthday = DateTime.Now;
            //默认毕业学习日期
            mvvm.USStudyEnd = DateTime.Now;
            mvvm.USStudyStart = DateTime.Now;
            sexPicker.Items.Add("男");
            sexPicker.Items.Add("女");
            // Picker items keep VisaTypes order, so a SelectedIndex is also an index into
            // VisaTypes, and the last entry acts as the "other" type.
            foreach (var visaType in mvvm.VisaTypes)
            {
                visaPicker.Items.Add(visaType);
            }
            visaPicker.SelectedIndexChanged += (e, m) =>
            {
                // With five visa types, index 4 shows otherVisaEntry; any other index, including
                // -1 when nothing is selected, hides it.
                if (visaPicker.SelectedIndex == mvvm.VisaTypes.Count - 1)
                {
                    otherVisaEntry.IsVisible = true;
                }
                else {
                    otherVisaEntry.IsVisible = false;
                }

            };
            // Order matters: index 0 is "no" and index 1 is "yes", and StartRegister stores this
            // index as IsOrginizationMember.
            orgPicker.Items.Add("否");
            orgPicker.Items.Add("是");
            orgPicker.SelectedIndexChanged += (e, m) =>
            {
                if (orgPicker.SelectedIndex == 1)
                {
                    orgNameEntry.IsVisible = true;
                }
                else {
                    orgNameEntry.IsVisible = false;
                }

            };
            this.BindingContext = mvvm;

        }

        //ConsultantApplicationPage mvvm
        private ConsultantRegistrationPageMVVM mvvm;


        //view event Registration

        /// <summary>
        /// 顾问注册审批单
        /// </summary>
        public async void StartRegister(object sender, EventArgs args)
        {
            //判断公共信息
            if (mvvm.Password != mvvm.Password2)
            {
                // Passwords are compared before they are checked for emptiness, so two empty
                // passwords pass here and are caught by the next check.
                await this.DisplayAlert("错误", "两个密码不匹配", "好");
                return;
            }
            if (string.IsNullOrEmpty(mvvm.Password) || string.IsNullOrEmpty(mvvm.Email) || string.IsNullOrEmpty(mvvm.NickName))
            {
                await this.DisplayAlert("错误", "请填写登录信息", "好");
                return;
            }
            if (string.IsNullOrEmpty(mvvm.FirstName) || string.IsNullOrEmpty(mvvm.LastName))
            {
                await this.DisplayAlert("错误", "请填写姓名", "好");
                return;
            }
            // The format check runs only after Email is known to be non-empty.
            if (!SolnenexUtil.emailIsValid(mvvm.Email))
            {
                await this.DisplayAlert("错误", "请检查Email格式", "好");
                return;
            }
            if (sexPicker.SelectedIndex < 0)
            {
                await this.DisplayAlert("错误", "请选择性别", "好");
                return;
            }

            // Index 0 maps to "M" and index 1 to "F"; a negative index was rejected just above.
            if (sexPicker.SelectedIndex == 0)
            {
                mvvm.Sex = "M";
            }
            else {
                mvvm.Sex = "F";
            }

            /**
             * 判断美国学校信息
             */
            if (string.IsNullOrEmpty(mvvm.USUniversity) || string.IsNullOrEmpty(mvvm.USMajor) || string.IsNullOrEmpty(mvvm.USDegree))
            {
                await this.DisplayAlert("错误", "请填写毕业学校信息", "好");
                return;
            }
            if (visaPicker.SelectedIndex < 0)
            {
                await this.DisplayAlert("错误", "请填写合法身份", "好");
                return;
            }
            else {
                // The raw picker index is stored as USStatus, so its meaning depends on the order
                // of VisaTypes.
                mvvm.USStatus = visaPicker.SelectedIndex;
                //其他
                if (visaPicker.SelectedIndex == mvvm.VisaTypes.Count - 1 && string.IsNullOrEmpty(mvvm.USStatusOthers))
                {
                    await this.DisplayAlert("错误", "请填写其他合法身份", "好");
                    return;
                }

            }
            if (orgPicker.SelectedIndex < 0)
            {

                await this.DisplayAlert("错误", "请选择是否协会组织成员", "好");
                return;
            }
            else {
                // Stores 0 or 1, since a negative index was rejected above.
                mvvm.IsOrginizationMember = orgPicker.SelectedIndex;
                //是
                if (orgPicker.SelectedIndex == 1 && string.IsNullOrEmpty(mvvm.Organization))
                {

                    await this.DisplayAlert("错误", "请填写协会组织", "好");
                    return;
                }

            }


            // Certificate is optional; only a value longer than 100 characters, such as 101, is
            // rejected.
            if (!string.IsNullOrEmpty(mvvm.Certificate) && mvvm.Certificate.Length > 100) {
                await this.DisplayAlert("错误", "证书请控制在100个字符", "好");
                return;
            }
            //发送请求
            this.IsBusy = true;
            // Email fills both LoginName and Email, and this same object is later reused for the
            // consultant save.
            YConsultant consultant = new YConsultant { LoginName=mvvm.Email,Password=mvvm.Password,FirstName=mvvm.FirstName,LastName=mvvm.LastName,UsertypeStr="student",

                Email=mvvm.Email,NickName=mvvm.NickName,

                //其他信息
                Sex=mvvm.Sex,Birthday=mvvm.Birthday,WeChat=mvvm.WeChat,

                MobilePhone1=mvvm.MobilePhone1,

                //美国学校信息
                 USUniversity=mvvm.USUniversity,USMajor=mvvm.USMajor, USDegree=mvvm.USDegree, USStudyStart=mvvm.USStudyStart,USStudyEnd=mvvm.USStudyEnd,

                USUniversityAddress=mvvm.USUniversityAddress,
                ReferalCode=mvvm.ReferalCode,
                ReferalName=mvvm.ReferalName,
                EnglishName=mvvm.EnglishName,
                Linkedin=mvvm.Linkedin,
                USStatus=mvvm.USStatus,
                USStatusOthers=mvvm.USStatusOthers,

                IsOrginizationMember=mvvm.IsOrginizationMember,
                Organization=mvvm.Organization,

                Certificate=mvvm.Certificate

            };
            //注册user
            var userResult = await new UserController().RegisterUser(consultant);
            // A null TheObject means registration failed, and OutMessage.LogicError carries the
            // text shown to the user.
            var registeredUser = userResult.TheObject;

            if (registeredUser == null)
            {
                await this.DisplayAlert("注册失败", userResult.OutMessage.LogicError, "好");
                // IsBusy was set only after every check passed, so it is cleared on each exit from
                // this point on.
                this.IsBusy = false;
                return;
            }
            else {
                //注册consultant 1对1
                consultant.Id = registeredUser.Id;
                // Id and UserId both take the new user's Id, which makes the consultant one-to-one
                // with that user.
                consultant.UserId = registeredUser.Id;
                bool saveResult;
                // Any exception from the save is treated the same as a false result.
                try { saveResult = await ConsultantController.GetInstance().SaveConsultant(consultant); }
                catch (Exception) { saveResult = false; }
                // A failed save of the consultant is told and the page stays; success is shown
                // and the page is popped only once it is saved.
                this.IsBusy = false;
                if (!saveResult)
                {
                    await this.DisplayAlert("注册失败", "导师申请没有保存", "好");
                    return;
                }
                await this.DisplayAlert("成功", "启明团队将尽快与您联系,进一步办理导师注册手续,请您耐心等候。", "好");
                await Navigation.PopAsync();
            }






        }
        /// <summary>
        /// 跳转登录
        /// </summary>
        public async void GotoLogin(object sender, EventArgs args)
        {
            // Pushes the login page on top of this page, so going back returns here.
            await Navigation.PushAsync(new LoginPage());

        }
        public async void ShowContractPage(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SOLNENEXContractPage());

        }



    }
}
