using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// The base of the painters of the control elements (combo box, tree view, button...): the font and the colors of
    /// the element's control style (its own colors first), the text of a value in the element's text format and the
    /// drop-down button at the right end of a box.
    /// </summary>
    public abstract class StiControlElementGdiPainter : StiElementGdiPainter
    {
        #region Methods
        protected Font GetFont(IStiElement element)
        {
            return StiDashboardStyleHelper.GetFont(element);
        }

        protected Color GetForeColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetForeColor(element, StiDashboardStyleHelper.GetControlStyle(element).ForeColor);
        }

        protected Color GetBackColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetBackColor(element, StiDashboardStyleHelper.GetControlStyle(element).BackColor);
        }

        protected Color GetSelectedForeColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).SelectedForeColor;
        }

        protected Color GetSelectedBackColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).SelectedBackColor;
        }

        protected Color GetSeparatorColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).SeparatorColor;
        }

        protected Color GetGlyphColor(IStiControlElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).GlyphColor;
        }

        /// <summary>
        /// The value as the element's text format writes it; its plain text where the element has no format.
        /// </summary>
        protected string Format(IStiControlElement element, object value)
        {
            var format = (element as IStiTextFormat)?.TextFormat;
            return format != null ? format.Format(value) : value?.ToString();
        }

        /// <summary>
        /// Draws the button at the right end of the box: a square of the box's height (at most 24 points at the scale)
        /// with the down arrow of a drop-down list in the element's glyph color.
        /// </summary>
        protected void PaintButton(Graphics g, RectangleF rect, IStiElement element, float scale, bool isDropDown)
        {
            var size = System.Math.Min(rect.Height, 24 * scale);
            var button = new RectangleF(rect.Right - size, rect.Y + (rect.Height - size) / 2, size, size);

            var arrow = 4 * scale;
            var center = new PointF(button.X + button.Width / 2, button.Y + button.Height / 2);
            var points = isDropDown
                ? new[] { new PointF(center.X - arrow, center.Y - arrow / 2), new PointF(center.X + arrow, center.Y - arrow / 2), new PointF(center.X, center.Y + arrow / 2) }
                : new[] { new PointF(center.X - arrow / 2, center.Y - arrow), new PointF(center.X + arrow / 2, center.Y), new PointF(center.X - arrow / 2, center.Y + arrow) };

            var state = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var brush = new SolidBrush(GetGlyphColor(element as IStiControlElement)))
                g.FillPolygon(brush, points);
            g.SmoothingMode = state;
        }
        #endregion
    }
}
