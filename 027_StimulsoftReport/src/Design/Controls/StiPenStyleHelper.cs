using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// Draws the list of pen styles of the pen style button's drop-down: one row a value of
    /// StiPenStyle (in the order of Enum.GetValues), a line sample and the localized name.
    /// </summary>
    public static class StiPenStyleHelper
    {
        private static string GetName(StiPenStyle style)
        {
            var name = style.ToString();
            return StiLocalization.Get("PropertyEnum", "StiPenStyle" + name);
        }

        /// <summary>
        /// The width the list needs: the widest name and the 60 scaled pixels of the sample.
        /// </summary>
        public static int GetMaxWidthOfPenStyles(Graphics g, Font font)
        {
            var maxWidth = 0;
            foreach (StiPenStyle style in Enum.GetValues(typeof(StiPenStyle)))
                maxWidth = Math.Max(maxWidth, (int)g.MeasureString(GetName(style), font).Width);

            return maxWidth + (int)Math.Ceiling(60 * StiScaleUI.X);
        }

        /// <summary>
        /// Draws the row of e.Index in the colors of its state (selected or not).
        /// </summary>
        public static void DrawPenStyle(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;

            var g = e.Graphics;
            var r = e.Bounds;
            var style = (StiPenStyle)Enum.GetValues(typeof(StiPenStyle)).GetValue(e.Index);

            e.DrawBackground();

            using (var pen = new Pen(e.ForeColor, 2))
            {
                pen.DashStyle = StiPenUtils.GetPenStyle(style);
                var y = r.Top + r.Height / 2;
                if (style == StiPenStyle.Double)
                {
                    pen.Width = StiScaleUI.I1;
                    g.DrawLine(pen, r.X + StiScaleUI.I2, y - StiScaleUI.I1, r.X + StiScaleUI.I(54), y - StiScaleUI.I1);
                    g.DrawLine(pen, r.X + StiScaleUI.I2, y + StiScaleUI.I1, r.X + StiScaleUI.I(54), y + StiScaleUI.I1);
                }
                else if (style != StiPenStyle.None)
                {
                    g.DrawLine(pen, r.X + StiScaleUI.I2, y, r.X + StiScaleUI.I(54), y);
                }
            }

            using (var font = new Font("Arial", 8))
            using (var brush = new SolidBrush(e.ForeColor))
            using (var sf = new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap, Trimming = StringTrimming.EllipsisWord })
            {
                var rect = new Rectangle(r.X + StiScaleUI.I(55), r.Top, Math.Max(0, r.Width - StiScaleUI.I(55)), r.Height);
                g.DrawString(GetName(style), font, brush, rect, sf);
            }
        }
    }
}
