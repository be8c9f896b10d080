/*
 * Database kinds, which StringEnumConverter writes to JSON as text.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base;

[JsonConverter(typeof(StringEnumConverter))]
public enum PriviVelType
{
    [EnumMember(Value = "MsSql")]
    MsSql = 0,

    [EnumMember(Value = "MySql")]
    MySql = 1,

    [EnumMember(Value = "SqlCe")]
    SqlCe = 2,

    [EnumMember(Value = "PostgreSql")]
    PostgreSql = 3,
    /// <summary>
    /// SqlServer is an alias with the same value as MsSql (0), so both names stand for one stored
    /// value.
    /// </summary>
    SqlServer = MsSql,
    /// <summary>
    /// Jet311 has no EnumMember attribute, so the converter uses its member name as the text.
    /// </summary>
    Jet311 = 4
}
