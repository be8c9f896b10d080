using System;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with an hourly triggering.
    /// </summary>
    /// <remarks>
    /// Hourly defines triggers based on the number of hours that the scheduler operates upon.  It runs a defined
    /// Transport within the times specified.
    /// RunAtMinute - defines the time that the trigger is run in minutes.
    /// RunEvery is the interval between hourly runs. The default of 1 causes the report trigger to run every hour.
    /// </remarks>
    public class StiHourlyScheduler : StiTimeRangeScheduler
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Hourly;

        /// <summary>
        /// The field itself starts at 0, but the constructor sets it to 1.
        /// </summary>
        private int runAtMinute;
        /// <summary>
        /// Gets or sets how many minutes after the hour to run the report.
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
                // Only the minute within the hour is validated, because this scheduler has no hour
                // setting.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-59.");

                runAtMinute = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The constructor sets 1, matching the default value declared by the attribute.
        /// </summary>
        public StiHourlyScheduler()
        {
            RunAtMinute = 1;
        }
        #endregion
    }
}
