/*
 * Renders a chat room page on Android as an inflated native layout instead of Xamarin.Forms views.
 * The page's chat log, user and avatar feed the renderer, which adds a row to the message area for
 * each text, photo or voice message. Outgoing messages go through the SignalR chat controller, and
 * each one is added to the chat log once the send completes. Incoming messages and end-call
 * signals arrive through processSignals. A one-second countdown loop, the close dialog and the
 * remote end-call all set taskShouldExit and pop the modal page, then send "ChatEnded" through
 * MessagingCenter.
 */
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using valraRex.Droid;
using Android.Views;
using Android.Widget;
using System.Linq;
using System.Threading.Tasks;
using Android.Text;
using Android.App;
using fenmeRen.Model;
using Android.Locations;
using Android.Content;
using norteRa;
using Plugin.Media;
using System.IO;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android;
using Xamarin.Forms.Internals;
using norteRa.Chatroom;
using GestureSample.Views;
using fenmeRen.Config;
using fenmeRen.Chat;
using fenmeRen.Controller;
using Android.Provider;
using Android.Media;
using norteRa.SqliteDb;
using Plugin.CurrentActivity;
using View = Android.Views.View;
using Button = Android.Widget.Button;
using RelativeLayout = Android.Widget.RelativeLayout;
using ListView = Android.Widget.ListView;
using Stream = System.IO.Stream;

[assembly: ExportRenderer(typeof(ChatroomPage), typeof(valraRex.Droid.ChatroomRenderer))]
namespace valraRex.Droid
{
    /// <summary>
    /// Acts as the text watcher for the input box, which swaps the send and more buttons, and as
    /// the chat controller's subscriber, so incoming signals reach processSignals.
    /// </summary>
    public class ChatroomRenderer : PageRenderer, Android.Text.ITextWatcher, fenmeRen.ISignalrMessageListener
    {
        private Activity activity;
        View view;
        EditText mEditTextContent;
        Button buttonSend;
        Button btnMore;
        RelativeLayout edittext_layout;
        View buttonSetModeKeyboard;
        View buttonSetModeVoice;
        View buttonPressToSpeak;
        LinearLayout btnContainer;
        ImageView iv_emoticons_normal;
        ImageView iv_emoticons_checked;
        LinearLayout emojiIconContainer;
        View recordingContainer;
        ImageView micImage;
        AnimationDrawable animationDrawable;
        TextView recordingHint;
        View closeImage;
        TextView titleText;
        TextView timerViewer;
        /// <summary>
        /// UTC start of the session, set in initView; the countdown in updateView measures elapsed
        /// time from it.
        /// </summary>
        private DateTime dtStart;
        /// <summary>
        /// Set once each warning toast has been shown, so each toast appears at most once per
        /// renderer.
        /// </summary>
        bool bSent5MinAlert = false;
        bool bSent1MinAlert = false;
        /// <summary>
        /// Shared stop flag for the updateView loop; the close dialog, the end-call signal and the
        /// timer's own expiry set it.
        /// </summary>
        Boolean taskShouldExit = false;

        /// <summary>
        /// Created in OnAttachedToWindow and released in OnDetachedFromWindow, so they exist only
        /// while the renderer is attached to a window.
        /// </summary>
        MediaRecorder _recorder;
        MediaPlayer _player;

        /// <summary>
        /// Copied from the page in OnElementChanged; outgoing and incoming messages are appended to
        /// its Items.
        /// </summary>
        YChatLog chatLog;
        YUser user;
        UserAvatar avatar;

        /// <summary>
        /// Kept after the element goes away so CloseChatroom and EndChat can still send "ChatEnded"
        /// with it as sender.
        /// </summary>
        ChatroomPage page = null;

        ListView listView;

