/*
 * A two-value map mode that is written to JSON by name rather than by number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    [JsonConverter(typeof(StringEnumConverter))]

    public enum StiOnlineMapMode
    {
        Location = 0,

        Coordinate = 1
    }
}
