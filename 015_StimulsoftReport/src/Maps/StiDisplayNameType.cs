/*
 * The ways a map can show region names (none, full or short), serialized by member name and
 * described through localized entries.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Maps;

#region StiMapDisplayNameType
[JsonConverter(typeof(StringEnumConverter))]
public enum StiDisplayNameType
{
    /// <summary>
    /// Numbering starts at 1, so default(StiDisplayNameType), which is 0, matches no member. A
    /// field left unset is not None.
    /// </summary>
    [StiSerializable]
    [LocalizedDescription("PropertyDisplayNameType", "None")]
    None = 1,

    [StiSerializable]
    [LocalizedDescription("PropertyDisplayNameType", "Full")]
    Full = 2,

    [StiSerializable]
    [LocalizedDescription("PropertyDisplayNameType", "Short")]
    Short = 3,
}
#endregion
