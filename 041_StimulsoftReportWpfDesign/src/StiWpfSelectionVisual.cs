using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The rectangle the select and create tools draw while the mouse is dragged (the page view's
    /// SelectedRectangle places it): a dashed frame over a light fill.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfSelectionVisual : StiWpfSelectionObjectVisual
    {
        private static readonly Brush fill = new SolidColorBrush(Color.FromArgb(40, 51, 153, 255));
        private static readonly Pen pen = new Pen(new SolidColorBrush(Color.FromRgb(51, 153, 255)), 1) { DashStyle = DashStyles.Dash };

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            dc.DrawRectangle(fill, pen, rect);
        }
    }
}
