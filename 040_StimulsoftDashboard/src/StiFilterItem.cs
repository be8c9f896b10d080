using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard
{
    // Defines the types of filter items available in the filter element.
    [JsonConverter(typeof(StringEnumConverter))]

    // Represents the component of filter in the filter element.
    public enum StiFilterItem
    {
        /// <summary>
        /// Members are stored by name in JSON, so renames break saved data.
        /// </summary>
        Argument = 0,

        Value = 1,

        ValueEnd = 2,

        Expression = 3,

        ValueOpen = 4,

        ValueClose = 5,

        ValueLow = 6,

        ValueHigh = 7
    }
}
