/*
 * Adds the minute within each hour to the time-range scheduler base. The setter rejects values
 * outside 0–59.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiHourlyScheduler : StiTimeRangeScheduler
    {
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Hourly;

        private int runAtMinute;
        /// <summary>
        /// From 0 to 59
        /// </summary>
        [DefaultValue(1)]
        public int RunAtMinute
        {
            get
            {
                return runAtMinute;
            }
            set
            {
                // The throw happens before the field changes, so the minute set by the constructor
                // or by an earlier call survives a bad value.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-59.");
                runAtMinute = value;
            }
        }
        
        public StiHourlyScheduler()
        {
	        // A new object starts at minute 1, as the DefaultValue attribute says.
	        RunAtMinute = 1;
        }
    }
}
