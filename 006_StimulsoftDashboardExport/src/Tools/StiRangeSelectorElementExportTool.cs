/*
 * Paints a range selector element onto a GDI+ surface for export by handing it to the range
 * selector GDI painter. If painting throws, the error is recorded against the element key and the
 * element's registered GDI painter draws an error view instead.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Painters;
using System;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Components.RegionMap;
using System.Drawing;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Maps;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Data;
using System.Drawing.Drawing2D;
using Stimulsoft.Dashboard.Components.Shape;
using Image = System.Drawing.Image;

namespace Stimulsoft.Dashboard.Export.Tools
{
    internal class StiRangeSelectorElementExportTool : StiElementExportTool
    {
        #region Methods.Render
        protected override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            // Records success before painting; if painting throws, the catch block replaces this
            // with the exception message.
            StiErrorStack.SetOk(element.GetKey());
            // The finally block restores this state, so transforms or clips set by either painter
            // never leak to later drawing.
            GraphicsState state = g.Save();

            try
            {
                var painter = new StiRangeSelectorElementGdiPainter();
                painter.PaintContent(g, rect, element);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);

                // The error view is drawn only when the registered painter is a
                // StiElementGdiPainter; otherwise the area stays blank.
                if (StiPainter.GetPainter(element.GetType(), guiMode: Base.StiGuiMode.Gdi) is StiElementGdiPainter errorPainter)
                    errorPainter.PaintError(g: g, rect: rect.ToRectangleF(), element: element);
            }
            finally
            {
                g.Restore(state);
            }
        }
        #endregion
    }
}
