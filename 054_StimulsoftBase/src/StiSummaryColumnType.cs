/*
 * Aggregate kinds for a summary column, which StringEnumConverter writes as text equal to each
 * member's name, such as "Average".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiSummaryColumnType
{
    [EnumMember(Value = "Sum")]
    Sum,

    [EnumMember(Value = "Min")]
    Min,

    [EnumMember(Value = "Max")]
    Max,

    [EnumMember(Value = "Count")]
    Count,

    [EnumMember(Value = "Average")]
    Average
}
