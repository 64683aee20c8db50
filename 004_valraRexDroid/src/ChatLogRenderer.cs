/*
 * Shows a chat page on Android by inflating a native layout into a Xamarin.Forms page renderer and
 * adding one bubble view per message to a vertical container. OnElementChanged builds the views
 * once and replays the page's chat log: the current user's messages use right-side layouts, and
 * everyone else's use left-side ones. processSignals adds incoming messages on the main thread, or
 * closes the page when it gets an end-call signal. Outgoing text, picked photos and press-to-speak
 * voice clips are drawn at once and sent through the SignalR chat controller. They are added to
 * the chat log only after the send completes. The recorder and player exist only between attaching
 * to and detaching from the window, so recording and playback depend on that lifetime.
 */
using System;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Xamarin.Forms.Platform.Android;
using Android.Support.V4.View;
using Xamarin.Forms;
using Android.Hardware;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using System.IO;
using norteRa;
using norteRa.Chatroom;
using fenmeRen.Model;
using fenmeRen.Controller;
using fenmeRen.Chat;

using valraRex.Droid;
using Xamarin;
using fenmeRen;
using System.Threading;

using View = Android.Views.View;
using Button = Android.Widget.Button;
using ListView = Android.Widget.ListView;
using RelativeLayout = Android.Widget.RelativeLayout;
using ProgressBar = Android.Widget.ProgressBar;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(ChatLogPage), typeof(valraRex.Droid.ChatLogRenderer))]


namespace valraRex.Droid {
	public class ChatLogRenderer : PageRenderer {        
		Android.Hardware.Camera camera;
		Android.Widget.Button takePhotoButton, toggleFlashButton, switchCameraButton;
		Activity activity;
		CameraFacing cameraType;
		TextureView textureView;
		SurfaceTexture surfaceTexture;

		/// <summary>
		/// Root of the inflated chatroom layout; every message bubble goes into its chatroom_chat
		/// container, and OnLayout sizes it to the renderer's bounds.
		/// </summary>
		Android.Views.View view;
		EditText mEditTextContent;
		Button buttonSend, btnMore;
		RelativeLayout edittext_layout;
		View buttonSetModeKeyboard, buttonSetModeVoice, buttonPressToSpeak;
		LinearLayout btnContainer;
		ImageView iv_emoticons_normal, img_right;
		ImageView iv_emoticons_checked;
		LinearLayout emojiIconContainer;
		View more;
		ProgressBar loadmorePB;
		View recordingContainer;
		ImageView micImage;
		AnimationDrawable animationDrawable;
		TextView recordingHint;
		View closeImage;
		TextView titleText;
		/// <summary>
		/// Both stay null until OnAttachedToWindow creates them and are released in
		/// OnDetachedFromWindow.
		/// </summary>
		private MediaRecorder _recorder = null;
		private MediaPlayer _player = null;
		/// <summary>
		/// Taken from the page on each element change; sent messages are appended to its Items
		/// after their send completes.
		/// </summary>
		private YChatLog chatLog;
		private ChatLogPage page;
		/// <summary>
		/// Read once at construction and compared with FromUserId when the log is replayed, while
		/// the send paths read the session's current user again each time.
		/// </summary>
		private YUser me;


		public ChatLogRenderer() {			
			me = fenmeRen.Controller.SessionController.GetInstance().CurrentUser;
		}
		private ListView listView;

		/// <summary>
		/// page and chatLog are reassigned before the guard below, so they follow the new element
		/// even when the views are not rebuilt.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<Page> e) {
			base.OnElementChanged(e);

			page = e.NewElement as ChatLogPage;
			chatLog = page != null ? page.ChatLog : null;

