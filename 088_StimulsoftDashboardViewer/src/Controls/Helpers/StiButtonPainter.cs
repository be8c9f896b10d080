/*
 * Draws a downward chevron with a 2-pixel pen in the hot or normal color, centered on the given
 * rectangle. The path runs down the left leg, diagonally to the point below the center, and back
 * up the right leg. All of its points are measured from the center with the scaled StiScaleUI
 * offsets.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    public static class StiButtonPainter
    {
        public static void DrawButton(Graphics g, Rectangle rect, bool isHot, Color normalColor, Color hotColor)
        {
            var centerX = rect.X + rect.Width / 2;
            var centerY = rect.Y + rect.Height / 2;

            using (var path = new GraphicsPath())
            {
                var i1 = StiScaleUI.I1;
                var i2 = StiScaleUI.I2;
                var i3 = StiScaleUI.I3;

                path.AddLine(centerX - i3, centerY - i2, centerX - i3, centerY - i1);
                path.AddLine(centerX - i3, centerY - i1, centerX, centerY + i2);
                path.AddLine(centerX, centerY + i2, centerX + i3, centerY - i1);
                path.AddLine(centerX + i3, centerY - i1, centerX + i3, centerY - i2);

                using (var pen = new Pen(isHot ? hotColor : normalColor, 2F))
                {
                    pen.StartCap = LineCap.Flat;
                    pen.EndCap = LineCap.Flat;

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // Clips to a box that starts at the chevron's top-left point, with the I7 and
                    // I6 sizes, so the anti-aliased strokes stay inside that area.
                    g.SetClip(new Rectangle(centerX - i3, centerY - i2, StiScaleUI.I7, StiScaleUI.I6));
                    g.DrawPath(pen, path);
                    g.ResetClip();
                }
            }
        }
    }
}
