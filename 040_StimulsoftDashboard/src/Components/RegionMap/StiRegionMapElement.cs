using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.RegionMap
{
    /// <summary>
    /// The region map element.
    /// </summary>
    public class StiRegionMapElement : StiElement, IStiRegionMapElement
    {
    }
}
