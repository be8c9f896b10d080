namespace Stimulsoft.Base;

/// <summary>
/// Format of GIS data: WKT text or GeoJSON.
/// </summary>
public enum StiGisDataType
{
    Wkt,
    GeoJSON,

    /// <summary>
    /// The name the WPF designer's GIS window gives GeoJSON (files keep the first name).
    /// </summary>
    GeoJson = GeoJSON
}
