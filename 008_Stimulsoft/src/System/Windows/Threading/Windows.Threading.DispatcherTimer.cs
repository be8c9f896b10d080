/*
 * Raises Tick repeatedly at a set interval by wrapping a System.Threading.Timer, whose callbacks
 * run on thread-pool threads rather than the caller's thread. The timer object doubles as the
 * running flag: Start creates it only when absent, Stop disposes and clears it, and IsEnabled maps
 * onto both. Changing Interval while running reschedules the live timer.
 */
using System.Windows.Threading;
using System;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private long interval;
        private EventHandler callback;
        private System.Threading.Timer timer;

        #region Events
        public event EventHandler Tick;
        #endregion

        #region Methods
        public void Start()
        {
            if (timer == null)
            {
                // A period under one millisecond would fire only once, so it is raised to one
                // millisecond to keep the timer repeating; the first due time still uses the raw
                // interval, so zero fires at once.
                var period = this.interval;
                if (period >= 0 && period < TimeSpan.TicksPerMillisecond) period = TimeSpan.TicksPerMillisecond;
                timer = new System.Threading.Timer(timer_tick, null, new TimeSpan(this.interval), new TimeSpan(period));
            }
        }

        private void timer_tick(object state)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            EventHandler tick = this.Tick;
            if (tick != null) tick(this, EventArgs.Empty);

            if (this.callback != null)
            {
                this.callback(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// A callback already queued on the thread pool may still run once after Stop returns.
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }
        #endregion

        #region Properties
        public TimeSpan Interval
        {
            get
            {
                return new TimeSpan(interval);
            }
            set
            {
                // An unchanged value returns early, so the running timer's schedule is not
                // restarted.
                if (interval == value.Ticks) return;

                interval = value.Ticks;
                // While running, Change applies the new raw interval as both due time and period.
                if (timer != null)
                    timer.Change(new TimeSpan(interval), new TimeSpan(interval));
            }
        }
        public bool IsEnabled
        {
            get
            {
                return timer != null;
            }
            set
            {
                // True only starts an idle timer; setting true on a running one changes nothing.
                if (value && timer == null)
                    Start();

                if (!value && timer != null)
                    Stop();
            }
        }
        #endregion
    }
}
