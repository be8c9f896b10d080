using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for signals which processes items.
    /// </summary>
    internal interface IStiItemsSignal
    {
        /// <summary>
        /// Gets or sets a list of items of the signal.
        /// </summary>
        List<StiItem> Items { get; set; }
    }
}
