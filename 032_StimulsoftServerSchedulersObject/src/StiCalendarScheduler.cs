using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with a calendar.
    /// </summary>
    /// <remarks>
    /// Calendar scheduling is additively based on the calendar element definition "Include" and subtractively on "Exclude" elements.
    /// There are resource key - the key of the item which defines a calendar.
    /// Repeat interval - the interval after which periodic trigger executions occur.
    /// </remarks>
    public class StiCalendarScheduler : StiScheduler, IStiSchedulerStatus, IStiSchedulerTimeZone, IStiSchedulerNotifyUsers
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Calendar;

        /// <summary>
        /// Gets a character sequence identifier for a calendar which describes a trigger for a report running.
        /// </summary>
        public string CalendarKey { get; set; }

        /// <summary>
        /// Gets or sets a value to specify the last iteractive counter.
        /// </summary>
        [DefaultValue(0)]
        public int Iteration { get; set; }

        /// <summary>
        /// The backing field starts at 0, which matches the DefaultValue attribute.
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
                // Values outside 0-59 are rejected when set, including during JSON population, so
                // stored data out of range fails to load. The message is passed as the parameter
                // name argument.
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
                // The valid range is 0-23. The message text is passed as the parameter name, the
                // same as in RunAtMinute.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");

                runAtHour = value;
            }
        }

        /// <summary>
        /// Gets a tigger status.
        /// </summary>
        [DefaultValue(StiSchedulerStatus.Stopped)]
        public StiSchedulerStatus Status { get; set; }

        /// <summary>
        /// Gets a time zone.
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// Gets a set of users.
        /// </summary>
        public List<string> NotifyUsers { get; set; }

        #endregion

        #region Methods override
        /// <summary>
        ///     Returns the list of items which shoud be exported when the current object is processing.
        /// </summary>
        /// <returns>
        ///     The list of resource keys of items which shoud be exported when the current object is processing.
        /// </returns>
        public override List<string> GetUsed()
        {
            // This adds the calendar key, in the same way as ExceptionCalendarKey in the
            // time-range schedulers. This class derives directly from StiScheduler, so only one of
            // the two applies.
            var keys = base.GetUsed();
            if (!StiKeyHelper.IsEmptyKey(CalendarKey))
                keys.Add(CalendarKey);
            return keys;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Only Status is set here. Iteration and the run time start at 0, which matches their
        /// attributes.
        /// </summary>
        public StiCalendarScheduler()
        {
            Status = StiSchedulerStatus.Stopped;
        }
        #endregion
    }
}
