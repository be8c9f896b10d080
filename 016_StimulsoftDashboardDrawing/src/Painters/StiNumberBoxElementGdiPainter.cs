using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// Paints the number box: its value (the initial value of the element) in the element's text format
    /// with the up/down button at the right, or the two ends of its range side by side parted by a line.
    /// </summary>
    public class StiNumberBoxElementGdiPainter : StiControlElementGdiPainter
    {
        #region Methods
        /// <summary>
        /// The value as the number box's text format writes it.
        /// </summary>
        public static string FormatValue(StiNumberBoxElement element, decimal value)
        {
            var format = element?.TextFormat;
            return format != null ? format.Format(value) : value.ToString();
        }

        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());
            var state = g.Save();
            try
            {
                g.SetClip(rect.ToRectangleF());
                rect = ApplyCornerRadiusAndSetClip(g, rect, element);

                PaintNumberBox(g, rect.ToRectangleF(), (StiNumberBoxElement)element);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private void PaintNumberBox(Graphics g, RectangleF rect, StiNumberBoxElement element)
        {
            var scale = (float)StiElementScale.Factor(element);
            var value = StiNumberBoxHelper.GetInitialValue(element);

            if (value is DecimalRange range)
            {
                var half = rect.Width / 2;
                PaintValue(g, new RectangleF(rect.X, rect.Y, half, rect.Height), element, FormatValue(element, range.From), scale);
                PaintValue(g, new RectangleF(rect.X + half, rect.Y, half, rect.Height), element, FormatValue(element, range.To), scale);

                using (var pen = new Pen(GetSeparatorColor(element)))
                    g.DrawLine(pen, rect.X + half, rect.Y + rect.Height / 4, rect.X + half, rect.Bottom - rect.Height / 4);
            }
            else
            {
                // The value keeps clear of the button, a square of the box's height at its right end.
                var buttonSize = System.Math.Min(rect.Height, 24 * scale);
                var text = value is decimal number ? FormatValue(element, number) : null;
                PaintValue(g, new RectangleF(rect.X, rect.Y, rect.Width - buttonSize, rect.Height), element, text, scale);
                PaintButton(g, rect, element, scale, true);
            }
        }

        private void PaintValue(Graphics g, RectangleF rect, StiNumberBoxElement element, string text, float scale)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var font = GetFont(element);
            using (var f = StiFontUtils.ChangeFontSize(font, font.Size * scale))
            using (var brush = new SolidBrush(GetForeColor(element)))
            using (var sf = new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            {
                sf.Alignment = element.HorAlignment == StiHorAlignment.Center ? StringAlignment.Center
                    : element.HorAlignment == StiHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near;

                var textRect = new RectangleF(rect.X + 4 * scale, rect.Y, rect.Width - 8 * scale, rect.Height);
                g.DrawString(text, f, brush, textRect, sf);
            }
        }
        #endregion
    }
}
