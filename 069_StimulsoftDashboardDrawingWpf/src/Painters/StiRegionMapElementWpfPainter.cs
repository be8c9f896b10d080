/*
 * Paints a region map by its data source. Manual maps are drawn straight from the element, while
 * DataColumns maps first fetch cached data and either show the no-result placeholder or draw with
 * that data. For any other source, nothing is drawn.
 */
using System.Windows.Media;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Base.Drawing;
using StiRegionMapElement = Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement;
using IStiRegionMapElement = Stimulsoft.Report.Dashboard.IStiRegionMapElement;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{

    public class StiRegionMapElementWpfPainter : StiAtomElementWpfPainter
    {
        public override void PaintAtom(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            var regMapElem = element as StiRegionMapElement;
            if (regMapElem.DataFrom == StiMapSource.Manual)
            {
                StiWpfElementAtom.PaintElement(dc, rect, element);
            }
            else if (regMapElem.DataFrom == StiMapSource.DataColumns)
            {
                var data = StiElementDataCache.GetOrCreateWithProgress(regMapElem);
                // When the cache returns no data, nothing is painted at all, not even the
                // no-result placeholder.
                if (data == null) return;
                if (IsNoResult(element, data))
                    PaintNoResult(dc, rect, element);
                else
                    StiWpfElementAtom.PaintElement(dc, rect, element, data);
            }
        }
    }
}
