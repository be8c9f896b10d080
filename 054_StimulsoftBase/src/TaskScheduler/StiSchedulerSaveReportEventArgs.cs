using System;

namespace Stimulsoft.Base.TaskScheduler
{
    /// <summary>
    /// Event data passed when a scheduled task saves a report; the handler reads Path to learn the
    /// destination.
    /// </summary>
    public sealed class StiSchedulerSaveReportEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Returns the path to which the task item saves the current report instance.
        /// </summary>
        public string Path { get; set; }
        #endregion
    }
}
