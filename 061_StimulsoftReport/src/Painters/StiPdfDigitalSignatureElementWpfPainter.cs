/*
 * Paints a PDF digital signature element onto a WPF DrawingContext. Paint checks the context, the
 * enabled state and the size, then moves the origin to the component's corner and clips to its
 * size. When printing, it draws a bitmap made by the GDI+ painter; otherwise DrawSignature draws
 * the background, border and rendered content directly. Paint then restores the context and draws
 * markers, border, events and conditions in page coordinates.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
    public class StiPdfDigitalSignatureElementWpfPainter : StiComponentWpfPainter
    {
        #region StiPrimitivePainter override

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var signature = component as StiPdfDigitalSignatureElement;

            // The context type is checked before e.Cancel, so a wrong context throws even for a
            // cancelled paint.
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (e.Cancel)
                return;

            // A disabled component is still painted in the designer.
            if (!(component.Enabled || component.IsDesigning))
                return;

            var dc = e.Context as DrawingContext;
            var paintRect = component.GetPaintRectangle(true, false);
            var rect = StiRectangleHelper.RectangleDToRect(paintRect);

            // This returns before any push, so no Pop is left unmatched.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            // After this translate and clip, drawing uses local coordinates from (0,0). The two
            // Pop calls below must match these two pushes.
            dc.PushTransform(new TranslateTransform(paintRect.X, paintRect.Y));
            dc.PushClip(new RectangleGeometry(new Rect(0, 0, paintRect.Width, paintRect.Height)));

            if (signature.IsPrinting)
            {
                float zm = 1;
                // zm is passed by reference, so the GDI+ painter may change it; the value is not
                // read afterwards.
                using (System.Drawing.Image img = GetImage(signature, ref zm, StiExportFormat.None))
                {
                    dc.DrawImage(StiWpfControlsImageHelper.GetImageSource(img), new Rect(0, 0, rect.Width, rect.Height));
                }
            }
            else
            {
                DrawSignature(signature, dc, new Rect(0, 0, rect.Width, rect.Height), e.DrawTopmostBorderSides, e.DrawBorderFormatting);
            }

            // Popping here returns to page coordinates, which the later marker, border and event
            // painting relies on since rect still holds the page position.
            dc.Pop();
            dc.Pop();

            if (e.DrawBorderFormatting)
            {
                PaintMarkers(signature, dc, rect);
            }

            if (signature.HighlightState == StiHighlightState.Hide)
            {
                PaintBorder(signature, dc, rect, signature.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !signature.Border.Topmost);
            }

            if (e.DrawBorderFormatting)
            {
                PaintEvents(signature, dc, rect);
                PaintConditions(signature, dc, rect);
            }
        }

        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            // Using GDI+ painter for image
            var painter = StiPainter.GetPainter(typeof(StiPdfDigitalSignatureElement)) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        #endregion

        #region Methods

        private void DrawSignature(StiPdfDigitalSignatureElement signature, DrawingContext dc, Rect rect, bool drawBorder, bool drawFormatting)
        {
            dc.PushClip(new RectangleGeometry(rect));

            if (drawFormatting)
            {
                // In the designer, a transparent solid brush is replaced with a faint translucent
                // blue so the element's area stays visible.
                var bgd = signature.Brush is StiSolidBrush && ((StiSolidBrush)signature.Brush).Color == System.Drawing.Color.Transparent && signature.IsDesigning ?
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(50, 84, 175, 220)) : signature.Brush.ToWpfBrush();

                dc.DrawRectangle(bgd, null, rect);
            }

            // Because && binds tighter than ||, the border is drawn when a topmost border meets a
            // topmost-sides pass, or when a non-topmost border meets a formatting pass.
            if (drawBorder && signature.Border.Topmost || drawFormatting && !signature.Border.Topmost)
            {
                if (signature.Border.Side == StiBorderSides.None && signature.IsDesigning)
                {
                    var pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 1) { DashStyle = StiPenHelper.GetPenStyle(StiPenStyle.Dash) };
                    dc.DrawRectangle(null, pen, rect);
                }

                if (signature.HighlightState == StiHighlightState.Hide)
                {
                    PaintBorder(signature, dc, rect, true, true);
                }
            }

            // Child positions are taken relative to the signature. For example, a child at (10, 5)
            // with rect at (0, 0) is drawn at (10, 5).
            var components = signature.RenderContent(null, null, null);

            var textPainter = new StiTextWpfPainter();
            var viewPainter = new StiViewWpfPainter();

            foreach (StiComponent component in components)
            {
                var paintRectangle = component.GetPaintRectangle(true, false);
                var paintRect = new Rect(rect.Left + paintRectangle.Left, rect.Top + paintRectangle.Top, paintRectangle.Width, paintRectangle.Height);
                var text = component as StiText;
                // Only StiText and StiImage children are drawn; other component types are skipped.
                if (text != null) textPainter.PaintText(text, dc, paintRect);
                var image = component as StiImage;
                if (image != null) viewPainter.PaintImage(image, dc, paintRect);
            }

            // Pops the clip pushed at the start of this method.
            dc.Pop();
        }

        #endregion
    }
}
