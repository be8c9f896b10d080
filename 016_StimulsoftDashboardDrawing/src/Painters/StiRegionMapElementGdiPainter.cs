/*
 * Paints a region map element in one of two ways, depending on where its data comes from. Manual
 * data is drawn directly. Data-column maps first load a table: thumbnail data when the page allows
 * it, otherwise the cached data with progress. If that table holds no result, a placeholder is
 * drawn instead. Any other data source paints nothing.
 */
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiRegionMapElementGdiPainter : StiAtomElementGdiPainter
    {
        public override void PaintAtom(System.Drawing.Graphics g, Base.Drawing.RectangleD rect, IStiElement element)
        {
            var regionMap = element as Components.RegionMap.StiRegionMapElement;

            if (regionMap.DataFrom == Report.Maps.StiMapSource.Manual)
            {
                Atoms.StiElementAtom.PaintElement(g, rect, element);
            }
            else if (regionMap.DataFrom == Report.Maps.StiMapSource.DataColumns)
            {
                // The thumbnail path and the cache path both yield the table that decides between
                // the no-result placeholder and a full drawing.
                var dataTable = Report.Dashboard.Helpers.StiDbsThumbnaiModelHelper.AllowPage(element.Page) ?
                       Helpers.StiThumbnailDataHelper.Get(element) :
                       StiElementDataCache.GetOrCreateWithProgress(regionMap);

                if (IsNoResult(element, dataTable))
                {
                    PaintNoResult(g, rect, element);

                    return;
                }
                else
                    Atoms.StiElementAtom.PaintElement(g, rect, element, dataTable);
            }
        }
    }
}
