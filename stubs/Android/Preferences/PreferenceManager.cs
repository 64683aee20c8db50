// Stand-in for Android.Preferences.PreferenceManager: the app's default shared preferences, kept in the app's data
// folder (as Android keeps shared_prefs) so that they last across starts.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		static readonly SharedPreferences defaults = new SharedPreferences();

		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => defaults;

		class SharedPreferences : Java.Lang.Object, ISharedPreferences
		{
			// One line a value: key=value.
			static string FileName => Path.Combine(Context.DataDir, "preferences");

			static Dictionary<string, string> Read() => File.Exists(FileName)
				? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
				: new Dictionary<string, string>();

			public bool GetBoolean(string key, bool defValue) => Read().TryGetValue(key, out var v) && bool.TryParse(v, out var b) ? b : defValue;

			public ISharedPreferencesEditor Edit() => new Editor();

			class Editor : Java.Lang.Object, ISharedPreferencesEditor
			{
				readonly Dictionary<string, object> changes = new Dictionary<string, object>();

				public ISharedPreferencesEditor PutBoolean(string key, bool value)
				{
					changes[key] = value;
					return this;
				}

				// The edits reach the preferences only when applied.
				public void Apply()
				{
					lock (defaults)
					{
						var values = Read();
						foreach (var change in changes)
							values[change.Key] = change.Value.ToString();
						Directory.CreateDirectory(Context.DataDir);
						File.WriteAllLines(FileName, values.Select(v => v.Key + "=" + v.Value));
					}
				}
			}
		}
	}
}
