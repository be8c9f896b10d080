using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for working with the version property in API commands.
    /// </summary>
    public interface IStiVersionCommand
    {
        /// <summary>
        /// Gets or sets a version of the application model element.
        /// </summary>
        string Version { get; set; }
    }
}
