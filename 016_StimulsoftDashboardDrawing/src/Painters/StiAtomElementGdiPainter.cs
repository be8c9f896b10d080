/*
 * Draws a data-bound dashboard element inside its rectangle, showing a no-result view, an
 * empty-data view or the element's atom rendering. PaintContent saves the graphics state, clips to
 * the rectangle and the corner radius, and then calls PaintAtom. If painting throws, the error is
 * recorded against the element key and the error view is drawn; the saved state is restored in
 * every case. PaintAtom gets its table from GetDataTable, which tries manually entered data first,
 * then thumbnail data when the page allows it, then the element data cache for queryable elements.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Visuals;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

using System;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public abstract class StiAtomElementGdiPainter : StiElementGdiPainter
    {
        public override void PaintContent(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            // Marks the key as ok before painting, so an error left from an earlier paint is
            // cleared when this paint succeeds.
            StiErrorStack.SetOk(element.GetKey());
            GraphicsState state = g.Save();
            try
            {
                // Clips to the plain rectangle first; the corner-radius step can then shrink the
                // rectangle and narrow the clip to the rounded shape.
                g.SetClip(rect.ToRectangleF());
                rect = ApplyCornerRadiusAndSetClip(g, rect, element);

                PaintAtom(g, rect, element);
            }
            catch(Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                // Restoring here undoes the clip for both the normal path and the error path, so
                // later elements are not clipped to this one.
                g.Restore(state);
            }
        }

        public virtual void PaintAtom(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            StiDataTable dataTable = GetDataTable(element);

            // The no-result check runs before the empty-data check, so a table that meets both
            // conditions shows the no-result view.
            if (IsNoResult(element, dataTable))
                PaintNoResult(g, rect, element);
            else if (IsEmptyData(element, dataTable))
                PaintEmptyData(g, rect, element, null);
            else
                StiElementAtom.PaintElement(g, rect, element, dataTable);
        }

        private StiDataTable GetDataTable(IStiElement element)
        {
            var dataTable = (element as IStiManuallyEnteredData)?.GetManuallyEnteredDataTable();

            if (dataTable != null)
                return dataTable;

            if (StiDbsThumbnaiModelHelper.AllowPage(element.Page))
                return StiThumbnailDataHelper.Get(element);
            else if (element.IsQuerable)
                return StiElementDataCache.GetOrCreateWithProgress(element);

            // Null is returned when the element has no manual data, thumbnails are not allowed and
            // the element is not queryable; the checks in PaintAtom then receive a null table.
            return null;
        }
    }
}
