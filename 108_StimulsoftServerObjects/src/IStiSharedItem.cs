using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for shared items.
    /// </summary>
    public interface IStiSharedItem
    {
        /// <summary>
        /// Gets or sets the sharing level.
        /// </summary>
        StiShareLevel ShareLevel { get; set; }

        /// <summary>
        /// Gets or sets shared expiration time.
        /// </summary>
        DateTime? ShareExpires { get; set; }
    }
}
