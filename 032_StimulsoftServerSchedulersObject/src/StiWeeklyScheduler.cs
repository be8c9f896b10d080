using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with a weekly triggering.
    /// </summary>
    /// <remarks>
    /// Weekly defines triggers based on the number of
    /// weeks that the scheduler operates upon.  It runs a defined
    /// Transport within the times specified.
    /// RunAtHour and RunAtMinute - defines the time that the trigger is run in hours and minutes.
    /// DaysOfWeek - what days of the week that report is run.  Monday through Sunday.
    /// The settings for Weekly mean that the report runs only the selected days at the
    /// specified time.
    /// </remarks>
    public class StiWeeklyScheduler : StiTimeRangeScheduler
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Weekly;

        /// <summary>
        /// Same rules as the other time-range schedulers: minutes 0-59.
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
                // The check runs on every set, including JSON population.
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
                // Hours 0-23; 24 is rejected.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");

                runAtHour = value;
            }
        }

        /// <summary>
        /// DaysOfWeek has no summary. Its default of all days matches the constructor, so a new
        /// weekly scheduler runs every day.
        /// </summary>
        [DefaultValue(StiDaysOfWeek.All)]
        public StiDaysOfWeek DaysOfWeek { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Only DaysOfWeek needs setting here; hour and minute default to 0.
        /// </summary>
        public StiWeeklyScheduler()
        {
            DaysOfWeek = StiDaysOfWeek.All;
        }
        #endregion
    }
}
