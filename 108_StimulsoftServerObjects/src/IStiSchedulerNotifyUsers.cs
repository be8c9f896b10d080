using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a scheduler with users to send notifications.
    /// </summary>
    internal interface IStiSchedulerNotifyUsers
    {
        /// <summary>
        /// Gets or sets a list of keys for users to send notifications.
        /// </summary>
        List<string> NotifyUsers { get; set; }
    }
}
