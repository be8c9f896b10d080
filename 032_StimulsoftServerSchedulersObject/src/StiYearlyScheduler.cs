using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with a yearly triggering.
    /// </summary>
    /// <remarks>
    /// Yearly defines triggers based on the number of
    /// years that the scheduler operates upon.  It runs a defined
    /// Transport within the times specified.
    /// RunAtHour and RunAtMinute - defines the time that the trigger is run in hours and minutes.
    /// Day - what day of a month that this scheduler is triggered.
    /// Month - what month of the year that report is run.
    /// The settings for Yearly mean that the report runs only specified days in the
    /// specified months at the specified time.
    /// </remarks>
    public class StiYearlyScheduler : StiTimeRangeScheduler
    {
        /// <summary>
        /// These initializers and the constructor set the same values, and they match the
        /// DefaultValue attributes.
        /// </summary>
        private StiDays runAtDay = StiDays.First;
        private StiMonths runAtMonth = StiMonths.January;

        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Yearly;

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
                // Minutes 0-59, the same as the sibling schedulers.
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
                // Hours 0-23.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");

                runAtHour = value;
            }
        }

        /// <summary>
        /// Gets or sets what day of a month that this scheduler is triggered.
        /// </summary>
        [DefaultValue(StiDays.First)]
        public StiDays RunAtDay
        {
            get
            {
                return runAtDay;
            }
            set
            {
                // The return value is discarded; the call is kept for any exception it raises on a
                // day value it cannot map, before the value is stored.
                StiDaysHelper.GetIndexFromDay(value);
                runAtDay = value;
            }
        }

        /// <summary>
        /// Gets or sets what month of the year that report is run.
        /// </summary>
        [DefaultValue(StiMonths.January)]
        public StiMonths RunAtMonth
        {
            get
            {
                return runAtMonth;
            }
            set
            {
                // As with RunAtDay, the helper call runs before the value is stored and its result
                // is ignored.
                StiMonthsHelper.GetIndexFromMonth(value);
                runAtMonth = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The assignments go through the setters, so the defaults pass the same helper calls as
        /// any later value.
        /// </summary>
        public StiYearlyScheduler()
        {
            RunAtDay = StiDays.First;
            RunAtMonth = StiMonths.January;
        }
        #endregion
    }
}
