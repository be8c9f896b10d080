using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// A horizontal dashed line that separates the items of a drop-down (the list inputs of the
    /// parameters).
    /// </summary>
    public class HorizontalDashedSeparator : Control
    {
        #region Methods
        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(0, 3);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = new Pen(Brushes.Gray, 1) { DashStyle = DashStyles.Dash };
            drawingContext.DrawLine(pen, new Point(0, 1.5), new Point(ActualWidth, 1.5));
        }
        #endregion
    }
}
