/*
 * Designer levels for different users, written as text that matches each member name. Auto is
 * first, with value 0, and NotSelect is last, with value 4.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiDesignerSpecification
{
    [EnumMemberAttribute(Value = "Auto")]
    Auto,

    [EnumMemberAttribute(Value = "Developer")]
    Developer,

    [EnumMemberAttribute(Value = "BICreator")]
    BICreator,

    [EnumMemberAttribute(Value = "Beginner")]
    Beginner,

    [EnumMemberAttribute(Value = "NotSelect")]
    NotSelect
}
