/*
 * Names the summaries a table column can show, written to JSON as names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard.Components.Table
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSummaryColumnType
    {
        Sum,

        Min,

        Max,

        Count,

        Average
    }
}
