using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// What the dashboards viewer reads of the drawing of a region map element besides the drawing itself.
    /// </summary>
    public static class StiGdiDbsMapContextPainter
    {
        /// <summary>
        /// The map style of the element: the report style a custom element names, otherwise the map's first style.
        /// </summary>
        public static StiMapStyle GetMapStyle(StiRegionMapElement element)
        {
            var style = element?.Style == StiElementStyleIdent.Custom && !string.IsNullOrEmpty(element.CustomStyleName)
                ? element.Report?.Styles[element.CustomStyleName] as StiMapStyle : null;

            return style ?? StiMap.GetMapStyle(StiMapStyleIdent.Style21);
        }
    }
}
