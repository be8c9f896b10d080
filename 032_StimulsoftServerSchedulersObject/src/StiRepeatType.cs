/*
 * Repeat units, Hours or Minutes, serialized by Json.NET as names, not numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Schedulers.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiRepeatType
    {
        Hours = 1,
        Minutes = 2
    }
}
