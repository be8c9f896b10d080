using System;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with a daily triggering.
    /// </summary>
    /// <remarks>
    /// Daily defines triggers based on the number of
    /// days that the scheduler operates upon.  It runs a defined
    /// Transport within the times specified.
    /// RunAtHour and RunAtMinute - defines the time that the trigger is run in hours and minutes.
    /// RunEvery is the interval between daily runs. The default of 1 causes the report trigger to run once every day.
    /// </remarks>
    public class StiDailyScheduler : StiTimeRangeScheduler
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Daily;

        /// <summary>
        /// The rules match the other schedulers: 0-59, checked on every set.
        /// </summary>
        private int runAtMinute;
        /// <summary>
        /// Gets or sets how many minutes after the hour to run the report.
        /// </summary>
        [DefaultValue(0)]
        public int RunAtMinute
        {
            get
            {
                return runAtMinute;
            }
            set
            {
                // An out-of-range value throws instead of being clamped.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-59.");

                runAtMinute = value;
            }
        }

        private int runAtHour;
        /// <summary>
        /// Gets or sets how many hours after midnight to run the report.
        /// </summary>
        [DefaultValue(0)]
        public int RunAtHour
        {
            get
            {
                return runAtHour;
            }
            set
            {
                // Hours are limited to 0-23, so midnight is 0, not 24.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");

                runAtHour = value;
            }
        }
        #endregion
    }
}
