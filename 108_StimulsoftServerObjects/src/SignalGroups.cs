/*
 * Holds const signal group names, each Sti + subject + Signals. Callers compile the values in, so
 * changing one needs callers rebuilt.
 */
namespace Stimulsoft.Server.Objects {
    public class SignalGroups {

        #region Fields

        public const string Connections = "StiConnectionSignals";

        public const string Items = "StiItemSignals";

        public const string Monitor = "StiMonitorSignals";

        public const string Notifications = "StiNotificationSignals";

        public const string Reports = "StiReportSignals";

        public const string Schedulers = "StiSchedulerSignals";

        public const string Software = "StiSoftwareSignals";

        #endregion
    }
}
