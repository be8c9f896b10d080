/*
 * Paints a filter zone item: its background, darkened by 30 while hovered, then its single-line
 * text, cut with an ellipsis when too long, and a close cross near the right edge. DrawCross
 * places that cross inside the area GetCloseRect returns.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    public static class StiZonePainter
    {
        public static void DrawItemZone(Graphics g, string text, Font font, bool isHot, bool isHotClose, Color foreColor, Color backColor, Rectangle rect)
        {
            if (isHot)
            {
                backColor = StiColorUtils.Dark(backColor, 30);
            }

            StiDrawing.FillRectangle(g, backColor, rect);

            var flags = TextFormatFlags.SingleLine |
                            TextFormatFlags.Left |
                            TextFormatFlags.VerticalCenter |
                            TextFormatFlags.EndEllipsis;

            TextRenderer.DrawText(g, text, font, rect, foreColor, flags);
            DrawCross(g, rect, isHotClose, foreColor);
        }

        public static void DrawCross(Graphics g, Rectangle rect, bool isHot, Color foreColor)
        {
            var smooth = g.SmoothingMode;
            try
            {
                // The cross fills a square 8 scaled units wide at the left of the close area. It
                // is centered vertically and then raised by StiScaleUI.I1. Example: a height of 24
                // at factor 1 gives a top of rect.Y + 8 - I1.
                rect = GetCloseRect(rect);

                var size = (int)(8 * StiScaleUI.Factor);

                var crossRect = new Rectangle(rect.X,
                    rect.Y + (rect.Height - size) / 2 - StiScaleUI.I1,
                    size,
                    size);

                if (isHot)
                {
                    foreColor = StiColorUtils.Dark(foreColor, 35);
                }

                g.SmoothingMode = SmoothingMode.HighQuality;
                using (var pen = new Pen(foreColor, 2))
                {
                    g.DrawLine(pen, crossRect.X, crossRect.Y, crossRect.Right, crossRect.Bottom);
                    g.DrawLine(pen, crossRect.X, crossRect.Bottom, crossRect.Right, crossRect.Y);
                }
            }
            finally
            {
                // Restores the caller's smoothing mode even if drawing throws.
                g.SmoothingMode = smooth;
            }
        }

        public static Rectangle GetCloseRect(Rectangle rect)
        {
            // The close area is a column 8 scaled units wide that starts 13 units left of the
            // right edge. Example: at factor 1 with Right 200, it spans 187 to 195, leaving 5
            // pixels of margin.
            return new Rectangle(rect.Right - (int)(13 * StiScaleUI.Factor), rect.Y, (int)(8 * StiScaleUI.Factor), rect.Height);
        }
    }
}
