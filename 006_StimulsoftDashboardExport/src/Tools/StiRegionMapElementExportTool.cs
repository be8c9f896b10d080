/*
 * Turns a region map dashboard element into a report StiMap component on an export panel. Render
 * first lets the base empty-data check handle the element. Otherwise it copies the element's
 * settings, its style-derived font and back color, and its meter expressions into a choropleth map
 * sized to the given bounds. For column-bound maps it also attaches the cached element data and
 * the element report's dictionary, then adds the map to the panel.
 */
#region Using

using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Maps;

#endregion


namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Represents the tool for rendering a region map element.
    /// </summary>
    public class StiRegionMapElementExportTool : StiElementExportTool
    {
        /// <summary>
        /// Renders the specified element in the specified panel according to the specified bounds and export settings.
        /// </summary>
        /// <param name="element">The element to be rendered.</param>
        /// <param name="destination">The panel where the element will be rendered.</param>
        /// <param name="rect">The bounds for the element.</param>
        /// <param name="settings">The dashboard export settings that specify the rendering parameters.</param>
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // A true result means the base helper has already handled this element, so no map is
            // created.
            if (RenderEmptyDataMessage(element, destination, rect, settings))
                return;

            // This is a direct cast, so an element of any other type throws InvalidCastException
            // here.
            var regionMapElement = (StiRegionMapElement)element;
            // The element's own font is passed to the style helper, which returns the font used
            // for the map labels below.
            var font = StiDashboardStyleHelper.GetElementFontFromStyle(element, regionMapElement.Font);

            // Each null meter becomes an empty column name instead of failing. The back color
            // helper gets true only for SVG or HTML settings, and MapMode is always Choropleth
            // whatever the element's settings.
            var map = new StiMap
            {
                IsDashboardMode = true,
                Language = regionMapElement.Language,
                Stretch = true,
                Page = regionMapElement.Page,
                MapType = regionMapElement.MapType,
                DataFrom = regionMapElement.DataFrom,
                ShowLegend = true,
                MapStyle = StiDashboardStyleHelper.GetMapStyleIdent(regionMapElement),
                ComponentStyle = regionMapElement.CustomStyleName,
                MapIdent = regionMapElement.MapIdent,
                MapMode = StiMapMode.Choropleth,
                ShowValue = regionMapElement.ShowValue,
                ValueFormat = regionMapElement.ValueFormat,
                ShowBubble = regionMapElement.ShowBubble,
                ColorEach = regionMapElement.ColorEach,
                Show3D = regionMapElement.Show3D,
                DisplayNameType = regionMapElement.ShowName,
                ColorDataColumn = regionMapElement.ColorMeter == null ? string.Empty : regionMapElement.ColorMeter.Expression,
                GroupDataColumn = regionMapElement.GroupMeter == null ? string.Empty : regionMapElement.GroupMeter.Expression,
                ValueDataColumn = regionMapElement.ValueMeter == null ? string.Empty : regionMapElement.ValueMeter.Expression,
                NameDataColumn = regionMapElement.NameMeter == null ? string.Empty : regionMapElement.NameMeter.Expression,
                KeyDataColumn = regionMapElement.KeyMeter == null ? string.Empty : regionMapElement.KeyMeter.Expression,
                MapData = regionMapElement.MapData,
                Brush = new StiSolidBrush(StiDashboardStyleHelper.GetBackColor(element, null, settings is StiSvgDashboardExportSettings || settings is StiHtmlDashboardExportSettings)),
                Left = rect.Left,
                Top = rect.Top,
                Width = rect.Width,
                Height = rect.Height,
                Labels = new StiMapLabels(font, regionMapElement.Labels.ForeColor, regionMapElement.Labels.ShadowColor, regionMapElement.Labels.ShowShadow)
            };

            // Other data sources skip the data table and the dictionary, so the map uses only the
            // MapData value copied above.
            if (regionMapElement.DataFrom == StiMapSource.DataColumns)
            {
                map.DataTable = StiElementDataCache.TryToGetOrCreate(regionMapElement, StiDataRequestOption.All);
                // Replaces the destination report's dictionary with the one from the element's
                // report, so both reports share the same dictionary.
                destination.Report.Dictionary = regionMapElement.Report.Dictionary;
            }

            destination.Components.Add(map);
        }
    }
}
