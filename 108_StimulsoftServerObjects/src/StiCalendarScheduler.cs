/*
 * Holds settings for a scheduler tied to the item named by CalendarKey, with a run hour, a run
 * minute and an Iteration count. It implements the status, time zone and notify-users interfaces.
 * StiScheduler's GetStatus, SetStatus and IsNotifyUsersDefined find those interfaces by casting,
 * so this kind answers all three. GetUsed adds the calendar key to the keys its actions report.
 */
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Stimulsoft.Server.Objects
{
    public class StiCalendarScheduler : StiScheduler, IStiSchedulerStatus, IStiSchedulerTimeZone, IStiSchedulerNotifyUsers
    {
        #region Properties override
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Calendar;
        #endregion

        #region Properties
        public string CalendarKey { get; set; }

		[DefaultValue(0)]
        public int Iteration { get; set; }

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
                // Both bounds are inclusive: 59 is stored, while 60 throws before the field is
                // written, so the old minute stays.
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
                // Same rule as the minute: 23 is accepted, and 24 or -1 throws and leaves the
                // previous hour in place.
                if (value < 0 || value > 23)
                    throw new ArgumentOutOfRangeException("Value should be in a range 0-23.");
                runAtHour = value;
            }
        }
        
        [DefaultValue(StiSchedulerStatus.Stopped)]
        public StiSchedulerStatus Status { get; set; }

        public string TimeZone { get; set; }

        public List<string> NotifyUsers { get; set; }
        #endregion

        #region Methods.override
        public override List<string> GetUsed()
        {
            var keys = base.GetUsed();
            
            // An empty CalendarKey adds nothing. The key is not checked against those already
            // gathered from the actions, so the list can hold duplicates.
            if (!Base.StiKeyHelper.IsEmptyKey(CalendarKey))
                keys.Add(CalendarKey);

            return keys;
        }
        #endregion

        #region Constructors
        public StiCalendarScheduler()
        {
            // The DefaultValue attribute does not assign anything by itself, so the constructor
            // sets Stopped to match it.
            Status = StiSchedulerStatus.Stopped;
        }
        #endregion
    }
}
