/*
 * Scheduler run state, Started or Stopped, serialized by Json.NET as its name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Schedulers.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSchedulerStatus
    {
        Started = 1,
        Stopped = 2
    }
}
