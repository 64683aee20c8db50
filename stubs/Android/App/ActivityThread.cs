// Stand-in for the phone's side of Android.App: the activity stack, shown dialogs and toasts, the launcher's start,
// Back, and a finger's tap; each step runs on the main thread (Forms.RunOnMainThread), then waits for it to settle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Views;
using MainThread = Xamarin.Forms.Platform.Android.Forms;

namespace Android.App
{
	public static class ActivityThread
	{
		static readonly List<Activity> activities = new List<Activity>();
		static readonly List<AlertDialog> dialogs = new List<AlertDialog>();
		static readonly List<string> toasts = new List<string>();
		static readonly List<Intent> sentOut = new List<Intent>();

		public static IReadOnlyList<Activity> Activities => activities;

		/// <summary>The activity on top, or null once the last one has finished.</summary>
		public static Activity Current => activities.LastOrDefault();

		/// <summary>The dialogs showing, the top one last.</summary>
		public static IReadOnlyList<AlertDialog> Dialogs => dialogs;

		/// <summary>The activity on top's content view.</summary>
		public static View Content => Current?.ContentView;

		/// <summary>Starts the app's launcher (MainLauncher) activity as a new task, as the home screen does, and
		/// waits for the main thread to settle; the activities of an earlier start are finished first.</summary>
		public static Activity Launch(Assembly app)
		{
			var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			MainThread.RunOnMainThread(() => {
				lock (dialogs)
					dialogs.Clear();
				foreach (var activity in activities.ToArray())
					Finish(activity);
				Start(new Intent(Application.Context, launcher));
			});
			MainThread.Pump();
			return Current;
		}

		/// <summary>Back: closes the top dialog, else tells the top activity.</summary>
		public static void Back()
		{
			MainThread.RunOnMainThread(() => {
				if (dialogs.Count > 0)
				{
					if (dialogs[dialogs.Count - 1].Cancelable)
						dialogs[dialogs.Count - 1].Cancel();
				}
				else
					Current?.OnBackPressed();
			});
			MainThread.Pump();
		}

		/// <summary>A finger's tap on a view: down and up go through its touch handling, which clicks it.</summary>
		public static void Tap(View view)
		{
			MainThread.RunOnMainThread(() => {
				view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
				view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
			});
			MainThread.Pump();
		}

		/// <summary>The toasts shown since the last call.</summary>
		public static IList<string> TakeToasts()
		{
			lock (toasts)
			{
				var shown = toasts.ToList();
				toasts.Clear();
				return shown;
			}
		}

		/// <summary>The intents that no activity of the app takes (a web address to view...), which the phone's own
		/// apps would handle, since the last call.</summary>
		public static IList<Intent> TakeSentOut()
		{
			lock (sentOut)
			{
				var sent = sentOut.ToList();
				sentOut.Clear();
				return sent;
			}
		}

		// startActivity returns at once; the new activity is created in a later turn of the main thread.
		internal static void StartActivity(Intent intent)
		{
			if (intent.Component == null)
			{
				lock (sentOut)
					sentOut.Add(intent);
				return;
			}
			MainThread.BeginInvokeOnMainThread(() => Start(intent));
		}

		static void Start(Intent intent)
		{
			var previous = Current;
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			activities.Add(activity);
			activity.PerformCreate();
			if (previous == null || previous.IsFinishing)
				return;
			previous.PerformStop();
			// A NoHistory activity is dropped once the user leaves it.
			if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
				Finish(previous);
		}

		internal static void Finish(Activity activity)
		{
			if (activity.IsFinishing)
				return;
			activity.IsFinishing = true;
			bool wasOnTop = activity == Current;
			if (wasOnTop)
				activity.PerformStop();
			activities.Remove(activity);
			lock (dialogs)
				dialogs.RemoveAll(d => d.Context == activity);
			activity.PerformDestroy();
		}

		internal static void Show(AlertDialog dialog)
		{
			lock (dialogs)
			{
				dialog.ShownAt = DateTime.UtcNow;
				dialogs.Add(dialog);
			}
		}

		internal static void Dismiss(AlertDialog dialog)
		{
			lock (dialogs)
				dialogs.Remove(dialog);
		}

		/// <summary>When the dialog on top was shown, or null when none shows (read from any thread).</summary>
		internal static DateTime? TopDialogShownAt
		{
			get
			{
				lock (dialogs)
					return dialogs.Count > 0 ? dialogs[dialogs.Count - 1].ShownAt : null;
			}
		}

		internal static void Toast(string text)
		{
			lock (toasts)
				toasts.Add(text);
		}
	}
}
