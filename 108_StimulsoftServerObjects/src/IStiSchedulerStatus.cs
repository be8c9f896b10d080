namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a scheduler status.
    /// </summary>
    internal interface IStiSchedulerStatus
    {
        /// <summary>
        /// Gets or sets the status of the scheduler.
        /// </summary>
        StiSchedulerStatus Status { get; set; }
    }
}
