/*
 * Timer contract: initialize interval, handler and auto-reset, then start, stop and inspect state.
 */
using System;

namespace AdvancedTimer.Forms.Plugin.Abstractions
{
    public interface IAdvancedTimer
    {
        void InitTimer(int interval, EventHandler e, bool autoReset);

        void StartTimer();

        void StopTimer();

        bool IsTimerEnabled { get; }

        int Interval { get; set; }
    }
}
