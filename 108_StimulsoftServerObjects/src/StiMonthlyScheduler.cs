/*
 * Holds monthly run settings on top of the time-range scheduler base: a time of day plus enum
 * settings for months and days. The hour and minute setters throw ArgumentOutOfRangeException and
 * name the property in it. The constructor gives each enum property the value its DefaultValue
 * attribute declares, because the attribute itself assigns nothing.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiMonthlyScheduler : StiTimeRangeScheduler
    {
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Monthly;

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
                // Unlike the other schedulers here, this exception passes the property name as its
                // parameter name. The caller can therefore tell which field was rejected, for
                // example 60 sent to RunAtMinute.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException(nameof(RunAtMinute), "0-59 is valid value!");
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
            get { return runAtHour; }
            set
            {
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException(nameof(RunAtHour), "0-23 is valid value!");
                runAtHour = value;
            }
        }

        [DefaultValue(StiDays.All)]
        public StiDays RunAtDay { get; set; }
		
		[DefaultValue(StiNumberOfDays.First)]
        public StiNumberOfDays NumberOfDays { get; set; }

		[DefaultValue(StiDaysOfWeek.Monday)]
        public StiDaysOfWeek DaysOfWeek { get; set; }

		[DefaultValue(StiSelectionOfDay.Day)]
        public StiSelectionOfDay SelectionOfDay { get; set; }
        
        [DefaultValue(StiMonths.All)]
        public StiMonths RunAtMonth { get; set; }

        /// <summary>
        /// Each enum property gets the value its attribute states. RunAtHour and RunAtMinute stay
        /// at 0 from their backing fields.
        /// </summary>
        public StiMonthlyScheduler()
        {
            RunAtDay = StiDays.All;
            RunAtMonth = StiMonths.All;
			NumberOfDays = StiNumberOfDays.First;
			SelectionOfDay = StiSelectionOfDay.Day;
			DaysOfWeek = StiDaysOfWeek.Monday;
        }
    }
}