			// 避免重複產生
			if (e.OldElement != null || this.Element == null) {
				return;
			}
			// Any failure while building views or replaying the log is reported to Insights and
			// swallowed, which can leave the page only partly built.
			try {
				activity = Context as Activity;
				view = activity.LayoutInflater.Inflate(Resource.Layout.chatroom1, this, false);
				mEditTextContent = view.FindViewById<EditText>(Resource.Id.et_sendmessage);
				listView = view.FindViewById<ListView>(Resource.Id.list);
				buttonSend = view.FindViewById<Button>(Resource.Id.btn_send);

				btnMore = view.FindViewById<Button>(Resource.Id.btn_more);

				edittext_layout = view.FindViewById<RelativeLayout>(Resource.Id.edittext_layout);

				buttonSetModeKeyboard = view.FindViewById(Resource.Id.btn_set_mode_keyboard);
				// The handler reads buttonSetModeVoice and buttonPressToSpeak when it is clicked,
				// not when it is attached, so it is fine that they are assigned only further down.
				buttonSetModeKeyboard.Click +=(sender,eventArgs) => {
					buttonSetModeVoice.Visibility = ViewStates.Visible;
					buttonSetModeKeyboard.Visibility = ViewStates.Gone;
					edittext_layout.Visibility = ViewStates.Visible;
					buttonPressToSpeak.Visibility = ViewStates.Gone;

				};
				buttonSetModeVoice = view.FindViewById<View>(Resource.Id.btn_set_mode_voice);
				closeImage = view.FindViewById<View>(Resource.Id.base_close);
				loadmorePB = view.FindViewById<ProgressBar>(Resource.Id.pb_load_more);
				more = view.FindViewById<View>(Resource.Id.more);
				
				micImage = view.FindViewById<ImageView>(Resource.Id.mic_image);
				// The mic image's background becomes an animation drawable; OneShot set to false
				// makes it loop once started instead of stopping on its last frame.
				micImage.SetBackgroundResource(Resource.Drawable.record_animate_01);
				animationDrawable = (AnimationDrawable)micImage.Background;
				animationDrawable.OneShot = false;
				
				buttonPressToSpeak = view.FindViewById(Resource.Id.btn_press_to_speak);
				// Must run after buttonPressToSpeak is found, because initView attaches its Touch
				// handler to that view.
				initView();

				closeImage.Click += async (object sender, EventArgs ce) => {
				};

				titleText = view.FindViewById<TextView>(Resource.Id.header_name);
				titleText.Click += (object sender, EventArgs te) => {
					// Pops the page from the normal navigation stack, whereas the end-call path
					// pops a modal page.
					Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
				};
				btnContainer = view.FindViewById<LinearLayout>(Resource.Id.ll_btn_container);
				iv_emoticons_normal = view.FindViewById<ImageView>(Resource.Id.iv_emoticons_normal);
				iv_emoticons_checked = view.FindViewById<ImageView>(Resource.Id.iv_emoticons_checked);
				emojiIconContainer = view.FindViewById<LinearLayout>(Resource.Id.ll_face_container);
				
				// The inflated tree becomes the renderer's child; OnLayout gives it the full size.
				AddView(view);

				// Drawn in the log's order: the current user's messages on the right, everyone
				// else's on the left.
				foreach (var message in chatLog.Items) {
					// A message whose FromUserId matches the user captured in the constructor is
					// drawn as the user's own.
					if (message.FromUserId == me.Id) {
						HandleMyChatLogMessage (message);
					} else {
						HandleNewChatLogMessageFromOther (message);
					}
				}
			} catch (System.Exception ex) {
				Insights.Report(ex);
			}
		}

