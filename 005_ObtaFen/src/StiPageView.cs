/*
 * Holds the drag and selection state of the designer's page view and turns the screen cursor into
 * page coordinates. The constructor subscribes to the designer's ZoomChanged event so the view
 * reapplies its zoom, and Dispose is the matching release. GetCurrentCursorPos and GetShiftVector
 * share one conversion: the screen point is mapped into the page visual, then into page units,
 * then the page margins are removed. The first method snaps that point to the grid when
 * AlignToGrid is on; the second returns what snapping would remove.
 */
using Stimulsoft.Base.Drawing;
using ObtaFen.Designer;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObtaFen
{
    public sealed class StiPageView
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

        /// <summary>
        /// Clears the static component fields of the drag-drop helper rather than this instance's
        /// own DraggingComponent fields. It also drops the page offset and returns the select tool
        /// to no action.
        /// </summary>
        public void ResetDragging()
        {
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent = null;
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingLabelComponent = null;
            Designer.GetCurrentPageViewPage().OffsetRectangle = RectangleD.Empty;
            Designer.SelectToolService.Action = StiAction.None;
            Designer.SelectToolService.IsDragDropComponent = false;
            Designer.Report.Info.IsComponentsMoving = false;
        }

        public Point GetCurrentCursorPos()
        {
            // The cursor is read from the WinForms screen position and mapped into the page
            // visual's coordinates. Subtracting the margins afterwards makes (0,0) the corner of
            // the page margins.
            var pos = ((Visual)Designer.PageViewControl.PageVisual).PointFromScreen(new Point(
                System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
            var page = Designer.Report.GetCurrentPage();
            var gridSize = page.GridSize;
            var unit = page.Unit;
            var x = unit.ConvertFromHInches(pos.X) - page.Margins.Left;
            var y = unit.ConvertFromHInches(pos.Y) - page.Margins.Top;

            if (Designer.Report.Info.AlignToGrid)
            {
                // Snaps to the nearest grid line, and Math.Round by default sends exact halves to
                // the even value. With a grid of 0.2 and x = 1.37: 1.37 / 0.2 = 6.85, which rounds
                // to 7, giving 1.4.
                x = Math.Round(x / gridSize) * gridSize;
                y = Math.Round(y / gridSize) * gridSize;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Gets value which user will need to add to selected component positions after dragdrop something
        /// with align to grid.
        /// </summary>
        public Vector GetShiftVector()
        {
            var pos = ((Visual)Designer.PageViewControl.PageVisual).PointFromScreen(new Point(
                System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
            var page = Designer.Report.GetCurrentPage();
            var gridSize = page.GridSize;
            var unit = page.Unit;
            var x = unit.ConvertFromHInches(pos.X) - page.Margins.Left;
            var y = unit.ConvertFromHInches(pos.Y) - page.Margins.Top;
            // The remainder is taken whether or not AlignToGrid is on, and it can be negative.
            // With x = 1.37 and a grid of 0.2, it is 1.37 − 1.4 = −0.03, which is then converted
            // back with ConvertToHInches.
            var xa = x - Math.Round(x / gridSize) * gridSize;
            var ya = y - Math.Round(y / gridSize) * gridSize;

            return new Vector(unit.ConvertToHInches(xa), unit.ConvertToHInches(ya));
        }

        /// <summary>
        /// Detaches the ZoomChanged subscription made in the constructor and drops the references.
        /// </summary>
        public void Dispose()
        {
            if (Designer != null)
                Designer.ZoomChanged -= OnZoomChanged;

            Designer = null;
            DraggingComponent = null;
            DraggingLabelComponent = null;
        }

        #region Methods.Events.EventHandler
        private void OnZoomChanged(object sender, EventArgs e)
        {
            Designer?.PageViewControl?.View.SetZoom();
        }
        #endregion

        public StiPageView(StiDesignerControl designer)
        {
            Designer = designer;

            // While this subscription stays attached, the designer keeps this view reachable
            // through the handler until Dispose removes it.
            Designer.ZoomChanged += OnZoomChanged;
        }
    }
}
