using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Groups the scheduler task settings types; Run holds the settings for a scheduler job run and
    /// reports itself as the SchedulerRun task.
    /// </summary>
    internal static class StiSchedulerTasks
    {
        /// <summary>
        /// Contains properties for the StiRunSchedulerTask task.
        /// </summary>
        internal class Run : StiTask
        {
            #region Properties

            /// <summary>
            /// Gets the task identifier to which the scheduler belongs.
            /// </summary>
            public override StiTaskIdent Ident => StiTaskIdent.SchedulerRun;

            /// <summary>
            /// Gets a value indicating whether the scheduler task provides notifications.
            /// </summary>
            [DefaultValue(false)]
            public bool AllowNotifications { get; set; }

            /// <summary>
            /// Job type for this run; both the initializer and the DefaultValue attribute say Run,
            /// so keep the two in step if the default changes.
            /// </summary>
            [DefaultValue(StiSchedulerJobType.Run)]
            public StiSchedulerJobType Type { get; set; } = StiSchedulerJobType.Run;

            /// <summary>
            /// Gets a value indicating whether the task can be terminated by the scheduler queue.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowActionComplete { get; set; } = true;

            /// <summary>
            /// Gets a value indicating whether the task will send a signal that it has stopped.
            /// </summary>
            [DefaultValue(false)]
            public bool AllowSchedulerSignals { get; set; }

            /// <summary>
            /// Separate from AllowSchedulerSignals; this flag defaults to false and nothing shown
            /// links the two.
            /// </summary>
            [DefaultValue(false)]
            public bool AllowSignals { get; set; }

            /// <summary>
            /// Gets a value indicating whether the task was created by the scheduler.
            /// </summary>
            [DefaultValue(false)]
            public bool CallByScheduler { get; set; }

            /// <summary>
            /// Optional upper value; null means no value was set, and no ordering against Minimum
            /// is enforced here.
            /// </summary>
            [DefaultValue(null)]
            public float? Maximum { get; set; }

            /// <summary>
            /// Optional lower value; null means unset, and nothing here checks that it stays at or
            /// below Maximum.
            /// </summary>
            [DefaultValue(null)]
            public float? Minimum { get; set; }

            /// <summary>
            /// Gets or sets a value indicating the unique identifier of the scheduler queue that initiated this job.
            /// </summary>
            [DefaultValue(null)]
            public string SchedulerItemKey { get; set; }

            /// <summary>
            /// Gets or sets a value indicating the unique identifier of the task to which this job belongs.
            /// </summary>
            [DefaultValue(null)]
            public string StateKey { get; set; }

            /// <summary>
            /// Gets a value indicating the time when the task should be scheduled.
            /// </summary>
            [DefaultValue(null)]
            public DateTimeOffset? TimeToSchedule { get; set; }

            /// <summary>
            /// Gets a value indicating whether the scheduler task allows you to restart scheduling.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowRunScheduler { get; set; } = true;

            #endregion
        }
    }
}
