using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with an monthly triggering.
    /// </summary>
    /// <remarks>
    /// Monthly defines triggers based on the number of
    /// months that the scheduler operates upon. 
    /// The settings for Monthly mean that the report runs only selected months at the
    /// specified time on the specified days as described below.
    /// RunAtMonth - when it's true it should run in this month.
    /// RunAtHour and RunAtMinute - defines the time that the trigger is run in hours and minutes.
    /// Day - what day of the month that report is run.  Defines 31 days in the month.  If a month only has
    /// 30 days and the day value is 31, it will run on the last day of the month.
    /// </remarks>
    public class StiMonthlyScheduler : StiTimeRangeScheduler
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Monthly;

        /// <summary>
        /// Same 0-59 rule as the other schedulers.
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
                // Unlike the sibling classes, this throw passes the parameter name first and the
                // message second.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException("RunAtMinute", "0-59 is valid value!");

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
                // The valid range is 0-23, and the parameter name is given correctly.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("RunAtHour", "0-23 is valid value!");

                runAtHour = value;
            }
        }

        /// <summary>
        /// Gets or sets what day of the month that report is run.
        /// </summary>
        [DefaultValue(StiDays.All)]
        public StiDays RunAtDay { get; set; }

        /// <summary>
        /// Gets or sets NumElementOfDaysType enum that specifies period in days of the specific day of the month that is being run.
        /// Used if DaysOfWeekType is equal to DateDaysOfWeekType.
        /// </summary>
        [DefaultValue(StiNumberOfDays.FirstDay)]
        public StiNumberOfDays NumberOfDays { get; set; }

        /// <summary>
        /// Gets or sets DaysOfWeekType enum that specifies days of the week that are included.
        /// </summary>
        [DefaultValue(StiDaysOfWeek.Sunday)]
        public StiDaysOfWeek DaysOfWeek { get; set; }

        /// <summary>
        /// Gets SelectionOfDayType enum that specifies what type of scheduling is being done: day of the month or day of the week.
        /// </summary>
        [DefaultValue(StiSelectionOfDay.Day)]
        public StiSelectionOfDay SelectionOfDay { get; set; }

        /// <summary>
        /// RunAtMonth has no summary; its default of all months matches the constructor.
        /// </summary>
        [DefaultValue(StiMonths.All)]
        public StiMonths RunAtMonth { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// These assignments match each DefaultValue attribute, so omitted defaults load back
        /// unchanged. SelectionOfDay Day means RunAtDay is used by default rather than the weekday
        /// settings.
        /// </summary>
        public StiMonthlyScheduler()
        {
            RunAtDay = StiDays.All;
            RunAtMonth = StiMonths.All;
            NumberOfDays = StiNumberOfDays.FirstDay;
            SelectionOfDay = StiSelectionOfDay.Day;
            DaysOfWeek = StiDaysOfWeek.Sunday;
        }
        #endregion
    }
}
