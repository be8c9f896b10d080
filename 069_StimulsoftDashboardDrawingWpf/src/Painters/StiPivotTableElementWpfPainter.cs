/*
 * Paints a pivot table dashboard element into a WPF drawing context. PaintContent gets a pivot
 * container from the element data cache and clips to the element bounds. It then either shows a
 * no-result picture or calls PaintPivotTable, which moves the origin to the element corner, paints
 * the grid and checks whether the grid overflows the visible area. Exceptions are recorded under
 * the element key and replaced by an error picture, and the clip is popped only if it was pushed.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Events;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using System;
using System.Drawing;
using WF = System.Windows;
using System.Windows.Media;
using SWM = System.Windows.Media;
using System.Drawing.Drawing2D;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiPivotTableElementWpfPainter : StiElementWpfPainter
    {
        #region Methods.Paint

        public override void PaintContent(SWM.DrawingContext dc, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());

            var pivot = element as StiPivotTableElement;
            // Tracks whether PushClip ran, since a null container returns before the clip is
            // pushed and the finally block must not pop a clip it did not add.
            var clipPushed = false;

            try
            {
                var container = StiElementDataCache.GetOrCreatePivotWithProgress(
                    pivot,
                    new StiPivotTableCreator(),
                    StiDataRequestOption.All) as StiPivotTableContainer;

                if (container == null)
                    return;

                var clip = new SWM.RectangleGeometry
                {
                    Rect = rect.ToRect()
                };
                dc.PushClip(clip);
                clipPushed = true;

                var crossRect = new Rectangle(0, 0, (int)rect.Width, (int)rect.Height);
                var style = StiDashboardStyleHelper.GetPivotTableStyle(pivot);
                // Falls back to a zoom of 1 when the container has no pivot table.
                var zoom = container.PivotTable?.Page.Zoom ?? 1;
                var dataTable = StiElementDataCache.Get(element);

                // The no-result check uses the cached data table and runs inside the clip, so the
                // placeholder is clipped to the element.
                if (IsNoResult(element, dataTable))
                {
                    this.PaintNoResult(dc, rect, element);
                    return;
                }

                PaintPivotTable(dc, rect, container, crossRect, style, zoom);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                this.PaintError(dc, rect.ToRectangleF(), element);
            }
            finally
            {
                if (clipPushed)
                    dc.Pop();
            }
        }

        private static void PaintPivotTable(SWM.DrawingContext dc, RectangleD rect, StiPivotTableContainer container, Rectangle crossRect, StiPivotElementStyle style, double zoom)
        {
            try
            {
                // After this translation, the rectangles below are built from origin 0,0 relative
                // to the element; the finally block pops this transform.
                dc.PushTransform(new TranslateTransform(rect.X, rect.Y));

                container.GridPaint(style, true);

                DrawMoreArrows(dc, rect, container, zoom);
            }
            finally
            {
                dc.Pop();
            }
        }

        private static void DrawMoreArrows(SWM.DrawingContext dc, RectangleD rect, StiPivotTableContainer container, double zoom)
        {
            // E.g. a 500-wide container at zoom 1.5 needs 750 units, so a 600-wide element gets
            // the more-columns arrow, sized to the zoomed first row height.
            if (container.Width * zoom > rect.Width)
            {
                DrawMoreColumnsArrow(dc,  new RectangleD(0, 0, rect.Width, container.Rows[0].Height * zoom));
            }

            if (container.Height * zoom > rect.Height)
            {
                // The step is a tenth of the zoomed first row height, e.g. 2 for a 20-high row at
                // zoom 1.
                DrawMoreRowsArrow(dc, new RectangleD(0, 0, container.Columns[0].Width * zoom, rect.Height), container.Rows[0].Height * (float)zoom / 10f);
            }
        }

        private static void DrawMoreColumnsArrow(SWM.DrawingContext dc, RectangleD rect)
        {
        }

        private static void DrawMoreRowsArrow(SWM.DrawingContext dc, RectangleD rect, float step)
        {
        }
        #endregion
    }
}
