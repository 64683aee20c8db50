// Stand-in for Android.App.Activity, its manifest attributes and Android.App.Application: an activity holds its
// content view and goes through its lifecycle on the main thread, driven by ActivityThread.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }
	}

	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}

	public class Activity : Context
	{
		LayoutInflater inflater;

		internal View ContentView { get; private set; }
		internal WindowFeatures Features { get; private set; }

		public Intent Intent { get; internal set; }
		public bool IsFinishing { get; internal set; }
		public LayoutInflater LayoutInflater => inflater ?? (inflater = new LayoutInflater(this));

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		public virtual void OnBackPressed() => Finish();

		public void Finish() => ActivityThread.Finish(this);

		internal void PerformCreate()
		{
			// savedInstanceState is always null here, since this stub saves and restores nothing,
			// while Android passes the saved state when it recreates an activity.
			OnCreate(null);
			OnStart();
			OnResume();
		}

		internal void PerformStop()
		{
			OnPause();
			OnStop();
		}

		internal void PerformDestroy()
		{
			ContentView?.DispatchAttached(false);
			OnDestroy();
		}

		// Runs at once on the main thread, else is queued for it.
		public void RunOnUiThread(Action action)
		{
			if (Xamarin.Forms.Platform.Android.Forms.IsMainThread)
				action();
			else
				Xamarin.Forms.Platform.Android.Forms.BeginInvokeOnMainThread(action);
		}

		/// <summary>
		/// This stub throws InvalidOperationException and returns true for any feature, while
		/// Android throws AndroidRuntimeException here and returns whether the window supports the
		/// feature.
		/// </summary>
		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			if (ContentView != null)
				throw new InvalidOperationException("requestFeature() must be called before adding content");
			Features |= featureId;
			return true;
		}

		public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

		public void SetContentView(View view)
		{
			ContentView?.DispatchAttached(false);
			ContentView = view;
			view.DispatchAttached(true);
		}

		public View FindViewById(int id) => ContentView?.FindViewById(id);

		public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
	}
}
