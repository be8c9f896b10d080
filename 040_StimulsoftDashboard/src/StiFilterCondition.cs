using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard
{
    // Defines the properties for conditions in the filter element.
    // Represents the filter condition that specifies how data should be filtered. 
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiFilterCondition
    {
        /// <summary>
        /// These numbers are fixed values, but JSON stores the names as strings, so renaming a
        /// member breaks saved filters.
        /// </summary>
        EqualTo = 0,

        NotEqualTo = 1,

        GreaterThan = 2,

        GreaterThanOrEqualTo = 3,

        LessThan = 4,

        LessThanOrEqualTo = 5,

        Between = 6,

        NotBetween = 7,

        Containing = 8,

        NotContaining = 9,

        BeginningWith = 10,

        EndingWith = 11,

        IsNull = 12,

        IsNotNull = 13
    }
}
