/*
 * Paints the title band and background shared by dashboard elements onto a GDI+ Graphics.
 * PaintTitle checks the context and the enabled state, and shrinks the paint rectangle by the
 * element margins. It then fills the background and cuts the rectangle down to the title's
 * measured height, where it fills the band and writes the title. Both fill helpers replace a fully
 * transparent solid brush with translucent white.
 */
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters.Dashboard
{
    public static class StiElementGdiPainterHelper
    {
        public static void PaintTitle(StiComponent component, StiPaintEventArgs e)
        {
            // This is a hard cast, so a component that lacks the element interface throws here,
            // before any other check runs.
            var element = (IStiComponentElement)component;

            if (!(e.Context is System.Drawing.Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            // A cancelled paint stops here, while a disabled component is still drawn in the
            // designer.
            if (e.Cancel) return;
            if (!(component.Enabled || component.IsDesigning)) return;

            var g = e.Graphics;
            var rect = component.GetPaintRectangle();
            // Margins are scaled by the zoom, so the background and the title both start inside
            // them.
            rect = StiComponentElementHelper.ConvertElementMargins(element, rect, component.Page.Zoom);

            if (e.DrawBorderFormatting)
                PaintBackground(component, g, rect);

            var zoom = component.Page.Zoom;

            // Only the height changes: the band keeps the margin rectangle's top, left and width,
            // and its height is the measured title height times the zoom.
            rect.Height = g.MeasureString(element.TitleText, element.TitleFont).Height * zoom;

            if (e.DrawBorderFormatting)
            {
                PaintTitleBackground(component, g, rect);
            }

            if (e.DrawBorderFormatting)
            {
                PaintTitleText(component, g, rect);
            }
        }

        public static void PaintTitleBackground(StiComponent component, System.Drawing.Graphics g, RectangleD rect)
        {
            var element = component as IStiComponentElement;

            // A solid title brush with alpha 0 is swapped for white at alpha 150, and any other
            // brush fills the band unchanged.
            if (element.TitleBrush is StiSolidBrush && ((StiSolidBrush)element.TitleBrush).Color.A == 0)
            {
                var tagColor = System.Drawing.Color.FromArgb(150, System.Drawing.Color.White);
                StiDrawing.FillRectangle(g, tagColor, rect.Left, rect.Top, rect.Width, rect.Height);
            }
            else {
                StiDrawing.FillRectangle(g, element.TitleBrush, rect);
            }
        }

        public static void PaintTitleText(StiComponent component, System.Drawing.Graphics g, RectangleD rect)
        {
            var element = component as IStiComponentElement;
            string text = element.TitleText;

            if (!String.IsNullOrEmpty(text))
            {
                double textSize = element.TitleFont.Size * component.Page.Zoom;

                // For example, an 8 pt font at zoom 0.1 gives 0.8, so with tiny-text optimization
                // on, a half-transparent block in the text colour replaces the glyphs.
                if (textSize < 1 && StiOptions.Engine.TinyTextOptimization)
                {
                    StiSolidBrush brush = new StiSolidBrush(System.Drawing.Color.FromArgb(128, StiBrush.ToColor(element.TitleTextBrush)));
                    StiDrawing.FillRectangle(g, brush, rect);
                }
                else
                {
                    StiTypographicTextRender.DrawString(
                        g,
                        rect,
                        text,
                        component,
                        element.TitleFont,
                        element.TitleTextBrush,
                        element.TitleTextOptions,
                        element.TitleHorAlignment,
                        element.TitleVertAlignment);
                }
            }
        }

        public static void PaintBackground(StiComponent component, System.Drawing.Graphics g, RectangleD rect)
        {
            var element = component as IStiComponentElement;
            // This applies the same alpha-0 substitution as the title band, but to the whole
            // margin rectangle.
            if (element.ElementBrush is StiSolidBrush && ((StiSolidBrush)element.ElementBrush).Color.A == 0)
            {
                var color = System.Drawing.Color.FromArgb(150, System.Drawing.Color.White);
                StiDrawing.FillRectangle(g, color, rect.Left, rect.Top, rect.Width, rect.Height);
            }
            else {
                StiDrawing.FillRectangle(g, element.ElementBrush, rect);
            }
        }
    }
}
