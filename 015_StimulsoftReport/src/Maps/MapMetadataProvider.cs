/*
 * Enumerations for region maps: the catalogue categories, the rendering mode, where a map's data
 * comes from, and the predefined style identifiers.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Maps;

public enum StiMapCategory
{
    All,
    Europe,
    NorthAmerica,
    SouthAmerica,
    Asia,
    Oceania,
    Africa,
    Custom,
    PopularMaps
}

/// <summary>
/// Because of StringEnumConverter, Json.NET writes StiMapMode and StiMapSource by member name, so
/// reordering their members does not change the JSON they produce, while renaming a member does.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiMapMode
{
    [StiSerializable]
    Choropleth,
    [StiSerializable]
    Online
}

[JsonConverter(typeof(StringEnumConverter))]
public enum StiMapSource
{
    [StiSerializable]
    Manual,
    [StiSerializable]
    DataColumns,
    // The dashboards' region maps: the map's shapes from a file.
    [StiSerializable]
    File
}

/// <summary>
/// Values are implicit and do not follow the names. Style21 is 0, Style24 is 1, and so on up to
/// Style37, which is 14. A stored number therefore changes if a member is inserted or reordered.
/// </summary>
public enum StiMapStyleIdent
{
    Style21,
    Style24,
    Style25,
    Style26,
    Style27,
    Style28,
    Style29,
    Style30,
    Style31,
    Style32,
    Style33,
    Style34,
    Style35,
    Style36,
    Style37
}
