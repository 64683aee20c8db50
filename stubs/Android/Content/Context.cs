// Stand-in for Android.Content.Context: the app's resources and cache folder, and the door to start activities.
using System.IO;
using Android.App;
using Android.Content.Res;

namespace Android.Content
{
	public partial class Context : Java.Lang.Object
	{
		static readonly Resources resources = new Resources();

		// The app's data lives under the user's folder, as an app's does under /data/data/PACKAGE.
		internal static string DataDir => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ".valraRex");

		public Resources Resources => resources;

		public Java.IO.File CacheDir => new Java.IO.File(Directory.CreateDirectory(Path.Combine(DataDir, "cache")).FullName);

		/// <summary>
		/// Android matches an intent without a component against the installed apps' intent
		/// filters, while this stub matches no actions: such an intent is only recorded, and one
		/// naming a class starts that class.
		/// </summary>
		public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(intent);
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";

		public Intent(Context packageContext, System.Type type)
		{
			Component = type;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public string Action { get; }
		public Android.Net.Uri Data { get; }
		internal System.Type Component { get; }
	}

	public class DialogClickEventArgs : System.EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		bool GetBoolean(string key, bool defValue);

		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);

		void Apply();
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string uriString) => new Uri(uriString);

		public override string ToString() => text;
	}
}
