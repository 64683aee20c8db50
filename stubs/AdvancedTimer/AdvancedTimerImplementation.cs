// Stand-in for AdvancedTimer.Forms.Plugin.Droid: the platform's IAdvancedTimer, a real timer whose ticks run on the main thread.
using System;
using System.Threading;
using AdvancedTimer.Forms.Plugin.Abstractions;
using AdvancedTimer.Forms.Plugin.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(AdvancedTimerImplementation))]

namespace AdvancedTimer.Forms.Plugin.Droid
{
	public class AdvancedTimerImplementation : IAdvancedTimer
	{
		Timer timer;
		EventHandler handler;
		bool autoReset;

		public bool IsTimerEnabled { get; private set; }

		public int Interval { get; set; }

		public void InitTimer(int interval, EventHandler e, bool autoReset)
		{
			StopTimer();
			Interval = interval;
			handler = e;
			this.autoReset = autoReset;
		}

		public void StartTimer()
		{
			if (handler == null)
				throw new InvalidOperationException("InitTimer first");
			StopTimer();
			timer = new Timer(_ => Tick(), null, Interval, autoReset ? Interval : Timeout.Infinite);
			IsTimerEnabled = true;
		}

		public void StopTimer()
		{
			timer?.Dispose();
			timer = null;
			IsTimerEnabled = false;
		}

		void Tick()
		{
			if (!autoReset)
				IsTimerEnabled = false;
			Device.BeginInvokeOnMainThread(() => handler?.Invoke(this, EventArgs.Empty));
		}
	}
}
