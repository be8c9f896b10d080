/*
 * Paints a PDF digital-signature component onto a WPF DrawingContext. Paint checks the context,
 * skips cancelled paints, disabled components outside the designer and empty rectangles, then
 * translates and clips to the component's rectangle. When printing it draws the bitmap from
 * GetImage, which comes from the GDI painter; otherwise DrawSignature fills the background, draws
 * the border and centers the placeholder text. After the transform and clip are popped, markers,
 * border, events and conditions are drawn in page coordinates.
 */
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters;

public class StiPdfDigitalSignatureWpfPainter : StiComponentWpfPainter
{
    #region Methods
    public override void Paint(StiComponent component, StiPaintEventArgs e)
    {
        var signature = component as StiPdfDigitalSignature;

        // This check runs before the cancel test, so a wrong context type throws even when
        // painting is cancelled.
        if (e.Context is not System.Windows.Media.DrawingContext)
            throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

        if (e.Cancel) return;
        if (!component.Enabled && !component.IsDesigning) return;

        var dc = e.Context as System.Windows.Media.DrawingContext;

        var rectD = component.GetPaintRectangle(true, false);
        var rect = Stimulsoft.Report.Wpf.StiRectangleHelper.RectangleDToRect(rectD);
        // Returning here, before anything is pushed, keeps the later pushes and pops balanced.
        if ((rect.Width <= 0) || (rect.Height <= 0)) return;

        // The translate and clip are a pair undone by the two Pop calls below; everything in
        // between draws in local coordinates starting at 0,0.
        dc.PushTransform(new System.Windows.Media.TranslateTransform(rectD.X, rectD.Y));
        // Control text overflow
        dc.PushClip(new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(0, 0, rectD.Width, rectD.Height)));

        if (component.IsPrinting)
        {
            var zoom = 1f;
            using (var image = GetImage(signature, ref zoom))
            {
                // Drawn at the local origin, because the translate above already moved it.
                dc.DrawImage(Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetImageSource(image), new System.Windows.Rect(0, 0, rect.Width, rect.Height));
            }
        }
        else
        {
            DrawSignature(signature, dc, new System.Windows.Rect(0, 0, rect.Width, rect.Height), e.DrawTopmostBorderSides, e.DrawBorderFormatting);
        }

        // After both pops the context is back in page coordinates, which is why the following
        // calls take the untranslated rect.
        dc.Pop();
        dc.Pop();

        if (e.DrawBorderFormatting)
            PaintMarkers(signature, dc, rect);

        // The outer border is drawn only when the component has no highlight state.
        if (signature.HighlightState == StiHighlightState.None)
            PaintBorder(signature, dc, rect, signature.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !signature.Border.Topmost);

        if (e.DrawBorderFormatting)
        {
            PaintEvents(signature, dc, rect);
            PaintConditions(signature, dc, rect);
        }
    }

    public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format = StiExportFormat.None)
    {
        // Printed output reuses the GDI painter's bitmap rendering; zoom is passed through by
        // reference.
        var painter = StiPainter.GetPainter(typeof(StiPdfDigitalSignature), StiGuiMode.Gdi) as StiGdiPainter;
        return painter.GetImage(component, ref zoom, format);
    }

    private void DrawSignature(StiPdfDigitalSignature signature, System.Windows.Media.DrawingContext dc, System.Windows.Rect rect, bool drawBorder, bool drawFormatting)
    {
        // Control text overflow
        dc.PushClip(new System.Windows.Media.RectangleGeometry(rect));

        if (drawFormatting)
        {
            // In the designer, a fully transparent solid brush is replaced by a translucent fixed
            // color so the component area stays visible.
            System.Windows.Media.Brush brush = signature.Brush is StiSolidBrush && (signature.Brush as StiSolidBrush).Color == System.Drawing.Color.Transparent && signature.IsDesigning
                ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)50, (byte)84, (byte)175, (byte)220))
                : signature.Brush.ToWpfBrush();

            dc.DrawRectangle(brush, null, rect);
        }

        // A topmost border is drawn only in passes with drawBorder set, and a non-topmost one only
        // in passes with drawFormatting set.
        if ((drawBorder && signature.Border.Topmost) || (drawFormatting && !signature.Border.Topmost))
        {
            if ((signature.Border.Side == StiBorderSides.None) && (signature.IsDesigning))
            {
                // Border is not visible in designer and drawn as gray dash line
                var pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 1);
                pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(StiPenStyle.Dash);
                dc.DrawRectangle(null, pen, rect);
            }

            if (signature.HighlightState == StiHighlightState.None)
            {
                PaintBorder(signature, dc, rect, true, true);
            }
        }

        var drawRectangle = rect;

        // The placeholder uses fixed 17-unit red Segoe UI text, wrapped at the rectangle width and
        // scaled by StiScaleUI.Factor.
        var drawFormattedText = new System.Windows.Media.FormattedText(signature.Placeholder, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                   new System.Windows.Media.Typeface("Segoe UI"), 17, System.Windows.Media.Brushes.Red, Stimulsoft.Base.StiScaleUI.Factor)
        {
            MaxTextWidth = drawRectangle.Width
        };
        // Centers the text; for example a 200-wide rect and 120-wide text give X = 0 + (200 - 120)
        // / 2 = 40.
        dc.DrawText(drawFormattedText, new System.Windows.Point(drawRectangle.X + (drawRectangle.Width - drawFormattedText.Width) / 2, drawRectangle.Y + (drawRectangle.Height - drawFormattedText.Height) / 2));

        // Pops the clip pushed at the start of this method.
        dc.Pop();
    }
    #endregion
}
