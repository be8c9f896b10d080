/*
 * Join kinds for data relations, written as text. Numbering starts at 1, so this enum's default
 * value of 0 matches no member.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiDataJoinType
{
    [EnumMember(Value = "Inner")]
    Inner = 1,

    [EnumMember(Value = "Left")]
    Left = 2,

    [EnumMember(Value = "Right")]
    Right = 3,

    [EnumMember(Value = "Cross")]
    Cross = 4,

    [EnumMember(Value = "Full")]
    Full = 5
}
