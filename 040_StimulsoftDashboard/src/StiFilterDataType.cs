using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard
{
    // Defines the properties for rel-types in the filter element.
    [JsonConverter(typeof(StringEnumConverter))]

    // Represents the data type of a filter for use in the filter element.
    public enum StiFilterDataType
    {
        /// <summary>
        /// JSON writes these as names, so renaming a member changes the saved data.
        /// </summary>
        String = 0,

        Numeric = 1,

        DateTime = 2,

        Boolean = 3,

        Expression = 4
    }
}
