/*
 * Holds const task executor group names, each Sti + subject + TaskExecutors, with the same four
 * fields as TaskGroups.
 */
namespace Stimulsoft.Server.Objects {
    public class TaskExecutorGroups {

        #region Fields

        public const string Email = "StiEmailTaskExecutors";

        public const string Monitor = "StiMonitorTaskExecutors";

        public const string Reports = "StiReportTaskExecutors";

        public const string Schedulers = "StiSchedulerTaskExecutors";

        #endregion
    }
}
