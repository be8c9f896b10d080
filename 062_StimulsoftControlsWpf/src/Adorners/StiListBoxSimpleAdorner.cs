using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.Adorners
{
    /// <summary>
    /// Marks where a dragged item of a list would be dropped: a line across the list at the offset
    /// that SetOffsets gives.
    /// </summary>
    public class StiListBoxSimpleAdorner : Adorner
    {
        #region Fields
        private double offset = -1;
        private static readonly Pen pen = new Pen(Brushes.DimGray, 2);
        #endregion

        #region Methods
        public void SetOffsets(double offset)
        {
            this.offset = offset;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (offset < 0)
                return;

            var width = ((FrameworkElement)AdornedElement).ActualWidth;
            drawingContext.DrawLine(pen, new Point(0, offset), new Point(width, offset));
        }
        #endregion

        public StiListBoxSimpleAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }
    }
}
