/*
 * Report cache modes Off, On and Auto, written to JSON by name.
 */
#region using

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion

namespace Stimulsoft.Report
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiReportCacheMode
    {
        Off,

        On,

        Auto
    }
}
