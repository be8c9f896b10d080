using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// How a map colors the regions that its data names: each its own color (Individual), one color a group
    /// (Group), deeper the greater its value (Heatmap), or the color of its group deeper the greater its value
    /// (HeatmapWithGroup); None leaves them all in the color of the map.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiMapType
    {
        None,
        Individual,
        Group,
        Heatmap,
        HeatmapWithGroup,
        // The dashboards' region maps: the value of a region with the total of its group (in its tooltip), over the region's color or alone.
        TotalValue,
        AreaAndTotalValue
    }
}
