using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// An abstract base class for all schedulers which are using a plan based on times.
    /// </summary>
    public abstract class StiTimeRangeScheduler : StiScheduler, IStiSchedulerStatus, IStiSchedulerTimeZone, IStiSchedulerNotifyUsers
    {
        #region Properties
        /// <summary>
        /// Gets or sets a key of the exception calendar.
        /// </summary>
        public string ExceptionCalendarKey { get; set; }

        /// <summary>
        /// Gets or sets a value to specify the last iteractive counter.
        /// </summary>
        [DefaultValue(0)]
        public int Iteration { get; set; }

        /// <summary>
        /// Gets or sets a start date of the scheduler.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets a end date of the scheduler.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Specifies the interval that your report will get run on.In Daily schedule, a setting 3 would run a report every third day.
        /// </summary>
        [DefaultValue(1)]
        public int RunEvery { get; set; }

        /// <summary>
        /// Stes a vlaue which specifies, have to exclude weekends, or not.
        /// </summary>
        public bool ExcludeWeekendDays { get; set; }

        /// <summary>
        /// Indicates whether a trigger should be repeated after executing.
        /// </summary>
        [DefaultValue(true)]
        public bool RunOnce { get; set; }

        /// <summary>
        /// Sets a repeat time.
        /// </summary>
        [DefaultValue(1F)]
        public float RepeatRate { get; set; }

        /// <summary>
        /// Sets interval measurement for repeat time. 
        /// </summary>
        [DefaultValue(StiRepeatType.Hours)]
        public StiRepeatType RepeatType { get; set; }

        /// <summary>
        /// Sets a number of executions on the particular day.
        /// </summary>
        [DefaultValue(1)]
        public int RepeatCount { get; set; }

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
            // The exception calendar key is added after all action keys.
            var keys = base.GetUsed();
            if (!StiKeyHelper.IsEmptyKey(ExceptionCalendarKey))
                keys.Add(ExceptionCalendarKey);
            return keys;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// These values match the DefaultValue attributes. RunOnce defaults to true, and RepeatRate
        /// 1 with Hours means a one-hour repeat when repetition is used.
        /// </summary>
        protected StiTimeRangeScheduler()
        {
            Iteration = 0;
            RepeatRate = 1;
            RepeatType = StiRepeatType.Hours;
            RunEvery = 1;
            RepeatCount = 1;
            RunOnce = true;
            Status = StiSchedulerStatus.Stopped;
        }
        #endregion
    }
}
