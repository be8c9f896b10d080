/*
 * Holds drag and selection state for one designer page view and converts the screen cursor into
 * page coordinates. The constructor subscribes to the designer's ZoomChanged event. Dispose
 * removes that handler and clears the references, so it should run before the view is dropped.
 * Both GetCurrentCursorPos and GetShiftVector map the cursor onto the page visual, convert it with
 * the page unit and subtract the margins. They differ in what comes next: the first returns the
 * position, snapped only when the report aligns to grid. The second always rounds to the grid and
 * returns the leftover offset.
 */
#region Usings

using System.Windows;
using System.Windows.Threading;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;

#endregion

namespace ObtaFen
{
    /// <summary>
    ///     Class describes a view of a report page.
    /// </summary>        
    public sealed class StiCloudPageView
    {
        #region Fields

        public StiDesignerControl Designer;
        public StiComponent DraggingComponent;
        public StiComponent DraggingLabelComponent;
        public Point StartPos;
        public Point LastPos;
        public Rect SelectedRectangle;
        public bool IsDrawSelection;
        public bool IsAlignSelection = true;

        #endregion

        #region Methods

        public void ResetDragging()
        {
            // This clears the shared static drag state on StiWpfDesignerDragDrop, not this
            // instance's fields of the same names.
            StiWpfDesignerDragDrop.DraggingComponent = null;
            StiWpfDesignerDragDrop.DraggingLabelComponent = null;
            this.Designer.GetCurrentPageViewPage().OffsetRectangle = RectangleD.Empty;
            this.Designer.SelectToolService.Action = StiAction.None;
            this.Designer.SelectToolService.IsDragDropComponent = false;
            this.Designer.Report.Info.IsComponentsMoving = false;
        }

        public Point GetCurrentCursorPos()
        {
            // Cursor.Position is in screen coordinates, and PointFromScreen turns it into
            // coordinates local to the page visual.
            var pt = this.Designer.PageViewControl.PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

            var page = this.Designer.Report.GetCurrentPage();
            var gridSize = page.GridSize;
            var unit = page.Unit;

            var left = unit.ConvertFromHInches(pt.X) - page.Margins.Left;
            var top = unit.ConvertFromHInches(pt.Y) - page.Margins.Top;

            if (this.Designer.Report.Info.AlignToGrid)
            {
                // Rounding gives the nearest grid line. With a grid of 0.5 and a left of 1.3, 1.3
                // / 0.5 = 2.6 rounds to 3, giving 1.5. Math.Round rounds exact halves to the even
                // integer.
                left = System.Math.Round(left / gridSize) * gridSize;
                top = System.Math.Round(top / gridSize) * gridSize;
            }

            return new Point(left, top);
        }

        public Vector GetShiftVector()
        {
            var pt = this.Designer.PageViewControl.PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

            var page = this.Designer.Report.GetCurrentPage();
            var gridSize = page.GridSize;
            var unit = page.Unit;

            var left = unit.ConvertFromHInches(pt.X) - page.Margins.Left;
            var top = unit.ConvertFromHInches(pt.Y) - page.Margins.Top;

            // Here the value is always snapped, whatever the AlignToGrid setting.
            var alignedLeft = System.Math.Round(left / gridSize) * gridSize;
            var alignedTop = System.Math.Round(top / gridSize) * gridSize;

            // The difference is the signed distance from the nearest grid line. With left 1.3 and
            // aligned 1.5 it is -0.2, converted back with ConvertToHInches.
            double differenceX = left - alignedLeft;
            double differenceY = top - alignedTop;

            return new Vector(unit.ConvertToHInches(differenceX), unit.ConvertToHInches(differenceY));
        }

        public void Dispose()
        {
            if (this.Designer != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler the constructor added.
                this.Designer.ZoomChanged -= new System.EventHandler(OnZoomChanged);
            }

            this.Designer = null;
            this.DraggingComponent = null;
            this.DraggingLabelComponent = null;
        }

        #endregion

        #region Methods.Events

        /// <summary>
        /// Occurs when page view is zoomed.
        /// </summary>
        private void OnZoomChanged(object sender, System.EventArgs e)
        {
            // The page view control can be null, and then zooming has nothing to update.
            if (this.Designer.PageViewControl != null)
            {
                this.Designer.PageViewControl.View.SetZoom();
            }
        }

        #endregion

        #region Methods.Constructor

        /// <summary>
        ///     Initializes a new instance of the StiCloudPageView class.
        /// </summary>        
        public StiCloudPageView(StiDesignerControl designer)
        {
            this.Designer = designer;
            this.Designer.ZoomChanged += new System.EventHandler(OnZoomChanged);
        }

        #endregion
    }
}
