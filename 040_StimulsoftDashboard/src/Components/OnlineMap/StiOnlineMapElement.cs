using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    /// <summary>
    /// The online map element.
    /// </summary>
    public class StiOnlineMapElement : StiElement, IStiOnlineMapElement
    {
        /// <summary>
        /// Whether the map's points are named by locations or by coordinates.
        /// </summary>
        public StiOnlineMapMode MapMode { get; set; } = StiOnlineMapMode.Location;

        /// <summary>
        /// What colors the locations: one color, a group or a value.
        /// </summary>
        public StiOnlineMapLocationColorType LocationColorType { get; set; } = StiOnlineMapLocationColorType.Single;
    }
}
