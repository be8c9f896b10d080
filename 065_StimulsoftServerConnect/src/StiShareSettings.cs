using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Share settings for shared items via the link.
    /// </summary>
    public class StiShareSettings
    {
        /// <summary>
        /// Share level.
        /// </summary>
        public StiShareLevel Level { get; set; }

        /// <summary>
        /// Expiry date and time of the share url.
        /// </summary>
        public DateTime? Expiries { get; set; }

        /// <summary>
        /// Partial share url.
        /// </summary>
        public string Url { get; set; }
    }
}
