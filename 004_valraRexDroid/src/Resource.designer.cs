#pragma warning disable 1591

namespace valraRex.Droid
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int AmountTextView = 2131427462;
			public const int PayButton = 2131427463;
			public const int action0 = 2131427511;
			public const int action_bar = 2131427417;
			public const int action_bar_activity_content = 2131427329;
			public const int action_bar_container = 2131427416;
			public const int action_bar_root = 2131427412;
			public const int action_bar_spinner = 2131427330;
			public const int action_bar_subtitle = 2131427389;
			public const int action_bar_title = 2131427388;
			public const int action_context_bar = 2131427418;
			public const int action_divider = 2131427515;
			public const int action_menu_divider = 2131427331;
			public const int action_menu_presenter = 2131427332;
			public const int action_mode_bar = 2131427414;
			public const int action_mode_bar_stub = 2131427413;
			public const int action_mode_close_button = 2131427390;
			public const int activity_chooser_view_content = 2131427391;
			public const int alertTitle = 2131427401;
			public const int alipayImageView = 2131427460;
			public const int always = 2131427378;
			public const int art = 2131427503;
			public const int bar_bottom = 2131427434;
			public const int beginning = 2131427376;
			public const int bottom = 2131427345;
			public const int btnBuy = 2131427549;
			public const int btn_more = 2131427444;
			public const int btn_press_to_speak = 2131427439;
			public const int btn_send = 2131427445;
			public const int btn_set_mode_keyboard = 2131427438;
			public const int btn_set_mode_voice = 2131427437;
			public const int buttonPanel = 2131427407;
			public const int buttons = 2131427508;
			public const int calendar_grid = 2131427496;
			public const int calendar_view = 2131427464;
			public const int cancel_action = 2131427512;
			public const int center = 2131427346;
			public const int center_horizontal = 2131427347;
			public const int center_vertical = 2131427348;
			public const int checkbox = 2131427409;
			public const int chronometer = 2131427518;
			public const int clip_horizontal = 2131427355;
			public const int clip_vertical = 2131427356;
			public const int collapseActionView = 2131427379;
			public const int contentPanel = 2131427402;
			public const int custom = 2131427406;
			public const int customPanel = 2131427405;
			public const int custom_botton = 2131427483;
			public const int decor_content_parent = 2131427415;
			public const int default_activity_button = 2131427394;
			public const int default_control_frame = 2131427502;
			public const int disableHome = 2131427365;
			public const int disconnect = 2131427509;
			public const int edit_query = 2131427419;
			public const int edittext_layout = 2131427440;
			public const int end = 2131427349;
			public const int end_padder = 2131427523;
			public const int enterAlways = 2131427338;
			public const int enterAlwaysCollapsed = 2131427339;
			public const int et_sendmessage = 2131427441;
			public const int exitUntilCollapsed = 2131427340;
			public const int expand_activities_button = 2131427392;
			public const int expanded_menu = 2131427408;
			public const int fill = 2131427357;
			public const int fill_horizontal = 2131427358;
			public const int fill_vertical = 2131427350;
			public const int @fixed = 2131427361;
			public const int home = 2131427333;
			public const int homeAsUp = 2131427366;
			public const int horizontal = 2131427384;
			public const int icon = 2131427396;
			public const int ifRoom = 2131427380;
			public const int image = 2131427393;
			public const int img = 2131427557;
			public const int img_back = 2131427492;
			public const int img_right = 2131427436;
			public const int indicator = 2131427545;
			public const int info = 2131427522;
			public const int iv_emoticons_checked = 2131427443;
			public const int iv_emoticons_normal = 2131427442;
			public const int iv_photo = 2131427542;
			public const int iv_receivePicture = 2131427529;
			public const int iv_sendPicture = 2131427541;
			public const int iv_unread_voice = 2131427535;
			public const int iv_user_image = 2131427474;
			public const int iv_userhead = 2131427525;
			public const int iv_voice = 2131427533;
			public const int label_text = 2131427547;
			public const int left = 2131427351;
			public const int left_arrow = 2131427466;
			public const int line1 = 2131427516;
			public const int line3 = 2131427520;
			public const int linearLayout1 = 2131427458;
			public const int list = 2131427451;
			public const int listMode = 2131427363;
			public const int list_item = 2131427395;
			public const int llChatMessages = 2131427453;
			public const int llContainer = 2131427452;
			public const int ll_btn_container = 2131427449;
			public const int ll_face_container = 2131427447;
			public const int ll_loading = 2131427530;
			public const int media_actions = 2131427514;
			public const int media_route_control_frame = 2131427501;
			public const int media_route_list = 2131427497;
			public const int media_route_volume_layout = 2131427506;
			public const int media_route_volume_slider = 2131427507;
			public const int message = 2131427495;
			public const int mic_image = 2131427455;
			public const int middle = 2131427377;
			public const int mini = 2131427359;
			public const int more = 2131427446;
			public const int msg_status = 2131427537;
			public const int multiply = 2131427371;
			public const int nameEditText = 2131427461;
			public const int never = 2131427381;
			public const int nick = 2131427478;
			public const int nicknameAndTimeWrapper = 2131427477;
			public const int none = 2131427342;
			public const int normal = 2131427360;
			public const int pager = 2131427544;
			public const int parallax = 2131427343;
			public const int parentPanel = 2131427398;
			public const int pb_load_more = 2131427450;
			public const int pb_sending = 2131427536;
			public const int percentage = 2131427532;
			public const int pic3 = 2131427546;
			public const int pin = 2131427344;
			public const int play_pause = 2131427504;
			public const int progressBar = 2131427531;
			public const int progress_circular = 2131427334;
			public const int progress_horizontal = 2131427335;
			public const int radio = 2131427411;
			public const int recording_hint = 2131427456;
			public const int relativeLayout1 = 2131427459;
			public const int right = 2131427352;
			public const int right_arrow = 2131427465;
			public const int rl_bottom = 2131427435;
			public const int rl_picture = 2131427540;
			public const int root_layout = 2131427432;
			public const int route_name = 2131427499;
			public const int row_recv_pic = 2131427528;
			public const int screen = 2131427372;
			public const int scroll = 2131427341;
			public const int scrollView = 2131427403;
			public const int scrollView1 = 2131427457;
			public const int scrollable = 2131427362;
			public const int search_badge = 2131427421;
			public const int search_bar = 2131427420;
			public const int search_button = 2131427422;
			public const int search_close_btn = 2131427427;
			public const int search_edit_frame = 2131427423;
			public const int search_go_btn = 2131427429;
			public const int search_mag_icon = 2131427424;
			public const int search_plate = 2131427425;
			public const int search_src_text = 2131427426;
			public const int search_voice_btn = 2131427430;
			public const int select_dialog_listview = 2131427431;
			public const int settings = 2131427500;
			public const int shortcut = 2131427410;
			public const int showCustom = 2131427367;
			public const int showHome = 2131427368;
			public const int showTitle = 2131427369;
			public const int snackbar_action = 2131427472;
			public const int snackbar_text = 2131427471;
			public const int split_action_bar = 2131427336;
			public const int src_atop = 2131427373;
			public const int src_in = 2131427374;
			public const int src_over = 2131427375;
			public const int start = 2131427353;
			public const int status_bar_latest_event_content = 2131427513;
			public const int stop = 2131427510;
			public const int stripeCvc = 2131427556;
			public const int stripeExpiration = 2131427555;
			public const int stripeImage = 2131427550;
			public const int stripeLastFour = 2131427554;
			public const int stripeLayoutOne = 2131427551;
			public const int stripeLayoutTwo = 2131427553;
			public const int stripeNumber = 2131427552;
			public const int stripeView = 2131427548;
			public const int submit_area = 2131427428;
			public const int subtitle = 2131427505;
			public const int switchCameraButton = 2131427469;
			public const int tabMode = 2131427364;
			public const int takePhotoButton = 2131427470;
			public const int text = 2131427521;
			public const int text2 = 2131427519;
			public const int textSpacerNoButtons = 2131427404;
			public const int textureView = 2131427467;
			public const int thumbnail = 2131427479;
			public const int time = 2131427517;
			public const int timer_viewer = 2131427494;
			public const int timestamp = 2131427524;
			public const int title = 2131427397;
			public const int title_bar = 2131427498;
			public const int title_template = 2131427400;
			public const int toggleFlashButton = 2131427468;
			public const int top = 2131427354;
			public const int topPanel = 2131427399;
			public const int top_bar = 2131427433;
			public const int triangle = 2131427386;
			public const int tvImage = 2131427480;
			public const int tvName = 2131427481;
			public const int tvNumber = 2131427482;
			public const int tv_ack = 2131427538;
			public const int tv_chatcontent = 2131427527;
			public const int tv_content = 2131427475;
			public const int tv_current_matrix = 2131427543;
			public const int tv_delivered = 2131427539;
			public const int tv_length = 2131427534;
			public const int tv_time = 2131427473;
			public const int tv_userid = 2131427526;
			public const int txt_left = 2131427491;
			public const int txt_title = 2131427493;
			public const int underline = 2131427387;
			public const int up = 2131427337;
			public const int useLogo = 2131427370;
			public const int vPager = 2131427448;
			public const int vertical = 2131427385;
			public const int view_audio = 2131427489;
			public const int view_camera = 2131427485;
			public const int view_file = 2131427488;
			public const int view_location = 2131427486;
			public const int view_location_video = 2131427487;
			public const int view_offset_helper = 2131427328;
			public const int view_photo = 2131427484;
			public const int view_talk = 2131427454;
			public const int view_video = 2131427490;
			public const int withText = 2131427382;
			public const int wrap_content = 2131427383;
			public const int wrapper = 2131427476;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			public const int abc_config_activityDefaultDur = 2131361794;
			public const int abc_config_activityShortDur = 2131361795;
			public const int abc_max_action_buttons = 2131361793;
			public const int cancel_button_image_alpha = 2131361796;
			public const int default_circle_indicator_orientation = 2131361798;
			public const int default_title_indicator_footer_indicator_style = 2131361799;
			public const int design_snackbar_text_max_lines = 2131361792;
			public const int status_bar_notification_info_maxnum = 2131361797;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			public const int abc_action_bar_title_item = 2130903040;
			public const int abc_action_bar_up_container = 2130903041;
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			public const int abc_action_menu_item_layout = 2130903043;
			public const int abc_action_menu_layout = 2130903044;
			public const int abc_action_mode_bar = 2130903045;
			public const int abc_action_mode_close_item_material = 2130903046;
			public const int abc_activity_chooser_view = 2130903047;
			public const int abc_activity_chooser_view_list_item = 2130903048;
			public const int abc_alert_dialog_material = 2130903049;
			public const int abc_dialog_title_material = 2130903050;
			public const int abc_expanded_menu_layout = 2130903051;
			public const int abc_list_menu_item_checkbox = 2130903052;
			public const int abc_list_menu_item_icon = 2130903053;
			public const int abc_list_menu_item_layout = 2130903054;
			public const int abc_list_menu_item_radio = 2130903055;
			public const int abc_popup_menu_item_layout = 2130903056;
			public const int abc_screen_content_include = 2130903057;
			public const int abc_screen_simple = 2130903058;
			public const int abc_screen_simple_overlay_action_mode = 2130903059;
			public const int abc_screen_toolbar = 2130903060;
			public const int abc_search_dropdown_item_icons_2line = 2130903061;
			public const int abc_search_view = 2130903062;
			public const int abc_select_dialog_material = 2130903063;
			public const int activity_chat = 2130903064;
			public const int AlipayLayout = 2130903065;
			public const int calendar_pager_layout = 2130903066;
			public const int calendar_picker = 2130903067;
			public const int CameraLayout = 2130903068;
			public const int chat_log = 2130903069;
			public const int design_layout_snackbar = 2130903070;
			public const int design_layout_snackbar_include = 2130903071;
			public const int design_layout_tab_icon = 2130903072;
			public const int design_layout_tab_text = 2130903073;
			public const int design_navigation_item = 2130903074;
			public const int design_navigation_item_header = 2130903075;
			public const int design_navigation_item_separator = 2130903076;
			public const int design_navigation_item_subheader = 2130903077;
			public const int design_navigation_menu = 2130903078;
			public const int dialog = 2130903079;
			public const int from_me = 2130903080;
			public const int image_item_opponent = 2130903081;
			public const int image_item_owner = 2130903082;
			public const int item_row = 2130903083;
			public const int layout_chat_tool = 2130903084;
			public const int layout_title = 2130903085;
			public const int message_item_opponent = 2130903086;
			public const int message_item_owner = 2130903087;
			public const int month = 2130903088;
			public const int mr_media_route_chooser_dialog = 2130903089;
			public const int mr_media_route_controller_material_dialog_b = 2130903090;
			public const int mr_media_route_list_item = 2130903091;
			public const int notification_media_action = 2130903092;
			public const int notification_media_cancel_action = 2130903093;
			public const int notification_template_big_media = 2130903094;
			public const int notification_template_big_media_narrow = 2130903095;
			public const int notification_template_lines = 2130903096;
			public const int notification_template_media = 2130903097;
			public const int notification_template_part_chronometer = 2130903098;
			public const int notification_template_part_time = 2130903099;
			public const int row_received_message = 2130903100;
			public const int row_received_picture = 2130903101;
			public const int row_received_voice = 2130903102;
			public const int row_sent_message = 2130903103;
			public const int row_sent_picture = 2130903104;
			public const int row_sent_voice = 2130903105;
			public const int Sample = 2130903106;
			public const int select_dialog_item_material = 2130903107;
			public const int select_dialog_multichoice_material = 2130903108;
			public const int select_dialog_singlechoice_material = 2130903109;
			public const int simple_circle_viewpager = 2130903110;
			public const int Splash = 2130903111;
			public const int StripeLayout = 2130903112;
			public const int stripeviewlayout = 2130903113;
			public const int support_simple_spinner_dropdown_item = 2130903114;
			public const int themed_circles = 2130903115;
			public const int themed_titles = 2130903116;
			public const int ViewImageFlipper = 2130903117;
			public const int vpi__tab = 2130903118;
			public const int week = 2130903119;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Raw
		{
			public const int notification_sound = 2131034112;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public partial class String
		{
			public const int ApplicationName = 2131099679;
			public const int Hello = 2131099680;
			public const int abc_action_bar_home_description = 2131099660;
			public const int abc_action_bar_home_description_format = 2131099661;
			public const int abc_action_bar_home_subtitle_description_format = 2131099662;
			public const int abc_action_bar_up_description = 2131099663;
			public const int abc_action_menu_overflow_description = 2131099664;
			public const int abc_action_mode_done = 2131099665;
			public const int abc_activity_chooser_view_see_all = 2131099666;
			public const int abc_activitychooserview_choose_application = 2131099667;
			public const int abc_search_hint = 2131099668;
			public const int abc_searchview_description_clear = 2131099669;
			public const int abc_searchview_description_query = 2131099670;
			public const int abc_searchview_description_search = 2131099671;
			public const int abc_searchview_description_submit = 2131099672;
			public const int abc_searchview_description_voice = 2131099673;
			public const int abc_shareactionprovider_share_with = 2131099674;
			public const int abc_shareactionprovider_share_with_application = 2131099675;
			public const int abc_toolbar_collapse_description = 2131099676;
			public const int action_hide_menu = 2131099691;
			public const int action_settings = 2131099719;
			public const int action_show_menu = 2131099690;
			public const int address_hint = 2131099687;
			public const int app_name = 2131099686;
			public const int appbar_scrolling_view_behavior = 2131099659;
			public const int attach_file = 2131099732;
			public const int attach_location = 2131099729;
			public const int attach_picture = 2131099730;
			public const int attach_take_pic = 2131099731;
			public const int attach_video_call = 2131099727;
			public const int attach_voice_call = 2131099726;
			public const int button_pushtotalk = 2131099724;
			public const int button_send = 2131099725;
			public const int card_bag = 2131099706;
			public const int chat = 2131099700;
			public const int chatroom_close = 2131099736;
			public const int chatroom_name = 2131099735;
			public const int closeDrawer = 2131099693;
			public const int collection = 2131099704;
			public const int contacts = 2131099694;
			public const int countries_and_areas = 2131099717;
			public const int day_name_format = 2131099681;
			public const int discover = 2131099696;
			public const int distance_hint = 2131099688;
			public const int drift_bottle = 2131099713;
			public const int expression2 = 2131099707;
			public const int facebook_app_id = 2131099689;
			public const int full_date_format = 2131099684;
			public const int games = 2131099715;
			public const int group_chats = 2131099698;
			public const int hello = 2131099685;
			public const int invalid_date = 2131099682;
			public const int library_name = 2131099678;
			public const int me = 2131099695;
			public const int menu_addfriend = 2131099721;
			public const int menu_groupchat = 2131099720;
			public const int menu_money = 2131099723;
			public const int menu_qrcode = 2131099722;
			public const int moments = 2131099709;
			public const int month_name_format = 2131099683;
			public const int move_up_to_cancel = 2131099728;
			public const int mr_media_route_button_content_description = 2131099648;
			public const int mr_media_route_chooser_searching = 2131099649;
			public const int mr_media_route_chooser_title = 2131099650;
			public const int mr_media_route_controller_disconnect = 2131099651;
			public const int mr_media_route_controller_no_info_available = 2131099652;
			public const int mr_media_route_controller_pause = 2131099653;
			public const int mr_media_route_controller_play = 2131099654;
			public const int mr_media_route_controller_settings_description = 2131099655;
			public const int mr_media_route_controller_stop = 2131099656;
			public const int mr_system_route_name = 2131099657;
			public const int mr_user_route_category_name = 2131099658;
			public const int my_posts = 2131099703;
			public const int no_msg = 2131099701;
			public const int official_accounts = 2131099699;
			public const int openDrawer = 2131099692;
			public const int password = 2131099718;
			public const int people_nearby = 2131099712;
			public const int recommended_friends = 2131099697;
			public const int scan = 2131099710;
			public const int search = 2131099716;
			public const int settings = 2131099708;
			public const int shake2 = 2131099711;
			public const int shopping = 2131099714;
			public const int status_bar_notification_info_overflow = 2131099677;
			public const int text_ack_msg = 2131099733;
			public const int text_delivered_msg = 2131099734;
			public const int use_alipay = 2131099737;
			public const int wallet = 2131099705;
			public const int wechat_id = 2131099702;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
