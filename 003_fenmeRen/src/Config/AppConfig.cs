/*
 * Holds application-wide settings as public static fields that any code may read or reassign at
 * run time: service addresses, values for payment and messaging accounts, a paging size and a
 * currency rate.
 */
using System;

namespace fenmeRen.Config
{
	public class AppConfig
	{
        public static String HostURL = "https://consulting.example/main";
        /// <summary>
        /// Same address as HostURL, but the two fields can be changed independently.
        /// </summary>
        public static String ChatURL = "https://consulting.example/main";
        public static String ScheduleURL = "https://consulting.example/appointment";
        /// <summary>
        /// Base address of the weather service that RestfulUserDao.simulateCallWeb asks.
        /// </summary>
        public static String WeatherURL = "http://api.geonames.org";
        public static String WechatAppId = "YOUR_WECHAT_APP_ID";
        public static Boolean forTest = false;
        public static int PageSize = 5;
        public static String StripePublishableKey = "YOUR_STRIPE_PUBLISHABLE_KEY";

        public static string PARTNER = "YOUR_ALIPAY_PARTNER_ID";
        public static string SELLER = "seller@consulting.example";
        public static string ALIPAY_SUBJECT = "咨询服务";
        public static string ALIPAY_BODY = "咨询服务充值";

        /// <summary>
        /// Stored as an int, so only a whole-number rate can be held here.
        /// </summary>
        public static int RMB_USD_RATE = 7;
        public static int ConsultingMinutesPerSession = 30;


    }
}
