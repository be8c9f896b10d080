/*
 * Data modes, written to JSON by name through StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDataMode
    {
        UsingDataFields,

        ManuallyEnteringData
    }
}
