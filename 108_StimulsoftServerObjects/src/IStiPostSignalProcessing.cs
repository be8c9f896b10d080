using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for post-signal processing.
    /// </summary>
    public interface IStiPostSignalProcessing
    {
        /// <summary>
        /// Gets or sets a value to allow sending signals.
        /// </summary>
        bool AllowSignalsReturn { get; set; }

        /// <summary>
        /// Gets or sets a list of result signals.
        /// </summary>
        List<StiSignal> ResultSignals { get; set; }
    }
}
