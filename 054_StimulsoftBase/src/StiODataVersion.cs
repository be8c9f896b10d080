/*
 * OData protocol versions, written as the text "3.0" or "4.0" rather than as the member names.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiODataVersion
{
    [EnumMember(Value = "3.0")]
    V3,

    [EnumMember(Value = "4.0")]
    V4,
}
