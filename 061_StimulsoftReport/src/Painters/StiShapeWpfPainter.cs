/*
 * Draws a shape component onto a WPF DrawingContext, and hands raster image requests to the GDI
 * painter registered for StiShape. Paint checks the context type and raises Painting. If a handler
 * cancels, it raises Painted and returns. Otherwise it draws the shape geometry through the
 * shape's ShapeType, then the text inside the margins, the markers, the event state and the
 * condition indicators. DrawText removes the margins and builds an StiTextInfo from the shape's
 * font, colour and alignment, which StiTextHelper then draws.
 */
#region Using directives

using System;																												 
using System.Drawing;
using Image = System.Drawing.Image;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;

#endregion

namespace Stimulsoft.Report.Painters
{
    public class StiShapeWpfPainter : StiComponentWpfPainter
    {
        #region StiComponentWpfPainter override
        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            // No image is rendered through WPF here; zoom is passed on by reference, so any change
            // the GDI painter makes to it reaches the caller.
            var gdiPainter = StiPainter.GetPainter(typeof(StiShape), StiGuiMode.Gdi) as StiGdiPainter;
            return gdiPainter.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
            {
                throw new Exception(@"StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }

            // This painter has no topmost border step for shapes, so the pass that only redraws
            // topmost border sides returns at once.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides)
                return;

            var shape = component as StiShape;
            shape.InvokePainting(shape, e);
            // A cancel from a Painting handler skips all drawing, but Cancel is cleared and
            // Painted is still raised, so every Painting gets its Painted.
            if (e.Cancel)
            {
                e.Cancel = false;
                shape.InvokePainted(shape, e);
                return;
            }

            // A disabled shape is still drawn while designing, so it stays visible and selectable
            // in the designer.
            if (shape.Enabled || shape.IsDesigning)
            {
                var dc = e.Context as System.Windows.Media.DrawingContext;
                var rect = shape.GetPaintRectangle(true, false);
                if (rect.Width > 0 && rect.Height > 0)
                {
                    #region Shape
                    // The geometry is painted from the RectangleF together with the page zoom;
                    // rect2 is the WPF form of the same bounds, used by the text, markers, events
                    // and conditions.
                    var rect2 = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                    shape.ShapeType.Paint(dc, shape, rect.ToRectangleF(), (float)shape.Page.Zoom);
                    #endregion

                    #region Text
                    DrawText(shape, dc, rect2);
                    #endregion

                    #region Markers
                    PaintMarkers(shape, dc, rect2);
                    #endregion

                    #region Component State
                    PaintEvents(shape, dc, rect2);
                    #endregion

                    #region Conditions
                    PaintConditions(shape, dc, rect2);
                    #endregion
                }
            }
            // Cleared before Painted so that a cancel set earlier does not reach the Painted
            // handlers.
            e.Cancel = false;
            shape.InvokePainted(shape, e);
        }
        #endregion

        #region Methods.Graphics
        public void DrawText(StiShape shape, System.Windows.Media.DrawingContext dc, Rect rect)
        {
            var text = shape.GetParsedText();
            if (string.IsNullOrEmpty(text)) return;

            // The text box must keep a positive size after the margins; a width of 20 with left
            // and right margins of 10 each leaves 0, so no text is drawn.
            if (rect.Width - shape.Margins.Left - shape.Margins.Right <= 0) return;
            if (rect.Height - shape.Margins.Top - shape.Margins.Bottom <= 0) return;

            rect = new Rect(
                rect.X + shape.Margins.Left,
                rect.Y + shape.Margins.Top,
                rect.Width - shape.Margins.Left - shape.Margins.Right,
                rect.Height - shape.Margins.Top - shape.Margins.Bottom);

            var textInfo = GetTextInfoFromText(shape, rect, text);

            StiTextHelper.DrawText(dc, textInfo);
        }
        
        private static StiTextInfo GetTextInfoFromText(StiShape shape, Rect rect, string text)
        {
            // Wrapping is on and trimming is off, so long text breaks onto new lines and is not
            // cut short with an ellipsis.
            var textInfo = new StiTextInfo
            {
                Text = text,
                Brush = shape.ForeColor.ToWpfBrush(),
                Rect = rect,
                Font = shape.Font,
                HorizontalAlignment = StiTextHelper.GetHorAlignment(shape.HorAlignment),
                VerticalAlignment = StiTextHelper.GetVertAlignment(shape.VertAlignment),
                TextWrapping = TextWrapping.Wrap,
                TextTrimming = TextTrimming.None,
            };
            // The point size is copied only when a font is set; otherwise StiTextInfo keeps its
            // own default.
            if (shape.Font != null)
                textInfo.FontSizeInPoints = shape.Font.Size;

            return textInfo;
        }
        #endregion
    }
}
