/*
 * Lists the current user's transactions and shows the details of one. LoadData fetches every
 * transaction and turns each into a TransactionRecord with a direction, an icon, a signed amount
 * and counterparty text. It looks up users by id one await at a time, adds the records to
 * MyTransactionList and notifies once at the end. Tapping a row opens the linked chat log for a
 * consultation charge, or else pushes TransactionDetailPage. That page binds to a
 * TransactionDetailPageMVVM whose notifying properties are filled by an async init that resolves
 * both parties and the labels.
 */
using FFImageLoading.Forms;
using MR.Gestures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using norteRa.SqliteDb;
using fenmeRen.Chat;
using fenmeRen.Controller;
using fenmeRen.Model;
using fenmeRen.Utils;
namespace norteRa.MyAccount
{
    public partial class MyTransactionPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor before InitializeComponent, so bindings set up from the XAML
        /// find a list rather than null; LoadData only appends to it.
        /// </summary>
        public TransactionList MyTransactionList { get; set; }

        public MyTransactionPage()
        {
            MyTransactionList = new TransactionList();
            InitializeComponent();
            // Bindings in the XAML resolve against this page's own properties, such as
            // MyTransactionList.
            this.BindingContext = this;
            // LoadData is async void, so the constructor returns before any transaction is loaded;
            // rows appear when NotifyChanges runs at the end of that method.
            LoadData(null, null);
        }

        /// <summary>
        /// Fetches with offset 0 and a page size of int.MaxValue, so every transaction comes back
        /// in one call. Each transaction is branched on TransactionType, and a type matching none
        /// of the four branches still gets a record with only Transaction set. User lookups are
        /// awaited one at a time inside the loop, so n transfers make n sequential requests.
        /// </summary>
        async public void LoadData(object sender, EventArgs args) 
        {
            YUser me = SessionController.GetInstance().CurrentUser;
            YUser theOtherUser;
            YUser fromUser;
            YUser toUser;

            List<YTransaction> transactionList = await TransactionController.GetInstance().QueryMyTransactionsWithPaging(0, int.MaxValue);
            foreach (var transaction in transactionList)
            {
                TransactionRecord transactionRecord = new TransactionRecord();
                transactionRecord.Transaction = transaction;
                int? transactionType = transaction.TransactionType;
                // Deposits have no counterparty: the source user is null and the description is
                // fixed text.
                if (transactionType == (int)YTransactionType.存入)
                {
                    fromUser = null;
                    toUser = me;
                    theOtherUser = fromUser;
                    transactionRecord.TransactInOut = "账户收款";
                    transactionRecord.ImageSource = "inamount.png";
                    transactionRecord.AmountText = "+" + FormatAount(transaction.Amount);
                    transactionRecord.Description = "初始款";
                }
                else if (transactionType == (int)YTransactionType.转账)
                {
                    // The direction follows whether the current user sent the money. Outgoing
                    // shows a minus sign with the recipient as counterparty; incoming shows a plus
                    // sign with the sender.
                    if (transaction.FromUserId == me.Id)
                    {
                        fromUser = me;
                        // query to user info through userId
                        ResponseObject<YUser> respObj = await UserController.GetInstance().QueryUserById((int)transaction.ToUserId);
                        toUser = respObj.TheObject;
                        transactionRecord.TransactInOut = "账户转帐";
                        transactionRecord.ImageSource = "outaccount.png";
                        transactionRecord.AmountText = "-" + FormatAount(transaction.Amount);
                        theOtherUser = toUser;
                    }
                    else
                    {
                        // query from user info through userId
                        ResponseObject<YUser> respObj = await UserController.GetInstance().QueryUserById((int)transaction.FromUserId);
                        fromUser = respObj.TheObject;
                        toUser = me;
                        theOtherUser = fromUser;
                        transactionRecord.TransactInOut = "账户收款";
                        transactionRecord.ImageSource = "inamount.png";
                        transactionRecord.AmountText = "+" + FormatAount(transaction.Amount);

                    }
                    // theOtherUser is the counterparty looked up above; a missing or failed lookup
                    // becomes an empty user, as for charges below.
                    if (theOtherUser == null) theOtherUser = new YUser();
                    // The label chosen here depends on IsReceipt on the record, not on which
                    // branch ran above.
                    transactionRecord.Description = transactionRecord.IsReceipt() ? "付款方: " + theOtherUser.Name : "收款方: " + theOtherUser.Name;
                
                }
                else if(transactionType == (int)YTransactionType.提现)
                {
                    fromUser = me;
                    toUser = null;
                    theOtherUser = toUser;
                    transactionRecord.TransactInOut = "账户提现";
                    transactionRecord.ImageSource = "outamount.png";
                    transactionRecord.AmountText = "-" + FormatAount(transaction.Amount);
                    transactionRecord.Description = "银行账户";
                }
                else if(transactionType == (int)YTransactionType.咨询消费)
                {
                    transactionRecord.TransactInOut = "咨询消费";
                    // Either id may be null. A party whose id is missing, or whose lookup returns
                    // no object, is replaced by an empty YUser so that Id and Name can be read
                    // below.
                    fromUser = null;
                    toUser = null;
                    // query fromUser and toUser info
                    if (transaction.ToUserId != null)
                    {
                        ResponseObject<YUser> respToUser = await UserController.GetInstance().QueryUserById((int)transaction.ToUserId);
                        toUser = respToUser.TheObject;
                    }
                    if (transaction.FromUserId != null)
                    {
                        ResponseObject<YUser> respFromUser = await UserController.GetInstance().QueryUserById((int)transaction.FromUserId);
                        fromUser = respFromUser.TheObject;
                    }
                    if (fromUser == null) fromUser = new YUser();
                    if (toUser == null) toUser = new YUser();
                    // The charge counts as income when the payer is not the current user, and the
                    // payer is then shown as counterparty; otherwise the recipient is shown.
                    if (fromUser.Id != me.Id)
                    {
                        transactionRecord.ImageSource = "incommision.png";
                        transactionRecord.AmountText = "+" + FormatAount(transaction.Amount);
                        theOtherUser = fromUser;
                    }
                    else 
                    {
                        transactionRecord.ImageSource = "outcommision.png";
                        transactionRecord.AmountText = "-" + FormatAount(transaction.Amount);
                        theOtherUser = toUser;
                    }
                    transactionRecord.Description = "咨询导师：" + theOtherUser.Name;
                }
                MyTransactionList.Add(transactionRecord);
            }
            // One notification after the loop, so the bound list refreshes once with all records
            // rather than once per item.
            MyTransactionList.NotifyChanges();
        }

