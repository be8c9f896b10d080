/*
 * Holds the designer's page-view state (drag start and last points, selection rectangle, selection
 * flags) and maps the screen cursor into page coordinates. Cursor positions go through the current
 * tab's page visual, then XToPage/YToPage, then StiAlignValue.AlignToGrid with the current page's
 * GridSize. The constructor subscribes to the designer's ZoomChanged, so zoom is reapplied to the
 * selected tab's view. Dispose removes that handler. The cursor methods return zero when the
 * selected tab index is not below the report's page count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Cursor = System.Windows.Forms.Cursor;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.WpfDesign.Designer;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiWpfPageView
    {
        #region Properties
        public StiWpfDesignerControl Designer { get; private set; }

        public StiReport Report => this.Designer.Report;

        public Point StartPos { get; set; }

        public Point LastPos { get; set; }

        public Rect SelectedRectangle { get; set; }

        public bool IsDrawSelection { get; set; }

        public bool IsAlignSelection { get; set; } = true;

        #endregion

        #region Methods
        /// <summary>
        /// Clears the static drag-drop components, the current page's offset rectangle, the select
        /// tool's action and drag flag, and the report's moving flag, so the next mouse action does
        /// not start from a stale drag.
        /// </summary>
        public void ResetDragging()
        {
            StiWpfDesignerDragDrop.DraggingComponent = null;
            StiWpfDesignerDragDrop.DraggingLabelComponent = null;
            this.Designer.PageView.GetCurrentPageView().Page.OffsetRectangle = RectangleD.Empty;
            this.Designer.SelectTool.Action = StiAction.None;
            this.Designer.SelectTool.IsDragDropComponent = false;
            this.Designer.Report.Info.IsComponentsMoving = false;
        }

        /// <summary>
        /// Cursor.Position is a WinForms screen point. PointFromScreen converts it into the
        /// coordinate space of the current page's visual.
        /// </summary>
        private Point GetCursorPosition()
        {
            return this.Designer.PageView.GetCurrentPageView().PageVisual.PointFromScreen(
                new Point(Cursor.Position.X, Cursor.Position.Y));
        }

        /// <summary>
        /// The report's own AlignToGrid setting is passed as the flag, so whether the point is
        /// snapped follows that option. It returns (0,0) when the selected tab is not a report
        /// page.
        /// </summary>
        public Point GetCurrentCursorPos()
        {
            if (this.Designer.tabControlDesigner.SelectedIndex < this.Designer.Report.Pages.Count)
            {
                var point = GetCursorPosition();

                // The visual coordinates are truncated to int before XToPage/YToPage convert them
                // to page units.
                double x = this.Designer.XToPage((int)point.X);
                double y = this.Designer.YToPage((int)point.Y);

                x = StiAlignValue.AlignToGrid(x, this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);
                y = StiAlignValue.AlignToGrid(y, this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);

                return new Point(x, y);
            }
            return new Point(0, 0);
        }

        /// <summary>
        /// For each axis it subtracts the AlignToGrid result with the flag on from the result with
        /// the flag off. This measures how far the cursor's page point differs from its aligned
        /// point. The difference is then passed through the page unit's ConvertToHInches. It
        /// returns a zero vector when the selected tab is not a report page.
        /// </summary>
        internal Vector GetShiftVector()
        {
            if (this.Designer.tabControlDesigner.SelectedIndex < this.Designer.Report.Pages.Count)
            {
                var point = GetCursorPosition();

                double x = this.Designer.XToPage((int)point.X);
                double y = this.Designer.YToPage((int)point.Y);

                double xm = StiAlignValue.AlignToGrid(x, this.Designer.Report.GetCurrentPage().GridSize, false) -
                    StiAlignValue.AlignToGrid(x, this.Designer.Report.GetCurrentPage().GridSize, true);

                double ym = StiAlignValue.AlignToGrid(y, this.Designer.Report.GetCurrentPage().GridSize, false) -
                    StiAlignValue.AlignToGrid(y, this.Designer.Report.GetCurrentPage().GridSize, true);

                return new Vector(
                    this.Designer.Report.GetCurrentPage().Unit.ConvertToHInches(xm),
                    this.Designer.Report.GetCurrentPage().Unit.ConvertToHInches(ym));
            }
            return new Vector(0, 0);
        }

        /// <summary>
        /// It uses tab 0 when there is no report or when the selected index is beyond the page
        /// count. It returns null when the index is -1, when the tab control has no item at that
        /// index, or when the item's Body is not a StiWpfPageViewControl.
        /// </summary>
        public StiWpfPageViewControl GetCurrentPageView()
        {
            int selectedIndex = this.Designer.tabControlDesigner.SelectedIndex;
            if (this.Designer.Report == null)
                selectedIndex = 0;
            if (this.Designer.Report != null && selectedIndex >= this.Designer.Report.Pages.Count)
                selectedIndex = 0;

            if ((selectedIndex != -1) && (this.Designer.tabControlDesigner.Items.Count > selectedIndex))
            {
                var item = this.Designer.tabControlDesigner.Items[selectedIndex];
                return item.Body as StiWpfPageViewControl;
            }

            return null;
        }

        /// <summary>
        /// Detaches the ZoomChanged handler added in the constructor and drops the designer
        /// reference.
        /// </summary>
        public void Dispose()
        {
            if (this.Designer != null)
                this.Designer.ZoomChanged -= OnZoomChanged;

            this.Designer = null;
        }

        /// <summary>
        /// It reapplies zoom only when a report, a current page view and its view all exist. Each
        /// GetCurrentPageView call re-reads the selected tab.
        /// </summary>
        private void OnZoomChanged(object sender, EventArgs e)
        {
            if (this.Designer.Report != null && GetCurrentPageView() != null && GetCurrentPageView().view != null)
            {
                GetCurrentPageView().view.SetZoom();
            }
        }

        /// <summary>
        /// The subscription keeps this object referenced from the designer's event until Dispose is
        /// called.
        /// </summary>
        public StiWpfPageView(StiWpfDesignerControl designer)
        {
            this.Designer = designer;
            this.Designer.ZoomChanged += OnZoomChanged;
        }
        #endregion
    }
}
