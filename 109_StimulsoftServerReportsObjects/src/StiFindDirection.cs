/*
 * Two search directions, serialized to JSON by name; neither has the value 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Reports.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiFindDirection
    {
        Up = 1,
        Down = 2
    }
}
