using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Controls
{
    /// <summary>
    /// One painted cell of the pivot grid on the container's canvas: it stands at the cell's rectangle
    /// and shows the drawing that the cell paints into it (StiPivotTableCell.Paint).
    /// </summary>
    public class StiWpfPivotTableCellControl : FrameworkElement
    {
        #region Properties
        /// <summary>
        /// The drawing of the cell, from the control's top-left corner.
        /// </summary>
        internal DrawingGroup Drawing { get; } = new DrawingGroup();
        #endregion

        #region Methods
        /// <summary>
        /// Places the control at the rectangle of the cell (grid coordinates) on the canvas; the
        /// cell's drawing is clipped to it.
        /// </summary>
        public void Init(StiPivotTableContainer container, StiPivotTableCell cell, StiPivotElementStyle style, System.Drawing.Rectangle rect)
        {
            Canvas.SetLeft(this, rect.X);
            Canvas.SetTop(this, rect.Y);

            this.Width = rect.Width;
            this.Height = rect.Height;
            this.ClipToBounds = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawDrawing(this.Drawing);
        }
        #endregion
    }
}
