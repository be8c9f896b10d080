/*
 * Renders a pivot table grid on a canvas through a StiPivotTableContainer and moves the selected
 * cell with the keyboard. MakeGrid passes a new cross to the container and requests a repaint; the
 * container's size-update event also requests one. OnRender resolves the pivot style and has the
 * container paint the grid. OnKeyDown passes each key to MoveSelection, which changes the selected
 * cell and scrolls the owner's scroll viewer so that cell stays in view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Dashboard.Components.PivotTable;
using System.Windows.Input;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.PivotTable
{
    public class StiWpfPivotTableContainerControl : StiWpfBaseElementControl
    {
        public void MakeGrid(StiCross cross, StiPivotTableElement pivot)
        {
            this.container.MakeGrid(cross, pivot);
            InvalidateVisual();
        }

        private StiPivotTableContainer container;
        private StiWpfPivotTableElementControl? owner;

        private void MoveSelection(Key key)
        {
            // Without a selected cell, keys do nothing.
            if (this.container.SelectedCell == null)
                return;

            var notScroll = false;
            // If the container returns the same cell, there is no selectable neighbour in that
            // direction.
            var cell = this.container.FindSelectableCell(this.container.SelectedCell, key);

            if (!ReferenceEquals(cell, this.container.SelectedCell))
            {
                this.container.SelectedCell.IsSelected = false;
                this.container.SelectedCell = cell;
                this.container.SelectedCell.IsSelected = true;
            }
            else
            {
                // Marks an edge hit; Left or Up at an edge then scrolls to offset zero below.
                notScroll = true;
            }

            // Without an owner there is no scroll viewer, so only the selection changes.
            if (this.owner == null)
                return;

            var panel = GetPanel(this.owner);
            var cellBounds = this.container.SelectedCell.GetCellRect();

            // The visible area in content coordinates is the scroll offset plus the viewport,
            // minus the width or height of any visible scrollbar. For example, offsets (100, 0),
            // size 500x300 and a 17 px vertical bar give X from 100 to 583.
            var visibleRect = new System.Drawing.Rectangle(
                (int)panel.HorizontalOffset,
                (int)panel.VerticalOffset,
                (int)panel.ActualWidth - (panel.ComputedVerticalScrollBarVisibility == Visibility.Visible ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0),
                (int)panel.ActualHeight - (panel.ComputedHorizontalScrollBarVisibility == Visibility.Visible ? System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight : 0));

            if (cellBounds.Left < visibleRect.Left)
            {
                // Leaves a 10 px margin left of the cell. For example, offset 200 and cell left
                // 150 give 200 + 150 - 200 - 10 = 140.
                panel.ScrollToHorizontalOffset(panel.HorizontalOffset + cellBounds.Left - visibleRect.Left - 10);
            }
            else if (cellBounds.Right > visibleRect.Right)
            {
                // Puts the cell's right edge 10 px inside the view. For example, right 700 and
                // visible width 483 give offset 227. A cell wider than the view aligns its left
                // edge instead.
                if (visibleRect.Width > cellBounds.Width)
                    panel.ScrollToHorizontalOffset(cellBounds.Right - visibleRect.Width + 10);
                else
                    panel.ScrollToHorizontalOffset(cellBounds.Left);
            }
            else if (key == Key.Left && notScroll)
            {
                // Left pressed at the leftmost selectable cell scrolls fully to the left.
                panel.ScrollToHorizontalOffset(0);
            }

            // The vertical checks mirror the horizontal ones, using top, bottom and height with
            // the same 10 px margin.
            if (cellBounds.Top < visibleRect.Top)
            {
                panel.ScrollToVerticalOffset(panel.VerticalOffset + cellBounds.Top - visibleRect.Top - 10);
            }
            else if (cellBounds.Bottom > visibleRect.Bottom)
            {
                if (visibleRect.Height > cellBounds.Height)
                    panel.ScrollToVerticalOffset(cellBounds.Bottom - visibleRect.Height + 10);
                else
                    panel.ScrollToVerticalOffset(cellBounds.Top);
            }
            else if (key == Key.Up && notScroll)
            {
                panel.ScrollToVerticalOffset(0);
            }
        }

        /// <summary>
        /// Returns null for a null owner or when the owner's Child is not a ScrollViewer.
        /// </summary>
        private ScrollViewer GetPanel(StiWpfPivotTableElementControl control)
        {
            if (control == null)
                return null;

            return control.Child as ScrollViewer;
        }

        public void AfterSizeUpdate(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        #region Methods.Override
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // The style is resolved on every render, so style changes show on the next paint.
            var style = StiDashboardStyleHelper.GetPivotTableStyle(this.container.PivotTable as Report.Dashboard.IStiPivotTableElement)!;
            this.container.GridPaint(style, false);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            MoveSelection(e.Key);
        }
        #endregion

        #region Ctor

        public StiWpfPivotTableContainerControl(StiWpfDashboardViewerControl viewer, StiWpfPivotTableElementControl owner, StiPivotTableElement element) : base(viewer, element)
        {
            this.owner = owner;

            // The container draws its cells into this canvas.
            var root = new Canvas();
            Content = root;

            // Top-left alignment keeps the grid's origin fixed, which matches the cell coordinates
            // used for scrolling.
            VerticalContentAlignment = VerticalAlignment.Top;
            HorizontalContentAlignment = HorizontalAlignment.Left;

            this.container = new StiPivotTableContainer(this, root, element);
            // Size changes in the container trigger a repaint.
            this.container.AfterSizeUpdate += AfterSizeUpdate;
        }

        #endregion
    }
}
