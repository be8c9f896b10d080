using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Painters.PivotTable;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// The GDI painter of the pivot table element: it draws the grid of the pivot that its data makes (the container
    /// that StiPivotTableCreator keeps for the element), as the WPF painter does; the viewer's pivot control asks it for
    /// the no-result and empty-data messages.
    /// </summary>
    public class StiPivotTableElementGdiPainter : StiElementGdiPainter
    {
        #region Methods.Paint
        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());

            var state = g.Save();
            try
            {
                var container = StiElementDataCache.GetOrCreatePivotWithProgress(
                    element as IStiPivotTableElement,
                    new StiPivotTableCreator(),
                    StiDataRequestOption.All) as StiPivotTableContainer;

                // Returning with no container draws nothing, and no error is recorded.
                if (container == null)
                    return;

                g.SetClip(rect.ToRectangleF());

                if (IsNoResult(element, StiElementDataCache.Get(element)))
                {
                    PaintNoResult(g, rect, element);
                    return;
                }

                PaintPivotTable(g, rect, container);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private static void PaintPivotTable(Graphics g, RectangleD rect, StiPivotTableContainer container)
        {
            // The grid is drawn from the origin of the rectangle; the transform is restored after it.
            GraphicsState state = g.Save();
            try
            {
                g.TranslateTransform((float)rect.X, (float)rect.Y);
                container.GridPaint(new PaintEventArgs(g, new Rectangle(0, 0, (int)rect.Width, (int)rect.Height)), true);
            }
            finally
            {
                g.Restore(state);
            }
        }
        #endregion
    }
}
