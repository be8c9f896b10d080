using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Cursor = System.Windows.Forms.Cursor;

namespace ObtaFen.Tools
{
    /// <summary>
    /// Resizes a table or one of its cells while the select tool drags an edge: the cells' places, the
    /// cursor and the selected rectangle are kept when the drag starts; each mouse move then moves the
    /// dragged edge by the cursor's offset. A cell edge that other cells share moves with them (with Alt
    /// only the cell itself changes); a table edge scales the cells of its columns or rows.
    /// </summary>
    public sealed class StiTableHelperV2
    {
        #region Fields
        private readonly StiDesignerControl designer;
        private readonly bool altKeyMode;
        private readonly Dictionary<StiComponent, RectangleD> savedLocations = new Dictionary<StiComponent, RectangleD>();
        private RectangleD savedTableRect;
        private RectangleD savedSelectedRect;
        private System.Drawing.Point savedScreenCursor;
        private System.Drawing.Point savedPageCursor;
        private Stimulsoft.Report.Components.Table.StiTable table;
        #endregion

        #region Properties
        public Stimulsoft.Report.Components.Table.StiTable SelectedTable { get; set; }

        public object SelectedCell { get; set; }
        #endregion

        #region Methods
        public void SaveComponentsLocation(Stimulsoft.Report.Components.Table.StiTable table)
        {
            this.table = table;
            this.savedLocations.Clear();
            if (table == null) return;

            this.savedTableRect = table.ClientRectangle;
            foreach (StiComponent cell in table.Components)
            {
                this.savedLocations[cell] = cell.ClientRectangle;
            }
        }

        public void SaveCursorLocation(int x, int y)
        {
            this.savedPageCursor = new System.Drawing.Point(x, y);
            this.savedScreenCursor = Cursor.Position;
        }

        public void SaveSelectedRectangle()
        {
            this.savedSelectedRect = SelectedCell is StiComponent cell ? cell.ClientRectangle : this.savedTableRect;
        }

        /// <summary>Moves the dragged edge of the selected cell, and the shared edges of the cells beside it.</summary>
        public void ProcessResizeCell()
        {
            var cell = SelectedCell as StiComponent;
            if (cell == null || this.table == null) return;

            GetOffset(out var dx, out var dy);
            GetEdges(out var left, out var right, out var top, out var bottom);

            var old = this.savedSelectedRect;
            foreach (var pair in this.savedLocations)
            {
                var comp = pair.Key;
                if (this.altKeyMode && comp != cell) continue;

                var rect = pair.Value;
                if (right)
                {
                    if (Same(rect.Right, old.Right) && (comp == cell || Overlaps(rect.Top, rect.Bottom, old.Top, old.Bottom) || !this.altKeyMode)) rect.Width += dx;
                    else if (Same(rect.Left, old.Right)) { rect.X += dx; rect.Width -= dx; }
                }
                if (left)
                {
                    if (Same(rect.Left, old.Left)) { rect.X += dx; rect.Width -= dx; }
                    else if (Same(rect.Right, old.Left)) rect.Width += dx;
                }
                if (bottom)
                {
                    if (Same(rect.Bottom, old.Bottom)) rect.Height += dy;
                    else if (Same(rect.Top, old.Bottom)) { rect.Y += dy; rect.Height -= dy; }
                }
                if (top)
                {
                    if (Same(rect.Top, old.Top)) { rect.Y += dy; rect.Height -= dy; }
                    else if (Same(rect.Bottom, old.Top)) rect.Height += dy;
                }

                if (rect.Width >= 0 && rect.Height >= 0) comp.ClientRectangle = rect;
            }
        }

        /// <summary>Scales the table's cells to its dragged width (changeWidth) and/or height (changeHeight).</summary>
        public void ProcessResizeTable(bool changeWidth, bool changeHeight)
        {
            if (this.table == null || this.savedTableRect.Width <= 0 || this.savedTableRect.Height <= 0) return;

            GetOffset(out var dx, out var dy);
            GetEdges(out var left, out var right, out var top, out var bottom);

            var newRect = this.savedTableRect;
            if (changeWidth)
            {
                if (left) { newRect.X += dx; newRect.Width -= dx; }
                else newRect.Width += dx;
            }
            if (changeHeight)
            {
                if (top) { newRect.Y += dy; newRect.Height -= dy; }
                else newRect.Height += dy;
            }
            if (newRect.Width <= 0 || newRect.Height <= 0) return;

            var kx = newRect.Width / this.savedTableRect.Width;
            var ky = newRect.Height / this.savedTableRect.Height;

            this.table.ClientRectangle = newRect;
            foreach (var pair in this.savedLocations)
            {
                var rect = pair.Value;
                pair.Key.ClientRectangle = new RectangleD(rect.X * kx, rect.Y * ky, rect.Width * kx, rect.Height * ky);
            }
        }

        private void GetOffset(out double dx, out double dy)
        {
            var zoom = this.designer.Report.Info.Zoom;
            var unit = this.designer.Report.Unit;
            var pos = Cursor.Position;
            dx = unit.ConvertFromHInches((pos.X - this.savedScreenCursor.X) / zoom);
            dy = unit.ConvertFromHInches((pos.Y - this.savedScreenCursor.Y) / zoom);
        }

        private void GetEdges(out bool left, out bool right, out bool top, out bool bottom)
        {
            var action = this.designer.SelectToolService?.Action.ToString() ?? string.Empty;
            left = action.Contains("Left");
            right = action.Contains("Right");
            top = action.Contains("Top");
            bottom = action.Contains("Bottom");
        }

        private static bool Same(double a, double b) => System.Math.Abs(a - b) < 0.001;

        private static bool Overlaps(double top1, double bottom1, double top2, double bottom2) => top1 < bottom2 && top2 < bottom1;
        #endregion

        public StiTableHelperV2(StiDesignerControl designer, bool altKeyMode)
        {
            this.designer = designer;
            this.altKeyMode = altKeyMode;
        }
    }
}
