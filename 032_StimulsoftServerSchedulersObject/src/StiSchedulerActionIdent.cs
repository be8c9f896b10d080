/*
 * Names the kinds of scheduler action, stored in JSON by member name; numbering from 1 leaves zero
 * unnamed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Schedulers.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSchedulerActionIdent
    {
        CopyAction = 1,
        RunReportAction = 2,
        RunSchedulerAction = 3,
        SendEmailAction = 4,
        DeleteAction = 5,
        RunMailingAction = 6
    }
}