        async public void ItemTapped(object sender, EventArgs args) 
        {
            // Takes the record from the list's current selection, not from the event arguments.
            TransactionRecord transactionRecord = (TransactionRecord)listView.SelectedItem;
            //pass transactionRecord to a detail page and push that page to show detail information
            if (transactionRecord.Transaction.TransactionType == (int)YTransactionType.咨询消费&&transactionRecord.Transaction.ChatLogId!=null)//go to chat log
            {
                YChatLog chatLog=await SignalrChatController.GetInstance().GetChatLogById((int)transactionRecord.Transaction.ChatLogId);
                await Navigation.PushAsync(new ChatLogPage(chatLog));
            }
            else//go to transaction detail
            {
                await Navigation.PushAsync(new TransactionDetailPage(transactionRecord));
            }
            
        }


        private void Cell_Swiped(object sender, SwipeEventArgs e)
        {

        }

        /// <summary>
        /// Treats the stored amount as hundredths: 1250 becomes 12.5 and is formatted with "0.00"
        /// as "$12.50". Callers add the + or - sign themselves.
        /// </summary>
        private string FormatAount(float balancePoint) { 
            double amount=balancePoint/100.00;
            return "$" + amount.ToString("0.00");
        }
    }

    


	/// <summary>
	/// View model for TransactionDetailPage. Every property except Amount raises change
	/// notification, so values assigned after the page is bound, such as those set once init's
	/// lookups finish, still reach the UI.
	/// </summary>
	public class TransactionDetailPageMVVM : XLabs.Data.ObservableObject
	{
		private TransactionRecord record;
        private YUser fromUser, toUser;
        private string me; //甲方+转出
        private string theOther;//乙方+转入
        private string type;
        private string date;
		
		public string Amount { get; set; }
        public TransactionRecord Record { get { return record; } set { record = value; this.NotifyPropertyChanged(() => Record); } }
        public YUser FromUser { get { return fromUser; } set { fromUser = value; this.NotifyPropertyChanged(() => FromUser); } }
        public YUser ToUser { get { return toUser; } set { toUser = value; this.NotifyPropertyChanged(() => ToUser); } }
        public string Me { get { return me; } set { me = value; this.NotifyPropertyChanged(() => Me); } }
        public string TheOther { get { return theOther; } set { theOther = value; this.NotifyPropertyChanged(() => TheOther); } }
        public string Type { get { return type; } set { type = value; this.NotifyPropertyChanged(() => Type); } }
        public string Date { get { return date; } set { date = value; this.NotifyPropertyChanged(() => Date); } }
		public TransactionDetailPageMVVM ()
		{
		}
	}

    public partial class TransactionDetailPage : ContentPage
    {
		
        /// <summary>
        /// Exists as soon as the page does, so the constructor and init can write into it before
        /// BindingContext is set.
        /// </summary>
        private TransactionDetailPageMVVM mvvm = new TransactionDetailPageMVVM();

        public TransactionDetailPage(TransactionRecord transactionRecord)
        {
            mvvm.Record = transactionRecord;
            // Amount is assigned before binding because its property raises no change
            // notification.
            mvvm.Amount = FormatAount(transactionRecord.Transaction.Amount);
            // init is async void and runs synchronously only up to its first await. When neither
            // user id is set, it finishes before InitializeComponent; otherwise its later
            // assignments reach the UI through property notifications.
            init(transactionRecord);
            InitializeComponent();
			BindingContext = mvvm;
        }

		/// <summary>
		/// Same conversion as on MyTransactionPage: hundredths to a dollar string, e.g. 99 gives
		/// "$0.99".
		/// </summary>
		private string FormatAount(float balancePoint) {
            double amount=balancePoint/100.00;
            return "$" + amount.ToString("0.00");
        }

        /// <summary>
        /// Resolves both parties by id, using an empty YUser when an id is null or the lookup
        /// returns no object. It then fills Date, Type and the role labels, and sets FromUser and
        /// ToUser last.
        /// </summary>
        async private void init(TransactionRecord transactionRecord)
        {
            YUser fromUser = new YUser();
            YUser toUser = new YUser();
            if (transactionRecord.Transaction.FromUserId != null)
            {
                ResponseObject<YUser> respFromUser = await UserController.GetInstance().QueryUserById((int)transactionRecord.Transaction.FromUserId);
                fromUser = respFromUser.TheObject;
            }
            if (transactionRecord.Transaction.ToUserId != null)
            {
                ResponseObject<YUser> respToUser = await UserController.GetInstance().QueryUserById((int)transactionRecord.Transaction.ToUserId);
                toUser = respToUser.TheObject;
            }
            if (fromUser == null) fromUser = new YUser();
            if (toUser == null) toUser = new YUser();
			YTransaction transation = transactionRecord.Transaction;
			// Converts the stored time to the device's local time and formats it as month/day/year
			// with a 24-hour clock.
			mvvm.Date = transation.TransactionDate.Value.ToLocalTime().ToString("MM/dd/yyyy HH:mm");
            // The Type label repeats the enum member's name; a type outside these four leaves Type
            // unset, which is null on a new view model.
            if (transation.TransactionType == (int)YTransactionType.存入) mvvm.Type = "存入";
            else if (transation.TransactionType == (int)YTransactionType.转账) mvvm.Type = "转账";
            else if (transation.TransactionType == (int)YTransactionType.提现) mvvm.Type = "提现";
            else if (transation.TransactionType == (int)YTransactionType.咨询消费) mvvm.Type = "咨询消费";
            // Consultation charges get one pair of role labels and every other type gets the other
            // pair.
            if (transation.TransactionType == (int)YTransactionType.咨询消费)
            {
                mvvm.Me = "学生";
                mvvm.TheOther = "导师";
            }
            else
            {
                mvvm.Me = "甲方";
                mvvm.TheOther = "乙方";
            }
            mvvm.FromUser = fromUser;
            mvvm.ToUser = toUser;
        }
    }
}
