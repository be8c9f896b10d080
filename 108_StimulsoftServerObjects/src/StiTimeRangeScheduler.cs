/*
 * Abstract base for schedulers that run within an optional start and end date. It holds repeat
 * settings, status, time zone, users to notify and an exception calendar key, and its constructor
 * assigns the same defaults that the DefaultValue attributes declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	public abstract class StiTimeRangeScheduler : StiScheduler,
		IStiSchedulerStatus, IStiSchedulerTimeZone, IStiSchedulerNotifyUsers
	{
        #region Properties

        public string ExceptionCalendarKey { get; set; }

        [DefaultValue(0)]
        public int Iteration { get; set; }

        public DateTime? StartDate { get; set; }

		public DateTime? EndDate { get; set; }

        [DefaultValue(1)]
        public int RunEvery { get; set; }

        public bool ExcludeWeekendDays { get; set; }

        [DefaultValue(true)]
        public bool RunOnce { get; set; }

		[DefaultValue(1.0f)]
		public float RepeatRate { get; set; }

		[DefaultValue(StiRepeatType.Hours)]
		public StiRepeatType RepeatType { get; set; }

        [DefaultValue(1)]
        public int RepeatCount { get; set; }

		[DefaultValue(StiSchedulerStatus.Stopped)]
		public StiSchedulerStatus Status { get; set; }

		public string TimeZone { get; set; }

		public List<string> NotifyUsers { get; set; }

		#endregion
	
		#region Methods

		/// <summary>
		/// Adds the exception calendar to the base list of referenced keys, skipping it when
		/// StiKeyHelper reports the key as empty.
		/// </summary>
		public override List<string> GetUsed()
		{
			var list = base.GetUsed();
            if (!StiKeyHelper.IsEmptyKey(ExceptionCalendarKey)) list.Add(ExceptionCalendarKey);			

			return list;
		}

        /// <summary>
        /// Properties not assigned here, such as StartDate, EndDate, TimeZone and NotifyUsers, stay
        /// null.
        /// </summary>
        protected StiTimeRangeScheduler()
		{
			this.Iteration = 0;
			this.RepeatRate = 1.0f;
			this.RepeatType = StiRepeatType.Hours;
			this.RunEvery = 1;
            this.RepeatCount = 1;
            this.RunOnce = true;
            this.Status = StiSchedulerStatus.Stopped;
		}

		#endregion
	}
}
