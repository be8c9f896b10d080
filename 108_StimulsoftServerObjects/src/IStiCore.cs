using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for the Stimulsoft Server Core.
    /// </summary>
    public interface IStiCore
    {
        /// <summary>
        /// Gets or sets the session key that is assigned to current user.
        /// </summary>
        string SessionKey { get; set; }

        /// <summary>
        /// Gets or sets the processors of the server.
        /// </summary>
        List<IStiProcessor> Processors { get; set; }
    }
}
