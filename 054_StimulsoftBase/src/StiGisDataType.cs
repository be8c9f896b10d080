namespace Stimulsoft.Base;

/// <summary>
/// Format of GIS data: WKT text or GeoJSON.
/// </summary>
public enum StiGisDataType
{
    Wkt,
    GeoJSON
}
