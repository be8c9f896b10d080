/*
 * Draws a close glyph: two diagonal lines that cross at the centre of a transparent square bitmap,
 * scaled for the UI and drawn in the check border colour.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Report.Design.Helpers
{
    public static class StiIconDrawer
    {
        public static Image GetCloseImage(int size = 16)
        {
            var result = new Bitmap(
                StiScaleUI.I(size),
                StiScaleUI.I(size));

            var borderColor = StiUX.CheckBorder;

            using (var gr = Graphics.FromImage(result))
            using (var pen = new Pen(borderColor, StiScaleUI.I3))
            {
                gr.Clear(Color.Transparent);
                var center = result.Width / 2;
                var oldCenter = result.Height / 2;
                // Half the arm length is 35% of the unscaled size, truncated and then scaled. At
                // size 16 that is (int)5.6 = 5 before scaling, so at unit scale the lines run from
                // (3,3) to (13,13).
                var lin = StiScaleUI.I((int)(size * 0.35f));

                gr.DrawLine(pen, center - lin, oldCenter - lin, center + lin, oldCenter + lin);
                gr.DrawLine(pen, center + lin, oldCenter - lin, center - lin, oldCenter + lin);
            }

            return result;
        }
    }
}
