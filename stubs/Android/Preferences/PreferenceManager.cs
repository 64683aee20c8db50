// Stand-in for Android.Preferences.PreferenceManager: the app's default shared preferences, kept for the process.
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.Content;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		static readonly SharedPreferences defaults = new SharedPreferences();

		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => defaults;

		class SharedPreferences : Java.Lang.Object, ISharedPreferences
		{
			readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

			public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? (bool)v : defValue;

			public ISharedPreferencesEditor Edit() => new Editor(this);

			class Editor : Java.Lang.Object, ISharedPreferencesEditor
			{
				readonly SharedPreferences owner;
				readonly Dictionary<string, object> changes = new Dictionary<string, object>();

				public Editor(SharedPreferences owner)
				{
					this.owner = owner;
				}

				public ISharedPreferencesEditor PutBoolean(string key, bool value)
				{
					changes[key] = value;
					return this;
				}

				// The edits reach the preferences only when applied.
				public void Apply()
				{
					foreach (var change in changes)
						owner.values[change.Key] = change.Value;
				}
			}
		}
	}
}
