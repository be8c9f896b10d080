/*
 * A flags enum written to JSON by name, where DoEvents is zero, meaning no bit is set.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard.Options
{
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]

    public enum StiDashboardProgressRefreshType
    {
        DoEvents = 0,
        Invalidate = 1
    }
}
