/*
 * Keeps hand-written Android resource ids in the partial Resource class, under the same nested
 * groups the code reads them through: drawables, view ids, layouts, one raw file and strings.
 * Warning 1591, about public members without XML doc comments, stays off until the last line.
 */
#pragma warning disable 1591

// The resources that the code reads and Resource.designer.cs lacks; new ids take values unused there.
namespace valraRex.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			/// <summary>
			/// Drawable values rise by one per entry, in the order they are declared.
			/// </summary>
			public const int WelcomeOne = 2130837504;
			public const int WelcomeTwo = 2130837505;
			public const int WelcomeThree = 2130837506;
			public const int record_animate_01 = 2130837507;
		}
		
		public partial class Id
		{
			/// <summary>
			/// The twenty view ids are listed by name and numbered one after another, from area up
			/// to viewpager.
			/// </summary>
			public const int area = 2131427558;
			public const int avatar_imageview = 2131427559;
			public const int base_close = 2131427560;
			public const int carousel_indicator = 2131427561;
			public const int chat_contacts_holder = 2131427562;
			public const int chatroom_chat = 2131427563;
			public const int chatting_container_iv = 2131427564;
			public const int chatting_length_tv = 2131427565;
			public const int chatting_voice_ic_playing = 2131427566;
			public const int header_name = 2131427567;
			public const int imageData = 2131427568;
			public const int message_textview = 2131427569;
			public const int name = 2131427570;
			public const int recording_container = 2131427571;
			public const int right_back = 2131427572;
			public const int stringData = 2131427573;
			public const int take_picture = 2131427574;
			public const int timer = 2131427575;
			public const int timestamp_textview = 2131427576;
			public const int viewpager = 2131427577;
		}
		
		public partial class Layout
		{
			/// <summary>
			/// Layout values also run one after another, ten in all.
			/// </summary>
			public const int chatroom1 = 2130903120;
			public const int chatroom_left = 2130903121;
			public const int chatroom_left2 = 2130903122;
			public const int chatroom_left3 = 2130903123;
			public const int chatroom_right = 2130903124;
			public const int chatroom_right2 = 2130903125;
			public const int chatroom_right3 = 2130903126;
			public const int da_activity_chatroom = 2130903127;
			public const int row_received_photo = 2130903128;
			public const int welcome_swipe = 2130903129;
		}
		
		public partial class Raw
		{
			public const int personal_call = 2131034113;
		}
		
		public partial class String
		{
			/// <summary>
			/// The two string ids take adjacent values.
			/// </summary>
			public const int day_recording_hint_countdown = 2131099738;
			public const int message_recording = 2131099739;
		}
	}
}
#pragma warning restore 1591
