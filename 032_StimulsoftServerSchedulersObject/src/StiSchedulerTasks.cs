using System;
using System.ComponentModel;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// These are queued scheduler work items.
    /// </summary>
    internal static class StiSchedulerTasks
    {
        #region Inner classes
        /// <summary>
        /// The DefaultValue attributes and the constructor must agree so that serialized tasks
        /// round-trip. AllowNotifications, AllowSignals and AllowSchedulerSignals start as false.
        /// </summary>
        internal class Run : StiTask
        {
            /// <summary>
            /// Gets an ident of the current object.
            /// </summary>
            public override StiTaskIdent Ident => StiTaskIdent.SchedulerRun;

            /// <summary>
            /// Allow notification about finishing of the task.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowActionComplete { get; set; }

            /// <summary>
            /// Allow sending system notification about process finishing.
            /// </summary>
            public bool AllowNotifications { get; set; }

            /// <summary>
            /// Allow sending system signals.
            /// </summary>
            public bool AllowSchedulerSignals { get; set; }

            /// <summary>
            /// Allow sending system signals.
            /// </summary>
            public bool AllowSignals { get; set; }

            /// <summary>
            /// Allow runing a scheduler.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowRunScheduler { get; set; }

            /// <summary>
            /// Call by scheduler.
            /// </summary>
            [DefaultValue(false)]
            public bool CallByScheduler { get; set; }

            /// <summary>
            /// End value.
            /// </summary>
            public float? Maximum { get; set; }

            /// <summary>
            /// Start value.
            /// </summary>
            public float? Minimum { get; set; }

            /// <summary>
            /// Scheduler item key.
            /// </summary>
            public string SchedulerItemKey { get; set; }

            /// <summary>
            /// State unique key.
            /// </summary>
            public string StateKey { get; set; }

            /// <summary>
            /// Scheduled time.
            /// </summary>
            public DateTimeOffset? TimeToSchedule { get; set; }

            /// <summary>
            /// Job type.
            /// </summary>
            [DefaultValue(StiSchedulerJobType.Asset)]
            public StiSchedulerJobType Type { get; set; }

            /// <summary>
            /// AllowActionComplete and AllowRunScheduler are set to true, matching their
            /// attributes. CallByScheduler is left false, as its attribute says.
            /// </summary>
            public Run()
            {
                AllowActionComplete = true;
                AllowRunScheduler = true;
                Type = StiSchedulerJobType.Asset;
            }
        }
        #endregion
    }
}
