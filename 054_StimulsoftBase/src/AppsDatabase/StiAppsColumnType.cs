/*
 * Lists the data types a column can have; StringEnumConverter writes each one as text, and each
 * EnumMember value matches its member name, so JSON holds "Int" or "Money".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.AppsDatabase;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiAppsColumnType
{
    /// <summary>
    /// Members take the values 0 to 6 in declaration order, so reordering them changes the numbers
    /// but not the JSON text.
    /// </summary>
    [System.Runtime.Serialization.EnumMember(Value = "Int")]
    Int,

    [System.Runtime.Serialization.EnumMember(Value = "Float")]
    Float,

    [System.Runtime.Serialization.EnumMember(Value = "String")]
    String,

    [System.Runtime.Serialization.EnumMember(Value = "DateTime")]
    DateTime,

    [System.Runtime.Serialization.EnumMember(Value = "Boolean")]
    Boolean,

    [System.Runtime.Serialization.EnumMember(Value = "Money")]
    Money,

    [System.Runtime.Serialization.EnumMember(Value = "Binary")]
    Binary
}
