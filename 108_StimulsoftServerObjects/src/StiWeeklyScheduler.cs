/*
 * Weekly scheduler holding a run time as an hour and minute plus the days of the week, defaulting
 * to 0:00 on all days; its Ident is Weekly.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	public class StiWeeklyScheduler : StiTimeRangeScheduler
	{
        #region Properties

        public override StiSchedulerIdent Ident => StiSchedulerIdent.Weekly;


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
                // Rejects values outside 0-59 with ArgumentOutOfRangeException and keeps the old
                // minute.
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
                // Accepts only 0-23, so 24 throws and the previous hour is kept.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");
                else
                    this.runAtHour = value;
            }
        }

        [DefaultValue(StiDaysOfWeek.All)]
        public StiDaysOfWeek DaysOfWeek
        {
            get;
            set;
        }

        #endregion
	
		#region Methods
	
		public StiWeeklyScheduler()
			: base()
		{
			// Set here because a DefaultValue attribute on its own does not assign the property.
			this.DaysOfWeek = StiDaysOfWeek.All;
		}

		#endregion
	}
}
