/*
 * Holds const task group names, each Sti + subject + Tasks, with the same four fields as
 * TaskExecutorGroups.
 */
namespace Stimulsoft.Server.Objects {
    public class TaskGroups {

        #region Fields

        public const string Email = "StiEmailTasks";

        public const string Monitor = "StiMonitorTasks";

        public const string Reports = "StiReportTasks";

        public const string Schedulers = "StiSchedulerTasks";

        #endregion
    }
}
