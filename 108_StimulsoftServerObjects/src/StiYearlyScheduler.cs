/*
 * Yearly scheduler holding a run time as an hour and minute plus a day and a month, defaulting to
 * 0:00 on Day1 of January; its Ident is Yearly. Each setter validates the value before storing it,
 * so an invalid value throws and the old one stays.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	public class StiYearlyScheduler : StiTimeRangeScheduler
	{
        #region Properties

        public override StiSchedulerIdent Ident => StiSchedulerIdent.Yearly;


        private int runAtMinute;
        [DefaultValue(0)]
        public int RunAtMinute
        {
            get
            {
                return this.runAtMinute;
            }
            set
            {
                // Only 0-59 is stored; any other value throws ArgumentOutOfRangeException.
                if (value < 0 || value > 59)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-59.");
                else
                    this.runAtMinute = value;
            }
        }

        private int runAtHour;
        [DefaultValue(0)]
        public int RunAtHour
        {
            get
            {
                return this.runAtHour;
            }
            set
            {
                // Only 0-23 is stored; any other value throws ArgumentOutOfRangeException.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");
                else
                    this.runAtHour = value;
            }
        }

        private StiDays runAtDay = StiDays.Day1;
        [DefaultValue(StiDays.Day1)]
        public StiDays RunAtDay
        {
            get
            {
                return this.runAtDay;
            }
            set
            {
                // The returned index is discarded, because the call serves only as a check before
                // the assignment.
                StiDaysHelper.GetIndexFromDay(value);			// вызовет исключение если значение не верно
                this.runAtDay = value;
            }
        }

        private StiMonths runAtMonth = StiMonths.January;
        [DefaultValue(StiMonths.January)]
        public StiMonths RunAtMonth
        {
            get
            {
                return this.runAtMonth;
            }
            set
            {
                // The month index is likewise thrown away, and only the check matters.
                StiMonthsHelper.GetIndexFromMonth(value);		// вызовет исключение если значение не верно
                this.runAtMonth = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Assigns through the setters, so the defaults pass the same helper checks, even though
        /// the field initializers already hold these values.
        /// </summary>
        public StiYearlyScheduler()
			: base()
		{
			this.RunAtDay = StiDays.Day1;
			this.RunAtMonth = StiMonths.January;
		}

		#endregion
	}
}
