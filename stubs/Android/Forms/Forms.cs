// Stand-in for Xamarin.Forms.Platform.Android.Forms: Init gives Xamarin.Forms its platform, and the main (UI) thread
// that the stand-in runs: one thread that runs queued work, await continuations and timer ticks in order.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public static class Forms
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static readonly object startLock = new object();
		static Thread mainThread;
		static int running;
		// When each async void method still under way started.
		static readonly System.Collections.Generic.List<DateTime> pendingAsync = new System.Collections.Generic.List<DateTime>();

		public static bool IsInitialized { get; private set; }

		public static global::Android.Content.Context Context { get; private set; }

		/// <summary>Gets an exception that work on the main thread let through (the default writes it to standard error).</summary>
		public static event Action<Exception> UnhandledException;

		public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
		{
			StartMainThread();
			Context = activity;
			if (IsInitialized)
				return;
			Device.PlatformServices = new AndroidPlatformServices();
			Device.Info = new AndroidDeviceInfo();
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
			IsInitialized = true;
		}

		public static bool IsMainThread => Thread.CurrentThread == mainThread;

		/// <summary>Queues an action for the main thread.</summary>
		public static void BeginInvokeOnMainThread(Action action)
		{
			StartMainThread();
			queue.Add(action);
		}

		/// <summary>Runs an action on the main thread and waits for it; its exception is thrown here.</summary>
		public static void RunOnMainThread(Action action)
		{
			RunOnMainThread<object>(() => { action(); return null; });
		}

		public static T RunOnMainThread<T>(Func<T> func)
		{
			if (IsMainThread)
				return func();
			var done = new Waiter<T>();
			BeginInvokeOnMainThread(() => {
				try { done.Result = func(); }
				catch (Exception e) { done.Error = e; }
				done.Signal.Set();
			});
			done.Signal.Wait();
			if (done.Error != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(done.Error).Throw();
			return done.Result;
		}

		/// <summary>
		/// Waits until the main thread is idle: nothing queued or running, and no async void method (event handler)
		/// still awaiting but one that has been under way for five seconds (a countdown ticking each second runs beside
		/// the app) or one that started before the dialog on top was shown (it waits on the user). False when it is
		/// not idle within the timeout (default 30 s).
		/// </summary>
		public static bool Pump(TimeSpan? timeout = null)
		{
			if (IsMainThread)
				throw new InvalidOperationException("Pump waits for the main thread: call it from another thread");
			var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
			int idleChecks = 0;
			while (DateTime.UtcNow < end)
			{
				if (queue.Count == 0 && Volatile.Read(ref running) == 0 && !AsyncUnderWay())
				{
					if (++idleChecks == 3)
						return true;
				}
				else
					idleChecks = 0;
				Thread.Sleep(10);
			}
			return false;
		}

		static bool AsyncUnderWay()
		{
			var dialog = global::Android.App.ActivityThread.TopDialogShownAt;
			lock (pendingAsync)
				return pendingAsync.Exists(started => DateTime.UtcNow - started < TimeSpan.FromSeconds(5) && !(started <= dialog));
		}

		static void StartMainThread()
		{
			lock (startLock)
			{
				if (mainThread != null)
					return;
				mainThread = new Thread(Loop) { IsBackground = true, Name = "main" };
				mainThread.Start();
			}
		}

		static void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(new MainThreadSynchronizationContext());
			foreach (var action in queue.GetConsumingEnumerable())
			{
				Interlocked.Increment(ref running);
				try
				{
					action();
				}
				catch (Exception e)
				{
					if (UnhandledException != null)
						UnhandledException(e);
					else
						Console.Error.WriteLine("Unhandled exception on the main thread: " + e);
				}
				Interlocked.Decrement(ref running);
			}
		}

		class Waiter<T>
		{
			public readonly ManualResetEventSlim Signal = new ManualResetEventSlim();
			public T Result;
			public Exception Error;
		}

		/// <summary>Sends await continuations back to the main thread and counts the async void methods under way.</summary>
		class MainThreadSynchronizationContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => BeginInvokeOnMainThread(() => d(state));

			public override void Send(SendOrPostCallback d, object state) => RunOnMainThread(() => d(state));

			public override void OperationStarted()
			{
				lock (pendingAsync)
					pendingAsync.Add(DateTime.UtcNow);
			}

			// Which method ended is not told: the latest started is taken off.
			public override void OperationCompleted()
			{
				lock (pendingAsync)
					pendingAsync.RemoveAt(pendingAsync.Count - 1);
			}

			public override SynchronizationContext CreateCopy() => this;
		}
	}
}
