/*
 * Adds a daily run time, an hour and a minute, to the time-range scheduler base. Each setter
 * throws on an out-of-range value before writing, so the stored hour stays within 0–23 and the
 * minute within 0–59, starting from 0.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiDailyScheduler : StiTimeRangeScheduler
    {
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Daily;

        private int runAtMinute;
        /// <summary>
        /// From 0 to 59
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
                // The check runs before the assignment, so a rejected value such as -1 leaves the
                // previous minute unchanged.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-59.");
                runAtMinute = value;
            }
        }

        private int runAtHour;
        /// <summary>
        /// From 0 to 23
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
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");
                runAtHour = value;
            }
        }
    }
}
