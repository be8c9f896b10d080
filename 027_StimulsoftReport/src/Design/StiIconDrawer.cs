/*
 * Draws a close glyph, an X of two diagonal lines in the check border color, onto a transparent
 * bitmap scaled for the UI; the caller owns the returned Bitmap.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Base.Design;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Design
{
    public static class StiIconDrawer
    {
        public static Image GetCloseImage(int size = 16)
        {
            var image = new Bitmap(StiScaleUI.I(size), StiScaleUI.I(size));

            var borderColor = StiUX.CheckBorder;

            using (var gr = Graphics.FromImage(image))
            using (Pen pen4 = new Pen(borderColor, StiScaleUI.I3))
            {
                gr.Clear(Color.Transparent);

                var center = image.Width / 2;
                var centerHeight = image.Height / 2;
                // Half the length of each stroke. For size 16, (int)(16 * 0.35) is 5 before
                // scaling, so the lines run from 5 scaled pixels before the center to 5 after it
                // on both axes.
                var coord = StiScaleUI.I((int)(size * 0.35f));

                gr.DrawLine(pen4, center - coord, centerHeight - coord, center + coord, centerHeight + coord);
                gr.DrawLine(pen4, center + coord, centerHeight - coord, center - coord, centerHeight + coord);
            }

            return image;
        }
    }
}
