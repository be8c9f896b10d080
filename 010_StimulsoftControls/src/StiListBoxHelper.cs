/*
 * Draws a list box frame: a plain rectangle when the radius is zero or less, otherwise an
 * antialiased rounded path that is thicker and inset when focused. The caller's smoothing and
 * pixel-offset settings are restored afterwards.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    public class StiListBoxHelper
    {
        public static void PaintBorder(Graphics g, Rectangle rect, Color color, bool isFocused, DashStyle dashStyle = DashStyle.Solid, float? radius = null)
        {
            // With no radius given, the default input-box corner radius minus one is used.
            if (!radius.HasValue)
                radius = StiUX.DefaultInputBoxCornerRadius - 1;

            if (radius <= 0)
            {
                // DrawRectangle covers Width+1 pixels, so shrinking keeps the outline inside rect:
                // a 100-wide rect draws x 0 to 99.
                rect.Width--;
                rect.Height--;

                using (var pen = new Pen(color))
                {
                    pen.DashStyle = dashStyle;

                    g.DrawRectangle(pen, rect);
                }
            }
            else
            {
                if (!isFocused)
                {
                    rect.Width--;
                    rect.Height--;
                }

                var smoothingMode = g.SmoothingMode;
                var pixelOffsetMode = g.PixelOffsetMode;

                try
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;

                    if (isFocused)
                    {
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        // The pen is centred on the path, so the inset is half the pen width:
                        // below scale 1.75 a 2-pixel pen with 1-pixel inset, otherwise 4 and 2.
                        var penWidth = StiScaleUI.Factor < 1.75 ? 1 : 2;
                        rect.Inflate(-penWidth, -penWidth);
                    }

                    using (var pen = new Pen(color))
                    using (var path = StiRoundedRectangleCreator.Create(rect, radius.Value))
                    {
                        pen.DashStyle = dashStyle;

                        if (isFocused)
                            pen.Width = StiScaleUI.Factor < 1.75 ? 2 : 4;

                        g.DrawPath(pen, path);
                    }
                }
                finally
                {
                    // Restored in finally so the caller's Graphics state survives a drawing
                    // exception.
                    g.PixelOffsetMode = pixelOffsetMode;
                    g.SmoothingMode = smoothingMode;
                }
            }
        }
    }
}
