using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a scheduler with timezone.
    /// </summary>
    internal interface IStiSchedulerTimeZone
    {
        /// <summary>
        /// Gets or sets the timezone for the scheduler.
        /// </summary>
        string TimeZone { get; set; }
    }
}
