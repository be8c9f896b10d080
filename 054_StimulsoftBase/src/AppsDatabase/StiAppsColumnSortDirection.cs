/*
 * Sort direction for a column, written by Newtonsoft.Json's StringEnumConverter as text equal to
 * the member name rather than as a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.AppsDatabase;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiAppsColumnSortDirection
{
    [System.Runtime.Serialization.EnumMember(Value = "Ascending")]
    Ascending,

    [System.Runtime.Serialization.EnumMember(Value = "Descending")]
    Descending
}