		/// <summary>
		/// The child gets an exact measure of the renderer's own size and is placed at 0,0 because
		/// child coordinates are relative to the renderer; bounds 0,0 to 1080,1920 give a 1080 by
		/// 1920 child.
		/// </summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b) {
			base.OnLayout(changed, l, t, r, b);
			var widthSpec = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
			var heightSpec = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);            
			view.Measure(widthSpec, heightSpec);
			view.Layout(0, 0, r - l, b - t); 
		}

		void PrepareAndStartCamera() {
		}


		void SwitchCameraButtonTapped(object sender, EventArgs e) {
		}

		void ToggleFlashButtonTapped(object sender, EventArgs e) {
		}

		async void TakePhotoButtonTapped(object sender, EventArgs e) {

		}

		/// <summary>
		/// Each of the three text-change callbacks makes the same swap, so whichever fires first
		/// shows the send button and hides the more button.
		/// </summary>
		public void AfterTextChanged(IEditable s) {
			buttonSend.Visibility = ViewStates.Visible;
			btnMore.Visibility = ViewStates.Gone;
		}

		public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) {
			buttonSend.Visibility = ViewStates.Visible;
			btnMore.Visibility = ViewStates.Gone;
		}

		public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count) {
			buttonSend.Visibility = ViewStates.Visible;
			btnMore.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Draws the bubble with the local time first, then builds a text message stamped in UTC
		/// and hands it to HandleNewChatLogMessageFromMe for sending.
		/// </summary>
		void SendMyMessage(String msg) {
			Android.Views.View itemView = activity.LayoutInflater.Inflate(Resource.Layout.chatroom_right, null);
			itemView.FindViewById<TextView>(Resource.Id.timestamp).Text = DateTime.Now.ToString();
			TextView tvStringData = itemView.FindViewById<TextView>(Resource.Id.stringData);
			tvStringData.Text = msg;

			LinearLayout chatview = view.FindViewById<LinearLayout>(Resource.Id.chatroom_chat);
			chatview.AddView(itemView);

			YChatLogMessage chatLogMessage = new YChatLogMessage {
				StringData = msg,
				FromUserId = SessionController.GetInstance().CurrentUser.Id,
				ItemType = "text",
				SentDtUtc = DateTime.UtcNow
			};
			HandleNewChatLogMessageFromMe (chatLogMessage);
		}

		/// <summary>
		/// The chat log id is set before sending; the message joins chatLog.Items only after the
		/// send completes, so a send that throws leaves it out of the log.
		/// </summary>
		private async void HandleNewChatLogMessageFromMe(YChatLogMessage message) {
			message.ChatLogId = chatLog.Id;
			await SignalrChatController.GetInstance().sendChatMessage(message);
			chatLog.Items.Add(message);
		}

		/// <summary>
		/// ItemType picks the layout: text uses chatroom_right, image uses chatroom_right2 and
		/// audio uses chatroom_right3; any other type draws nothing. Stored UTC times are shown in
		/// local time.
		/// </summary>
		private async void HandleMyChatLogMessage(YChatLogMessage message) {
			switch (message.ItemType) {
			case "text":
				Android.Views.View itemView = activity.LayoutInflater.Inflate (Resource.Layout.chatroom_right, null);
				TextView tvStringData = itemView.FindViewById<TextView> (Resource.Id.stringData);
				itemView.FindViewById<TextView> (Resource.Id.timestamp).Text = message.SentDtUtc.ToLocalTime ().ToString ();
				tvStringData.Text = message.StringData;
				LinearLayout chatview = view.FindViewById<LinearLayout> (Resource.Id.chatroom_chat);
				chatview.AddView (itemView);
				
				// The text is read from the clicked view at click time and shown in a modal page
				// pushed without animation.
				tvStringData.Click += async (object sender, EventArgs e) => {
					var stringData = ((TextView)sender).Text;
					await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new ChatTextMsgItemPage(stringData), false);
				};

				break;
			case "image":
				itemView = activity.LayoutInflater.Inflate (Resource.Layout.chatroom_right2, null);
				itemView.FindViewById<TextView> (Resource.Id.timestamp).Text = message.SentDtUtc.ToLocalTime ().ToString ();
				ImageView imgData = itemView.FindViewById<ImageView> (Resource.Id.imageData);
				// The bitmap is decoded downsampled so that it is near 150 pixels, not at full
				// size.
				imgData.SetImageBitmap (GetImageBitmapFromBytes (message.BinaryData));
				chatview = view.FindViewById<LinearLayout> (Resource.Id.chatroom_chat);
				chatview.AddView (itemView);
				
				imgData.Click+= async (object sender, EventArgs e) => {
					await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new ChatImageMsgItemPage(message.BinaryData), false);
				};

				break;
			case "audio":
				
				itemView = activity.LayoutInflater.Inflate (Resource.Layout.chatroom_right3, null);
				itemView.FindViewById<TextView> (Resource.Id.timestamp).Text = message.SentDtUtc.ToLocalTime ().ToString ();
				ImageView imageView = itemView.FindViewById<ImageView> (Resource.Id.chatting_container_iv);
				itemView.FindViewById<TextView> (Resource.Id.tv_length).Text = "8\"";
				chatview = view.FindViewById<LinearLayout> (Resource.Id.chatroom_chat);
				chatview.AddView (itemView);
				// The handler captures this message, so each audio bubble plays its own BinaryData
				// through playMp3.
				imageView.Click += (object sender, EventArgs e) => {
					var mp3SoundByteArray = message.BinaryData;
					int byteArrayLength = mp3SoundByteArray.Length;
					playMp3 (mp3SoundByteArray);
				};
				break;
			}
		}

		/// <summary>
		/// Mirrors HandleMyChatLogMessage with the left-side layouts; it serves both the replayed
		/// log and live messages from processSignals.
		/// </summary>
		private async void HandleNewChatLogMessageFromOther(YChatLogMessage message) {
			switch (message.ItemType) {
			case "text":
				View itemView = activity.LayoutInflater.Inflate (Resource.Layout.chatroom_left, null);
				TextView tvStringData = itemView.FindViewById<TextView> (Resource.Id.stringData);
				itemView.FindViewById<TextView> (Resource.Id.timestamp).Text = message.SentDtUtc.ToLocalTime ().ToString ();
				tvStringData.Text = message.StringData;
				LinearLayout chatview = view.FindViewById<LinearLayout> (Resource.Id.chatroom_chat);
				chatview.AddView (itemView);

				tvStringData.Click += async (object sender, EventArgs e) => {
					var stringData = ((TextView)sender).Text;
					await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync (new ChatTextMsgItemPage (stringData), false);
				};

				break;
			case "image":
				itemView = activity.LayoutInflater.Inflate (Resource.Layout.chatroom_left2, null);
				itemView.FindViewById<TextView> (Resource.Id.timestamp).Text = message.SentDtUtc.ToLocalTime ().ToString ();
				ImageView imgData = itemView.FindViewById<ImageView> (Resource.Id.imageData);
				imgData.SetImageBitmap (GetImageBitmapFromBytes (message.BinaryData));
				
				chatview = view.FindViewById<LinearLayout> (Resource.Id.chatroom_chat);
				chatview.AddView (itemView);
				
				imgData.Click += async (object sender, EventArgs e) => {					
					await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync (new ChatImageMsgItemPage (message.BinaryData), false);
				};

				break;
			case "audio":
				itemView = activity.LayoutInflater.Inflate (Resource.Layout.chatroom_left3, null);
				itemView.FindViewById<TextView> (Resource.Id.timestamp).Text = message.SentDtUtc.ToLocalTime ().ToString ();
				ImageView imageView = itemView.FindViewById<ImageView> (Resource.Id.chatting_container_iv);
				itemView.FindViewById<TextView> (Resource.Id.tv_length).Text = "8\"";
				chatview = view.FindViewById<LinearLayout> (Resource.Id.chatroom_chat);
				chatview.AddView (itemView);
				imageView.Click += (object sender, EventArgs e) => {
					var mp3SoundByteArray = message.BinaryData;
					int byteArrayLength = mp3SoundByteArray.Length;
					playMp3 (mp3SoundByteArray);
				};

				break;
			}
		}

		/// <summary>
		/// A message signal is moved to the main thread because it inflates and adds views;
		/// end-call shows a dialog and closes the page; other signals do nothing.
		/// </summary>
		public void processSignals (string signal, YChatLogMessage message, int fromuserid)
		{
			switch (signal) {
			case "message":
				Device.BeginInvokeOnMainThread (() => {
					HandleNewChatLogMessageFromOther (message);
				});
				break;
			case "end-call":
				AlertDialog.Builder alert = new AlertDialog.Builder(activity);
				alert.SetTitle("注意");
				alert.SetMessage("对方已退出咨询室");
				alert.SetPositiveButton("OK", delegate {
				});
				// Showing the dialog and popping the modal page both happen on the UI thread, with
				// the dialog shown first.
				activity.RunOnUiThread(() => {
					alert.Show();
					CloseChatroom();
				});
				break;

			}
		}

		private async void CloseChatroom(){
			await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync(false);
		}

		/// <summary>
		/// Random.Next(1, 3) excludes its upper bound, so it returns 1 or 2, picking the left or
		/// right layout. The message is only drawn, not sent or logged. The local view hides the
		/// field, hence this.view for the container.
		/// </summary>
		private void SendMessage(String msg) {
			Random rand = new Random();
			switch (rand.Next(1, 3)) {
			case 1:
				Android.Views.View view = activity.LayoutInflater.Inflate(Resource.Layout.chatroom_left, null);
				view.FindViewById<TextView>(Resource.Id.timestamp).Text = DateTime.Now.ToString();
				view.FindViewById<TextView>(Resource.Id.stringData).Text = msg;
				var chatview = this.view.FindViewById<LinearLayout>(Resource.Id.chatroom_chat);
				chatview.AddView(view);

				break;
			case 2:
				view = activity.LayoutInflater.Inflate(Resource.Layout.chatroom_right, null);
				view.FindViewById<TextView>(Resource.Id.timestamp).Text = DateTime.Now.ToString();
				view.FindViewById<TextView>(Resource.Id.stringData).Text = msg;
				chatview = this.view.FindViewById<LinearLayout>(Resource.Id.chatroom_chat);
				chatview.AddView(view);
				break;
			}
		}

		/// <summary>
		/// Decodes in two passes: bounds only first, then a sample size for 150 by 150, then the
		/// real decode once InJustDecodeBounds is cleared.
		/// </summary>
		private Bitmap GetImageBitmapFromBytes(byte[] imageBytes) {
			BitmapFactory.Options options = GetBitmapOptionsOfImage(imageBytes);
			options.InSampleSize = CalculateInSampleSize(options, 150, 150);
			options.InJustDecodeBounds = false;
			return BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);
		}

		/// <summary>
		/// With InJustDecodeBounds true, DecodeByteArray fills OutWidth and OutHeight without
		/// allocating pixels, so the caller learns the size cheaply.
		/// </summary>
		private BitmapFactory.Options GetBitmapOptionsOfImage(byte[] imageBytes) {
			BitmapFactory.Options options = new BitmapFactory.Options {
				InJustDecodeBounds = true
			};
			BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);
			return options;
		}

		/// <summary>
		/// Doubles the sample size while both halved sides divided by it still exceed the target.
		/// For 1200 by 800 the halves are 600 and 400: size 1 passes, 2 passes (300, 200), and 4
		/// fails (150 is not above 150), so 4 is returned. Images within 150 by 150 get 1.
		/// </summary>
		private int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight) {
			float height = options.OutHeight;
			float width = options.OutWidth;
			double inSampleSize = 1d;
			if (height > reqHeight || width > reqWidth) {
				int halfHeight = (int)(height / 2f);
				int halfWidth = (int)(width / 2f);
				while ((halfHeight / inSampleSize) > reqHeight && (halfWidth / inSampleSize) > reqWidth) {
					inSampleSize *= 2d;
				}
			}
			return (int)inSampleSize;
		}

		void hideKeyboard() {
		}

		private void setUpView() {
		}

		/// <summary>
		/// Returns silently unless the camera is available and taking photos is supported; a null
		/// file from the picker also ends it without drawing or sending.
		/// </summary>
		private async void OnSelectImage() {
			await Plugin.Media.CrossMedia.Current.Initialize();

			if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported) {
				return;
			}

			Plugin.Media.Abstractions.MediaFile file = await Plugin.Media.CrossMedia.Current.PickPhotoAsync();

			if (file == null)
				return;

			// The same bytes feed both the local thumbnail and the message sent to the server.
			byte[] photoBytes = ReadFully(file.GetStream());

			Android.Views.View itemView = activity.LayoutInflater.Inflate(Resource.Layout.chatroom_right2, null);
			itemView.FindViewById<TextView>(Resource.Id.timestamp).Text = DateTime.Now.ToString();
			itemView.FindViewById<ImageView>(Resource.Id.imageData).SetImageBitmap(GetImageBitmapFromBytes(photoBytes));
			LinearLayout chatview = view.FindViewById<LinearLayout>(Resource.Id.chatroom_chat);
			chatview.AddView(itemView);

			// Photos
			YChatLogMessage chatLogMessage = new YChatLogMessage {
				BinaryData = photoBytes,
				ItemType = "image",
				FromUserId = SessionController.GetInstance().CurrentUser.Id,
				SentDtUtc = DateTime.UtcNow
			};
			// As with text, the photo is added to chatLog.Items only after the send completes.
			chatLogMessage.ChatLogId = chatLog.Id;
			await fenmeRen.Chat.SignalrChatController.GetInstance().sendChatMessage(chatLogMessage);
			chatLog.Items.Add(chatLogMessage);
		}

		/// <summary>
		/// Copies in 16 KB chunks until Read returns 0; a 40,000-byte stream takes reads of 16384,
		/// 16384 and 7232 bytes, then 0.
		/// </summary>
		private byte[] ReadFully(Stream input) {
			byte[] buffer = new byte[16 * 1024];
			using (MemoryStream ms = new MemoryStream()) {
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
					ms.Write(buffer, 0, read);
				}
				var retval = ms.ToArray();
				ms.Flush();
				return retval;
			}
		}


		/// <summary>
		/// take_picture starts OnSelectImage without awaiting it, so the click returns before the
		/// photo is picked or sent; btn_send does nothing here.
		/// </summary>
		public void onClick(View view) {
			switch (view.Id) {
			case Resource.Id.btn_send:
				break;
			case Resource.Id.take_picture:
				OnSelectImage();
				break;
			default:
				break;
			}

		}

		/// <summary>
		/// Reverses the keyboard button's handler: it hides the text field and the clicked view,
		/// and shows the keyboard button, the press-to-speak button, send, more and the button
		/// container, while hiding the emoticon icons.
		/// </summary>
		public void setModeVoice(View view) {
			edittext_layout.Visibility = ViewStates.Gone;
			view.Visibility = (ViewStates.Gone);
			buttonSetModeKeyboard.Visibility = (ViewStates.Visible);
			buttonSend.Visibility = ViewStates.Visible;
			btnMore.Visibility = ViewStates.Visible;
			buttonPressToSpeak.Visibility = ViewStates.Visible;
			iv_emoticons_normal.Visibility = ViewStates.Gone;
			iv_emoticons_checked.Visibility = ViewStates.Gone;
			btnContainer.Visibility = (ViewStates.Visible);
			emojiIconContainer.Visibility = (ViewStates.Gone);
		}


		/// <summary>
		/// Needs view and buttonPressToSpeak already set; it finds the recording overlay and wires
		/// the press-to-speak gesture.
		/// </summary>
		protected void initView() {
			recordingContainer = view.FindViewById(Resource.Id.recording_container);
			recordingHint = view.FindViewById<TextView>(Resource.Id.recording_hint);
			buttonPressToSpeak.Touch += (object s, View.TouchEventArgs e) => {
				// Each recording goes to the same cache file, so a new press overwrites the
				// previous clip.
				string audioTempFile = System.IO.Path.Combine(activity.CacheDir.AbsolutePath, "test.3gpp");
				var processed = false;
				// On press, the recorder is set up in the order MediaRecorder requires: source,
				// format, encoder, output file, prepare, start. A failure only clears the pressed
				// state, and the touch still counts as handled.
				if (e.Event.Action == MotionEventActions.Down) {
					recordingContainer.Visibility = ViewStates.Visible;
					recordingHint.Text = view.Resources.GetString(Resource.String.message_recording);
					recordingHint.SetTextColor(Color.White);
					recordingHint.SetBackgroundColor(Color.Transparent);

					try {
						buttonPressToSpeak.Pressed = true;
						_recorder.SetAudioSource(AudioSource.Mic);
						_recorder.SetOutputFormat(OutputFormat.ThreeGpp);
						_recorder.SetAudioEncoder(AudioEncoder.AmrNb);
						_recorder.SetOutputFile(audioTempFile);
						_recorder.Prepare();
						_recorder.Start();
					} catch (System.Exception) {
						buttonPressToSpeak.Pressed = false;
					}
					processed = true;
				} else if (e.Event.Action == MotionEventActions.Up) {
					buttonPressToSpeak.Pressed = false;
					recordingContainer.Visibility = ViewStates.Invisible;
					try {
						_recorder.Stop();
					} catch (System.Exception) {
						// Nothing was recorded (the start failed or the press was too short).
						_recorder.Reset();
						e.Handled = true;
						return;
					}
					// Resetting the recorder lets the next press configure it again; the clip is
					// then played back locally right away.
					_recorder.Reset();
					_player.Reset();
					_player.SetDataSource(audioTempFile);
					_player.Prepare();
					_player.Start();

					Android.Views.View itemView = activity.LayoutInflater.Inflate(Resource.Layout.chatroom_right3, null);
					itemView.FindViewById<TextView>(Resource.Id.timestamp).Text = DateTime.Now.ToString();
					itemView.FindViewById<TextView>(Resource.Id.tv_length).Text = "10";
					LinearLayout chatview = this.view.FindViewById<LinearLayout>(Resource.Id.chatroom_chat);
					chatview.AddView(itemView);

					processed = true;

					// The file is read after Stop, so the message carries the finished clip.
					YChatLogMessage chatLogMessage = new YChatLogMessage {
						BinaryData = File.ReadAllBytes(audioTempFile),
						FromUserId = SessionController.GetInstance().CurrentUser.Id,
						ItemType = "audio",
						SentDtUtc = DateTime.UtcNow
					};
					chatLogMessage.ChatLogId = chatLog.Id;
					// SendVoiceMessage is not awaited, so the touch handler returns before the
					// send completes.
					SendVoiceMessage(chatLogMessage);
					processed = true;
				}
				// Actions other than Down and Up, such as Move, leave processed false and are not
				// marked handled.
				e.Handled = processed;
			};
		}

		/// <summary>
		/// Like the other send paths, the message joins chatLog.Items only after the send
		/// completes.
		/// </summary>
		private async void SendVoiceMessage(YChatLogMessage message) {
			await fenmeRen.Chat.SignalrChatController.GetInstance().sendChatMessage(message);
			chatLog.Items.Add(message);
		}

		#region Play mp3
		/// <summary>
		/// The recorder and player are created fresh on each attach; resetting the player on
		/// completion lets it take a new data source for the next clip.
		/// </summary>
		protected override void OnAttachedToWindow() {
			base.OnAttachedToWindow();
			_recorder = new MediaRecorder();
			_player = new MediaPlayer();
			_player.Completion += (object sender, EventArgs e) => {
				_player.Reset();
			};
		}
		/// <summary>
		/// Both are released here, and a later attach creates new instances.
		/// </summary>
		protected override void OnDetachedFromWindow() {
			base.OnDetachedFromWindow();
			_recorder.Release();
			_player.Release();
		}
		/// <summary>
		/// Blocks the calling thread for one second; any exception is swallowed.
		/// </summary>
		public void UpdateTimeInHeader() {
			try {
				Java.Lang.Thread.Sleep(1000);
				var theCurrentTime = DateTime.UtcNow;
			} catch {
			}

		}
		/// <summary>
		/// Any failure in writing or playing is swallowed, so a clip that cannot be played stays
		/// silent with no error shown.
		/// </summary>
		private void playMp3(byte[] mp3SoundByteArray) {
			try {
				// Every clip is written to the same temporary file before playing, so each one
				// overwrites the previous clip; the player is reset first, so a clip still playing
				// or a failed one doesn't stop the next.
				string tempMp3 = System.IO.Path.Combine(activity.CacheDir.AbsolutePath, "musicfile.3gp");
				File.WriteAllBytes(tempMp3, mp3SoundByteArray);
				_player.Reset();
				_player.SetDataSource(tempMp3);
				_player.Prepare();
				_player.Start();

			} catch {
			}
		}
		#endregion

	}
}
