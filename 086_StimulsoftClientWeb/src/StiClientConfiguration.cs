using System;

namespace Stimulsoft.Client
{
    /// <summary>
    /// The settings of the cloud client; of them, the web client reads how long it waits for the server's signals.
    /// </summary>
    public static class StiClientConfiguration
    {
        public static class System
        {
            /// <summary>How long the browser's client waits for a signal of the server before it asks again.</summary>
            public static TimeSpan SignalTimeOut = TimeSpan.FromMinutes(1);
        }
    }
}