        /// <summary>
        /// Calls ClearSubscriber before adding this renderer as a message subscriber on the shared
        /// controller instance.
        /// </summary>
        public ChatroomRenderer()
        {
            SignalrChatController.GetInstance().ClearSubscriber();
            SignalrChatController.GetInstance().AddMessageSubscriber(this);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            // A renderer let go (no new page) keeps its page: the chat's end still sends ChatEnded
            // from it. Otherwise the page's chat log, user and avatar are read before the
            // OldElement/Element check, so they are refreshed on every element change.
            if (e.NewElement == null)
            {
                return;
            }
            page = e.NewElement as ChatroomPage;
            chatLog = this.page.ChatLog;
            user = this.page.User;
            avatar = this.page.Avatar;


            // The native view is built and wired only on the first attach; later element changes
            // refresh only the fields read above.
            if (e.OldElement != null || this.Element == null)
            {
                return;
            }
            try
            {
                // If the context is not an Activity, activity is null and the inflate below
                // throws; the catch reports it and no view is added.
                activity = this.Context as Activity;

                // Inflated without attaching; it is added to the renderer at the end, once all
                // lookups and handlers are in place.
                view = activity.LayoutInflater.Inflate(Resource.Layout.da_activity_chatroom, this, false);

                mEditTextContent = view.FindViewById<EditText>(Resource.Id.et_sendmessage);

                listView = view.FindViewById<ListView>(Resource.Id.chat_contacts_holder);

                mEditTextContent.AddTextChangedListener(this);
                buttonSend = view.FindViewById<Button>(Resource.Id.btn_send);
                btnMore = view.FindViewById<Button>(Resource.Id.btn_more);
                edittext_layout = view.FindViewById<RelativeLayout>(Resource.Id.edittext_layout);
                buttonSetModeKeyboard = view.FindViewById(Resource.Id.btn_set_mode_keyboard);


                // The lambda runs only on a click, after buttonSetModeVoice has been looked up
                // below.
                buttonSetModeKeyboard.Click += (object sender, EventArgs eventArgs) =>
                {
                    buttonSetModeVoice.Visibility = ViewStates.Visible;
                    buttonSetModeKeyboard.Visibility = ViewStates.Gone;
                    edittext_layout.Visibility = ViewStates.Visible;
                    buttonPressToSpeak.Visibility = ViewStates.Gone;
                };


                buttonSetModeVoice = view.FindViewById<View>(Resource.Id.btn_set_mode_voice);

                closeImage = view.FindViewById<View>(Resource.Id.right_back);
                micImage = view.FindViewById<ImageView>(Resource.Id.mic_image);
                micImage.SetBackgroundResource(Resource.Drawable.record_animate_01);
                // The background set just above is read back as an AnimationDrawable and set to
                // loop rather than play once.
                animationDrawable = (AnimationDrawable)micImage.Background;
                animationDrawable.OneShot = false;

                //按住说话
                buttonPressToSpeak = view.FindViewById(Resource.Id.btn_press_to_speak);

                // Must run after buttonPressToSpeak is found, because initView attaches its touch
                // handler; it also starts the countdown.
                initView();

                closeImage.Click += async (object sender, EventArgs ce) =>
                {
                    // Confirmation dialog: only the positive button ends the chat; the neutral
                    // button closes it with no action.
                    var alert = new Android.App.AlertDialog.Builder(activity);
                    alert.SetTitle("请确定");
                    alert.SetMessage("确实要退出?");
                    alert.SetPositiveButton("是", async (o, ae) =>
                    {
                        // Set before the awaited calls so the countdown loop stops and cannot
                        // start its own EndChat while this one runs.
                        taskShouldExit = true;

                        YTransaction trx = await SignalrChatController.GetInstance().SendEndCall(user.Id, chatLog.Id);

                        // Only users whose type string is "student" disconnect from the server
                        // here; other users keep the connection.
                        if (SessionController.GetInstance().CurrentUser.UsertypeStr == "student"
                            && SignalrChatController.GetInstance() != null)
                        {
                            await SignalrChatController.GetInstance().DisconnectFromServer();
                        }

                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync(false);

                        // Sent after the modal page is popped; the transaction returned by
                        // SendEndCall goes with it.
                        MessagingCenter.Send<norteRa.ChatroomPage, YTransaction>(this.page, "ChatEnded", trx);
                    });

                    alert.SetNeutralButton("否\t", (o, ae) => { });
                    alert.Show();


                };
                titleText = view.FindViewById<TextView>(Resource.Id.name);
                titleText.Text = this.user.Name;

                timerViewer = view.FindViewById<TextView>(Resource.Id.timer);

                // Switches to voice input: hides the text box, shows the hold-to-talk button and
                // clears any typed text.
                buttonSetModeVoice.Click += (object sender, EventArgs ea) =>
                {
                    edittext_layout.Visibility = ViewStates.Gone;
                    buttonSetModeKeyboard.Visibility = ViewStates.Visible;
                    buttonSend.Visibility = ViewStates.Gone;
                    btnMore.Visibility = ViewStates.Visible;
                    buttonPressToSpeak.Visibility = ViewStates.Visible;
                    iv_emoticons_normal.Visibility = ViewStates.Visible;
                    iv_emoticons_checked.Visibility = ViewStates.Invisible;
                    btnContainer.Visibility = ViewStates.Visible;
                    emojiIconContainer.Visibility = ViewStates.Gone;
                    buttonSetModeVoice.Visibility = ViewStates.Gone;
                    // Clearing the text fires the text watcher, so AfterTextChanged keeps the more
                    // button visible and the send button hidden.
                    mEditTextContent.Text = string.Empty;
                    setUpView();
                };

                buttonSend.Click += (object sender, EventArgs ea) =>
                {
                    SendMyMessage(mEditTextContent.Text);
                    // Clearing the box after sending makes AfterTextChanged hide the send button
                    // and show the more button again.
                    mEditTextContent.Text = string.Empty;
                };

                btnMore.Click += (object sender, EventArgs ea) =>
                {
                    OnSelectImage();

                };

                buttonPressToSpeak = view.FindViewById(Resource.Id.btn_press_to_speak);
                btnContainer = view.FindViewById<LinearLayout>(Resource.Id.ll_btn_container);
                iv_emoticons_normal = view.FindViewById<ImageView>(Resource.Id.iv_emoticons_normal);
                iv_emoticons_checked = view.FindViewById<ImageView>(Resource.Id.iv_emoticons_checked);
                emojiIconContainer = view.FindViewById<LinearLayout>(Resource.Id.ll_face_container);



                this.AddView(view);
            }
            catch (Exception ex)
            {
                Xamarin.Insights.Report(ex);
            }

        }
        /// <summary>
        /// Sizes the inflated view to exactly the renderer's bounds at its top-left; a layout of
        /// l=0, r=1080 measures it 1080 wide.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            var widthSpec = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
            var heightSpec = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);
            view.Measure(widthSpec, heightSpec);
            view.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// Runs after the two callbacks below, which always show send; only here does an empty box,
        /// such as after a send, switch back to the more button.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            // Enable or disable the button depending on text box content
            buttonSend.Visibility = ViewStates.Visible;
            btnMore.Visibility = ViewStates.Gone;
            if (s.Length() == 0)
            {
                buttonSend.Visibility = ViewStates.Gone;
                btnMore.Visibility = ViewStates.Visible;
            }
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
            buttonSend.Visibility = ViewStates.Visible;
            btnMore.Visibility = ViewStates.Gone;
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            buttonSend.Visibility = ViewStates.Visible;
            btnMore.Visibility = ViewStates.Gone;
        }


        /// <summary>
        /// Shows the row immediately with local time and, if present, the user's own avatar
        /// thumbnail, then hands the message off to be sent.
        /// </summary>
        void SendMyMessage(String msg)
        {
            View itemView = activity.LayoutInflater.Inflate(Resource.Layout.row_sent_message, null);
            TextView timestamp_textview = itemView.FindViewById<TextView>(Resource.Id.timestamp_textview);
            TextView messageTextView = itemView.FindViewById<TextView>(Resource.Id.message_textview);

            timestamp_textview.Text = DateTime.Now.ToString();
            messageTextView.Text = msg;

            // The avatar row image is set only for a non-empty thumbnail; otherwise the layout's
            // default image stays.
            if (avatar != null && avatar.ThumbnailBytes != null && avatar.ThumbnailBytes.Length > 0)
            {
                ImageView imageView = itemView.FindViewById<ImageView>(Resource.Id.avatar_imageview);
                imageView.SetImageBitmap(GetImageBitmapFromBytes(avatar.ThumbnailBytes, 150, 150));
            }
            LinearLayout areaView = view.FindViewById<LinearLayout>(Resource.Id.area);
            areaView.AddView(itemView);

            YChatLogMessage clMessage = new YChatLogMessage
            {
                StringData = msg,
                FromUserId = SessionController.GetInstance().CurrentUser.Id,
                ItemType = "text",
                SentDtUtc = DateTime.UtcNow
            };

            HandleNewChatLogMessageFromMe(clMessage);
        }

        /// <summary>
        /// The message joins chatLog.Items only after the awaited send returns, so it is not added
        /// while the send is still pending.
        /// </summary>
        private async void HandleNewChatLogMessageFromMe(YChatLogMessage message)
        {
            message.ChatLogId = this.chatLog.Id;
            await SignalrChatController.GetInstance().sendChatMessage(message);
            this.chatLog.Items.Add(message);
        }

        /// <summary>
        /// Incoming messages are logged first and then drawn by ItemType; a type other than "text",
        /// "image" or "audio" is logged but not shown.
        /// </summary>
        private void HandleNewChatLogMessageFromOther(YChatLogMessage message)
        {
            this.chatLog.Items.Add(message);
            // The other party's avatar bytes from the page's user are used for every received row.
            byte[] avatarBytes = this.user.Avatardata;

            switch (message.ItemType)
            {
                case "text":
                    View itemView = activity.LayoutInflater.Inflate(Resource.Layout.row_received_message, null);

                    TextView messageTextView = itemView.FindViewById<TextView>(Resource.Id.message_textview);
                    TextView timestamp_textview = itemView.FindViewById<TextView>(Resource.Id.timestamp_textview);

                    if (avatarBytes != null && avatarBytes.Length > 0)
                    {
                        ImageView imageView = itemView.FindViewById<ImageView>(Resource.Id.avatar_imageview);
                        imageView.SetImageBitmap(GetImageBitmapFromBytes(avatarBytes, 150, 150));
                    }

                    // Shows the local time of arrival, not the message's SentDtUtc.
                    timestamp_textview.Text = DateTime.Now.ToString();

                    messageTextView.Text = message.StringData;

                    LinearLayout area = view.FindViewById<LinearLayout>(Resource.Id.area);

                    area.AddView(itemView);

                    // Tapping a received text opens a modal page showing that text.
                    messageTextView.Click += async (object sender, EventArgs e) =>
                    {
                        string strTxt = ((TextView)sender).Text;
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new ChatTextMsgItemPage(strTxt), false);
                    };
  
                    break;
                case "image":
                    View itemViewPhoto = activity.LayoutInflater.Inflate(Resource.Layout.row_received_photo, null);
                    itemViewPhoto.FindViewById<TextView>(Resource.Id.timestamp_textview).Text = DateTime.Now.ToString();

                    ImageView imgview = itemViewPhoto.FindViewById<ImageView>(Resource.Id.image);
                    // The thumbnail is decoded down toward 150x150; the full BinaryData is kept
                    // for the modal page opened on tap.
                    imgview.SetImageBitmap(GetImageBitmapFromBytes(message.BinaryData, 150, 150));

                    if (avatarBytes != null && avatarBytes.Length > 0)
                    {
                        ImageView imageView = itemViewPhoto.FindViewById<ImageView>(Resource.Id.avatar_imageview);
                        imageView.SetImageBitmap(GetImageBitmapFromBytes(avatarBytes, 150, 150));
                    }

                    view.FindViewById<LinearLayout>(Resource.Id.area).AddView(itemViewPhoto);

                    imgview.Click += async (object sender, System.EventArgs e) =>
                    {
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new ContentPageXaml(message.BinaryData), false);
                    };

                    break;
                case "audio":
                    View itemViewVoice = activity.LayoutInflater.Inflate(Resource.Layout.row_received_voice, null);

                    itemViewVoice.FindViewById<TextView>(Resource.Id.timestamp_textview).Text = DateTime.Now.ToString();

                    var voiceButton = itemViewVoice.FindViewById<ImageView>(Resource.Id.chatting_voice_ic_playing);
                    var voiceLengthTextView = itemViewVoice.FindViewById<TextView>(Resource.Id.chatting_length_tv);
                    // The duration label is a fixed string, not computed from the audio data.
                    voiceLengthTextView.Text = "8\"";
                    if (avatarBytes != null && avatarBytes.Length > 0)
                    {
                        ImageView avatarView = itemViewVoice.FindViewById<ImageView>(Resource.Id.avatar_imageview);
                        avatarView.SetImageBitmap(GetImageBitmapFromBytes(avatarBytes, 150, 150));
                    }

                    view.FindViewById<LinearLayout>(Resource.Id.area).AddView(itemViewVoice);

                    voiceButton.Click += (object sender, EventArgs e) =>
                    {
                        // The audio bytes are played through PlayMp3, which writes them to a cache
                        // file first.
                        PlayMp3(message.BinaryData);
                    };


                    break;

            }
        }

        /// <summary>
        /// Signals other than "message" and "end-call" are ignored; fromuserid is not used.
        /// </summary>
        public void processSignals(string signal, YChatLogMessage message, int fromuserid)
        {

            switch (signal)
            {
                case "message":
                    // Message handling touches views, so it is moved to the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleNewChatLogMessageFromOther(message);
                    });

                    break;
                case "end-call":
                    var alert = new Android.App.AlertDialog.Builder(activity);
                    alert.SetTitle("注意");
                    alert.SetMessage("对方已退出咨询室");
                    alert.SetPositiveButton("OK", (o, ae) => { });
                    // The alert is built here but shown on the UI thread after the chat room has
                    // begun closing; no end call is sent back from this side.
                    activity.RunOnUiThread(() =>
                    {
                        taskShouldExit = true;
                        CloseChatroom();
                        alert.Show();
                    });
                    break;
            }
        }

        /// <summary>
        /// Pops the modal page and then sends "ChatEnded" with a null transaction, since no end
        /// call was made from this side.
        /// </summary>
        private async void CloseChatroom()
        {
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync(false);
            MessagingCenter.Send<norteRa.ChatroomPage, YTransaction>(page, "ChatEnded", null);
        }
        /// <summary>
        /// Scales to exactly width x height regardless of aspect ratio, then encodes as PNG at
        /// quality 100.
        /// </summary>
        public byte[] CompressImage(Stream ios, int width = 150, int height = 150)
        {
            Bitmap bmp = BitmapFactory.DecodeStream(ios);
            Bitmap scaled = Bitmap.CreateScaledBitmap(bmp, width, height, false);

            byte[] bitmapData;
            using (var stream = new MemoryStream())
            {
                scaled.Compress(Bitmap.CompressFormat.Png, 100, stream);
                bitmapData = stream.ToArray();
            }
            return bitmapData;

        }
        /// <summary>
        /// Two-pass decode: read only the dimensions, choose a power-of-two subsample, then decode
        /// the pixels at that reduced size.
        /// </summary>
        Bitmap GetImageBitmapFromBytes(byte[] imageBytes, int reqWidth = 150, int reqHeight = 150)
        {
            BitmapFactory.Options options = GetBitmapOptionsOfImage(imageBytes);
            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

            // Must be reset, or the second decode would again return only the bounds.
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);
        }

        /// <summary>
        /// With InJustDecodeBounds set, the decode fills OutWidth and OutHeight without allocating
        /// pixels; its return value is ignored.
        /// </summary>
        BitmapFactory.Options GetBitmapOptionsOfImage(byte[] imageBytes)
        {
            var options = new BitmapFactory.Options()
            {
                InJustDecodeBounds = true
            };

            BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);

            return options;
        }

        /// <summary>
        /// Gives 1 when the image already fits within the requested size. For example, 1200x800 at
        /// 150x150 has halves 600x400; the loop goes 1, then 2 (400 &gt; 150), then 4 (200 &gt;
        /// 150), and stops at 400/4 = 100, so 4 is returned and the image decodes at 300x200.
        /// </summary>
        int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            double height = options.OutHeight;
            double width = options.OutWidth;
            double inSampleSize = 1;

            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = (int)(height / 2);
                int halfWidth = (int)(width / 2);


                // Calculate the largest inSampleSize value that is a power of 2 and keeps both
                // height and width larger than the requested height and width.
                while ((halfHeight / inSampleSize) > reqHeight && (halfWidth / inSampleSize) > reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            return (int)inSampleSize;
        }

        private void hideKeyboard()
        {
        }
        /// <summary>
        /// Ends the chat on timer expiry: sends the end call, disconnects student users, pops the
        /// page and sends "ChatEnded" with the response.
        /// </summary>
        private async void EndChat()
        {
            YTransaction response = await SignalrChatController.GetInstance().SendEndCall(this.user.Id, this.chatLog.Id);

            if (SessionController.GetInstance().CurrentUser.UsertypeStr == "student"
                && SignalrChatController.GetInstance() != null)
            {
                // Not awaited, so the page can be popped before the disconnect finishes.
                SignalrChatController.GetInstance().DisconnectFromServer();
            }
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync(false);
            MessagingCenter.Send<norteRa.ChatroomPage, YTransaction>(this.page, "ChatEnded", response);
        }
        /// <summary>
        /// Loops once a second until taskShouldExit is set. For example, with a 30-minute session,
        /// 25 min 4 s after dtStart the remaining time is 4:56, shown as "04:56", and the 5-minute
        /// toast fires.
        /// </summary>
        private async void updateView()
        {
            while (!taskShouldExit)
            {
                await Task.Delay(1000);
                var tspan = TimeSpan.FromMinutes(AppConfig.ConsultingMinutesPerSession) - (DateTime.UtcNow - dtStart);
                // Only the Minutes and Seconds parts are formatted, each padded to two digits;
                // hours are not shown.
                string timerString = (tspan.Minutes < 10 ? "0" : string.Empty) + tspan.Minutes 
                    + ":" + (tspan.Seconds < 10 ? "0" : string.Empty) + tspan.Seconds;

                timerViewer.Text = timerString;

                // Checked again after the delay, so a stop requested during the wait skips the
                // alerts and the end check.
                if (taskShouldExit) break;

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (tspan < TimeSpan.FromMinutes(5)
                    && !this.bSent5MinAlert)
                    {
                        Toast.MakeText(this.activity, "提醒您本次咨询还有5分钟", ToastLength.Long).Show();
                        this.bSent5MinAlert = true;
                    }
                    if (tspan < TimeSpan.FromMinutes(1)
                    && !this.bSent1MinAlert)
                    {
                        Toast.MakeText(this.activity, "提醒您本次咨询还有1分钟", ToastLength.Long).Show();
                        this.bSent1MinAlert = true;
                    }
                    // Once time has run out, the loop is stopped and EndChat is called only when
                    // the controller's live status string is non-empty.
                    if (tspan < TimeSpan.FromMinutes(0))
                    {
                        taskShouldExit = true;
                        if(SignalrChatController.currentLiveChatLogStatus != string.Empty)
                            this.EndChat();
                    }
                });

            }
        }
        /// <summary>
        /// Encodes as PNG, which is lossless, so the quality argument does not change the output.
        /// </summary>
        public static byte[] ImageToByte(Bitmap bitmap)
        {
            byte[] bitmapData;
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);
                bitmapData = stream.ToArray();
            }
            return bitmapData;
        }
        private async Task<UserAvatar> GetAvatar()
        {
            // Reads the current user's avatar from the local SQLite store.
            return await SqliteDbManager.Instance.GetUserAvatar(SessionController.GetInstance().CurrentUser.Id);
        }
        /// <summary>
        /// Runs only when the media plugin reports a camera and photo support; if the user cancels
        /// the picker, it returns with nothing shown or sent.
        /// </summary>
        private async void OnSelectImage()
        {
            await CrossMedia.Current.Initialize();

            {
                if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
                {


                    var photo = await CrossMedia.Current.PickPhotoAsync();
                    if (photo == null) return;

                    byte[] photoBytes = ReadFully(photo.GetStream());

                    // The sent copy is decoded toward 600x600 and then re-encoded as PNG. A
                    // 4000x3000 photo gets sample size 4, so it is sent as 1000x750.
                    byte[] photoCmpBytes = ImageToByte(GetImageBitmapFromBytes(photoBytes, 600, 600));

                    View itemViewPhoto = activity.LayoutInflater.Inflate(Resource.Layout.row_sent_picture, null);
                    itemViewPhoto.FindViewById<TextView>(Resource.Id.timestamp_textview).Text = DateTime.Now.ToString();
                    // The on-screen preview is decoded separately with the default 150x150 target
                    // from the original bytes.
                    itemViewPhoto.FindViewById<ImageView>(Resource.Id.iv_sendPicture).SetImageBitmap(GetImageBitmapFromBytes(photoBytes));

                    if (this.avatar != null && this.avatar.ThumbnailBytes != null && this.avatar.ThumbnailBytes.Length > 0)
                    {
                        itemViewPhoto.FindViewById<ImageView>(Resource.Id.avatar_imageview).SetImageBitmap(GetImageBitmapFromBytes(this.avatar.ThumbnailBytes, 150, 150));
                    }

                    LinearLayout areaView = view.FindViewById<LinearLayout>(Resource.Id.area);
                    areaView.AddView(itemViewPhoto);

                    YChatLogMessage clMessage = new YChatLogMessage
                    {
                        BinaryData = photoCmpBytes,
                        ItemType = "image",
                        FromUserId = SessionController.GetInstance().CurrentUser.Id,
                        SentDtUtc = DateTime.UtcNow
                    };

                    clMessage.ChatLogId = this.chatLog.Id;
                    // As with text, the image joins the chat log only after the awaited send
                    // returns.
                    await SignalrChatController.GetInstance().sendChatMessage(clMessage);
                    this.chatLog.Items.Add(clMessage);

                }
            }
        }
        /// <summary>
        /// Copies the stream in 16 KB chunks until Read returns 0, then returns the accumulated
        /// bytes.
        /// </summary>
        private byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                byte[] returnBytes = ms.ToArray();
                ms.Flush();
                return returnBytes;
            }
        }

        /// <summary>
        /// Maps view ids to actions: the picture id opens the image picker, and the send id does
        /// nothing.
        /// </summary>
        public void onClick(View view)
        {
            switch (view.Id)
            {
                case Resource.Id.btn_send:
                    break;
                case Resource.Id.iv_sendPicture:
                    OnSelectImage();
                    break;

            }
        }
        /// <summary>
        /// Hides the view passed in, normally the voice-mode button itself, and switches the input
        /// bar to voice mode.
        /// </summary>
        public void setModeVoice(View view)//showed voice speal button
        {

            edittext_layout.Visibility = ViewStates.Gone;
            view.Visibility = ViewStates.Gone;
            buttonSetModeKeyboard.Visibility = ViewStates.Visible;
            buttonSend.Visibility = ViewStates.Visible;
            btnMore.Visibility = ViewStates.Visible;
            buttonPressToSpeak.Visibility = ViewStates.Visible;
            iv_emoticons_normal.Visibility = ViewStates.Gone;
            iv_emoticons_checked.Visibility = ViewStates.Gone;
            btnContainer.Visibility = ViewStates.Visible;
            emojiIconContainer.Visibility = ViewStates.Gone;
        }

        protected void initView()
        {
            // The start time is set before the countdown loop begins; the loop runs on its own and
            // is not awaited.
            dtStart = DateTime.UtcNow;
            updateView();
            recordingContainer = view.FindViewById(Resource.Id.recording_container);
            recordingHint = view.FindViewById<TextView>(Resource.Id.recording_hint);
            buttonPressToSpeak.Touch += (object s, View.TouchEventArgs e) =>
                {
                    // Every recording uses the same cache file, so each press overwrites the
                    // previous clip.
                    String voiceFilePath = System.IO.Path.Combine(activity.CacheDir.AbsolutePath, "audio_file.3gpp");
                    bool handled = false;
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        recordingContainer.Visibility = ViewStates.Visible;
                        recordingHint.Text = view.Resources.GetString(Resource.String.day_recording_hint_countdown);
                        recordingHint.SetTextColor(Android.Graphics.Color.White);
                        recordingHint.SetBackgroundColor(Android.Graphics.Color.Transparent);
                        // If the recorder fails to start, only the pressed state is cleared. The
                        // release branch's Stop then fails, and nothing is sent.
                        try
                        {
                            buttonPressToSpeak.Pressed = true;
                            // The recorder must be configured in this order, source then format
                            // then encoder then output, before Prepare and Start.
                            _recorder.SetAudioSource(AudioSource.Mic);
                            _recorder.SetOutputFormat(OutputFormat.ThreeGpp);
                            _recorder.SetAudioEncoder(AudioEncoder.AmrNb);
                            _recorder.SetOutputFile(voiceFilePath);
                            _recorder.Prepare(); _recorder.Start();
                        }
                        catch (Exception)
                        {
                            buttonPressToSpeak.Pressed = false;
                        }
                        handled = true;
                    }
                    else if (e.Event.Action == MotionEventActions.Up)
                    {
                        // Release always hides the recording overlay, even when nothing was
                        // recorded.
                        buttonPressToSpeak.Pressed = false;
                        recordingContainer.Visibility = ViewStates.Invisible;

                        // stop recording and send voice file
                        try
                        {
                            _recorder.Stop();
                        }
                        catch (Exception)
                        {
                            // Nothing was recorded (the start failed or the press was too short).
                            _recorder.Reset();
                            e.Handled = true;
                            return;
                        }
                        // Reset returns the recorder to its initial state so the next press can
                        // configure it again.
                        _recorder.Reset();
                        View itemView = activity.LayoutInflater.Inflate(Resource.Layout.row_sent_voice, null);
                        itemView.FindViewById<TextView>(Resource.Id.timestamp_textview).Text = DateTime.Now.ToString();
                        var voiceLengthTextView = itemView.FindViewById<TextView>(Resource.Id.chatting_length_tv);
                        // The duration label is fixed, not measured from the recording.
                        voiceLengthTextView.Text = "9\"";
                        if (this.avatar != null && this.avatar.ThumbnailBytes != null && this.avatar.ThumbnailBytes.Length > 0)
                        {
                            itemView.FindViewById<ImageView>(Resource.Id.avatar_imageview).SetImageBitmap(
                                GetImageBitmapFromBytes(this.avatar.ThumbnailBytes, 150, 150));
                        }

                        LinearLayout areaView = view.FindViewById<LinearLayout>(Resource.Id.area);
                        areaView.AddView(itemView);

                        YChatLogMessage clMessage = new YChatLogMessage
                        {
                            BinaryData = System.IO.File.ReadAllBytes(voiceFilePath),
                            FromUserId = SessionController.GetInstance().CurrentUser.Id,
                            ItemType = "audio",
                            SentDtUtc = DateTime.UtcNow
                        };

                        clMessage.ChatLogId = this.chatLog.Id;
                        SendVoiceMessage(clMessage);
                        handled = true;
                    }

                    // Touch actions other than down and up, such as moves, are left unhandled.
                    e.Handled = handled;

                };
        }

        /// <summary>
        /// Like the other senders, the message is added to the chat log only after the awaited send
        /// returns.
        /// </summary>
        private async void SendVoiceMessage(YChatLogMessage message)
        {
            await SignalrChatController.GetInstance().sendChatMessage(message);
            this.chatLog.Items.Add(message);
        }


        private void setUpView()
        {

        }
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            _recorder = new MediaRecorder();
            _player = new MediaPlayer();
            // Resetting on completion returns the player to idle so PlayMp3 can set a new data
            // source.
            _player.Completion += (sender, e) => { _player.Reset(); };
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Both are created again on the next attach, so playing or recording is possible only
            // while the renderer is attached.
            _recorder.Release();
            _player.Release();
        }
        /// <summary>
        /// The received audio is written to a fixed cache file before playback, overwriting the
        /// previous one. Bad data is silently ignored; the player is reset first, so a clip still
        /// playing or a failed one doesn't stop the next.
        /// </summary>
        void PlayMp3(byte[] mp3SoundByteArray)
        {
            try
            {
                String voiceFilePath = System.IO.Path.Combine(activity.CacheDir.AbsolutePath, "musicfile.3gp");
                System.IO.File.WriteAllBytes(voiceFilePath, mp3SoundByteArray);
                _player.Reset();
                _player.SetDataSource(voiceFilePath);
                // Prepare runs synchronously before Start; any failure in these steps falls into
                // the catch below.
                _player.Prepare();
                _player.Start();
            }
            catch (Exception)
            {
                //Invalid voice message file. Ignore and do nothing
            }
        }
    }
}
