/*
 * Scheduler recurrence kinds, from Once to Yearly, written to JSON as member names rather than
 * numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Schedulers.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSchedulerIdent
    {
        Once = 1,
        Calendar = 2,
        Hourly = 3,
        Daily = 4,
        Weekly = 5,
        Monthly = 6,
        Yearly = 7
    }
}
