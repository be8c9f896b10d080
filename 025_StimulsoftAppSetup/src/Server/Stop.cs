/*
 * Holds StopRenderingAfterTime, a writable process-wide TimeSpan that starts at 15 seconds.
 */
using System;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public static partial class Stop
        {
            public static TimeSpan StopRenderingAfterTime = TimeSpan.FromSeconds(15);
        }
    }
}
