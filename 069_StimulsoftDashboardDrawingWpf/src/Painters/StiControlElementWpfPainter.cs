using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    /// <summary>
    /// The base of the WPF painters of the control elements (combo box, tree view, date picker, number box, button):
    /// the font and the colors of the element's control style (its own colors first), the text of a value in the
    /// element's text format and the drop-down button at the right end of a box (the WPF side of 016's
    /// StiControlElementGdiPainter).
    /// </summary>
    public abstract class StiControlElementWpfPainter : StiElementWpfPainter
    {
        #region Methods
        protected Font GetFont(IStiElement element)
        {
            return StiDashboardStyleHelper.GetFont(element);
        }

        protected System.Drawing.Color GetForeColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetForeColor(element, StiDashboardStyleHelper.GetControlStyle(element).ForeColor);
        }

        protected System.Drawing.Color GetBackColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetBackColor(element, StiDashboardStyleHelper.GetControlStyle(element).BackColor);
        }

        protected System.Drawing.Color GetSelectedForeColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).SelectedForeColor;
        }

        protected System.Drawing.Color GetSelectedBackColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).SelectedBackColor;
        }

        protected System.Drawing.Color GetSeparatorColor(IStiElement element)
        {
            return StiDashboardStyleHelper.GetControlStyle(element).SeparatorColor;
        }

        protected System.Drawing.Color GetGlyphColor(IStiControlElement element)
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
        protected void PaintButton(DrawingContext dc, RectangleF rect, IStiElement element, float scale)
        {
            var size = System.Math.Min(rect.Height, 24 * scale);
            var button = new RectangleF(rect.Right - size, rect.Y + (rect.Height - size) / 2, size, size);

            var arrow = 4 * scale;
            var centerX = button.X + button.Width / 2;
            var centerY = button.Y + button.Height / 2;

            var figure = new PathFigure { StartPoint = new System.Windows.Point(centerX - arrow, centerY - arrow / 2), IsClosed = true };
            figure.Segments.Add(new LineSegment(new System.Windows.Point(centerX + arrow, centerY - arrow / 2), false));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(centerX, centerY + arrow / 2), false));

            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);

            var color = GetGlyphColor(element as IStiControlElement);
            dc.DrawGeometry(new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B)), null, geometry);
        }
        #endregion
    }
}
