using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Painters.PivotTable
{
    /// <summary>
    /// Holds the laid-out pivot grid for GDI+: rows of cells made from the cross-tab's cells, the widths and offsets of
    /// the columns, and the selected cell; it paints the cells through their fields' painters.
    /// </summary>
    public class StiPivotTableContainer
    {
        #region Properties
        internal List<StiPivotTableRow> Rows { get; set; } = new List<StiPivotTableRow>();

        internal List<StiPivotTableColumn> Columns { get; set; } = new List<StiPivotTableColumn>();

        internal int MaxRowLevel { get; set; }

        internal int MaxColLevel { get; set; }

        internal StiReport Report { get; set; }

        internal StiPivotTableCell SelectedCell { get; set; }

        internal StiPivotTableCell MouseEnterCell { get; set; }

        internal StiPivotTableElement PivotTable { get; set; }

        internal StiPainter Painter { get; set; }

        /// <summary>
        /// The control that shows the grid (none while the grid is only painted).
        /// </summary>
        public Control Control { get; set; }

        public int HeaderHeight { get; set; }

        public int HeaderWidth { get; set; }
        #endregion

        #region Events
        public event EventHandler<StiValueEventArgs> OpenLinkHandler;

        public event EventHandler<StiValueEventArgs> NewTab;

        public event EventHandler AfterSizeUpdate;

        /// <summary>
        /// Raised with the hovered cell as sender, or a null sender when the pointer leaves every cell.
        /// </summary>
        public event EventHandler<StiPivotTableElementTooltipEventArgs> TooltipHandler;
        #endregion

        #region Methods
        internal void OpenLink(StiValueEventArgs e) => OpenLinkHandler?.Invoke(this, e);

        internal void OpenNewTab(StiValueEventArgs e) => NewTab?.Invoke(this, e);

        /// <summary>
        /// Rebuilds the grid from the cross-tab's cells (Cells[column][row]); a cell covered by the span of another
        /// points to it as Parent, and the headers learn the cells under them (DependedCells) and their totals.
        /// </summary>
        public void MakeGrid(StiCross cross, StiPivotTableElement pivot)
        {
            Rows = new List<StiPivotTableRow>();
            Columns = new List<StiPivotTableColumn>();
            SelectedCell = null;
            PivotTable = pivot;
            Report = cross.Report ?? pivot.Report;
            Painter = StiPainter.GetPainter(typeof(StiText), StiGuiMode.Gdi);

            var cells = cross.Cells;
            foreach (var width in cross.Widths)
                Columns.Add(new StiPivotTableColumn(Math.Round((double)Report.Unit.ConvertToHInches(width))));

            if (cells != null && cells.Length > 0)
            {
                foreach (var height in cross.Heights)
                    Rows.Add(new StiPivotTableRow(this, Math.Round((double)Report.Unit.ConvertToHInches(height))));

                var owners = new Hashtable();
                var headers = new Hashtable();
                var children = new Hashtable();
                for (var column = 0; column < cells.Length; column++)
                for (var row = 0; row < cells[column].Length; row++)
                {
                    var cell = cells[column][row];
                    var control = new StiPivotTableCell(this)
                    {
                        RowSpan = cell.Height, ColSpan = cell.Width, Row = row, Column = column, Level = cell.Level,
                        Width = Columns[column].Width, Height = Rows[row].Height, ParentGuid = cell.ParentGuid, Text = cell.Text,
                        IsHeader = !cell.IsCrossSummary && !(cell.Field is StiCrossSummary)
                    };

                    if (cell.Field != null)
                    {
                        control.IsTotal = cell.Field is StiCrossTotal && cell.ParentCell == cell;
                        control.Field = (StiCrossField)cell.Field.Clone(false);
                        control.Field.Page = cell.Field.Page ?? pivot.Page;
                        control.Field.SetTextInternal(cell.Text);
                        control.Field.OriginalValue = cell.Value;
                    }

                    if (cell.ParentCell == cell)
                    {
                        owners[cell] = control;
                        if (!string.IsNullOrEmpty(cell.Guid))
                        {
                            headers[cell.Guid] = control;
                            control.IsColumn = cell.Field is StiCrossColumn;
                        }
                    }
                    else if (cell.ParentCell != null)
                        control.Parent = owners[cell.ParentCell] as StiPivotTableCell;

                    if (!string.IsNullOrEmpty(cell.ParentGuid) && cell.ParentCell == cell)
                    {
                        if (children[cell.ParentGuid] == null) children[cell.ParentGuid] = new List<StiPivotTableCell>();
                        ((List<StiPivotTableCell>)children[cell.ParentGuid]).Add(control);
                    }

                    Rows[row].Cells.Add(control);
                }

                foreach (string guid in headers.Keys)
                {
                    if (!(children[guid] is List<StiPivotTableCell> list)) continue;
                    var header = (StiPivotTableCell)headers[guid];
                    header.DependedCells = new List<StiPivotTableCell>();
                    foreach (var child in list)
                    {
                        if (child.IsTotal) header.TotalCell = child;
                        else header.DependedCells.Add(child);

                        if (header.IsColumn) MaxColLevel = Math.Max(MaxColLevel, child.Level);
                        else MaxRowLevel = Math.Max(MaxRowLevel, child.Level);
                    }
                    header.Opened = true;
                }
            }

            HeaderHeight = pivot.Columns.Count + (pivot.Rows.Count > 0 ? 1 : 0);
            HeaderWidth = (pivot.Rows.Count == 0 ? 1 : pivot.Rows.Count) + (pivot.Summaries.Count > 1 ? 1 : 0);
            UpdateSize();
        }

        /// <summary>
        /// Opened states of the headers by their text, kept over a rebuild of the grid.
        /// </summary>
        private Dictionary<string, bool> savedStates;

        public void Clear()
        {
            Rows = new List<StiPivotTableRow>();
            Columns = new List<StiPivotTableColumn>();
            SelectedCell = null;
            MouseEnterCell = null;
        }

        public void SaveState()
        {
            savedStates = new Dictionary<string, bool>();
            foreach (var cell in HeaderCells())
                savedStates[cell.Row + ":" + cell.Column + ":" + cell.Text] = cell.Opened;
        }

        public void RestoreState()
        {
            if (savedStates == null) return;
            foreach (var cell in HeaderCells())
            {
                if (savedStates.TryGetValue(cell.Row + ":" + cell.Column + ":" + cell.Text, out var opened) && opened != cell.Opened)
                    cell.ChangeTotal(opened, false);
            }
            savedStates = null;
            UpdateSize();
        }

        /// <summary>
        /// Opens or closes every header that has cells under it.
        /// </summary>
        public void ExpandCollapse(bool expand)
        {
            foreach (var cell in HeaderCells())
                cell.ChangeTotal(expand, false);
            UpdateSize();
        }

        private List<StiPivotTableCell> HeaderCells()
        {
            var list = new List<StiPivotTableCell>();
            foreach (var row in Rows)
                foreach (var cell in row.Cells)
                    if (cell.DependedCells != null && cell.TotalCell != null && cell.Parent == null) list.Add(cell);
            return list;
        }

        /// <summary>
        /// Follows Parent links up to the cell that owns the span; a null cell returns null.
        /// </summary>
        public StiPivotTableCell GetParent(StiPivotTableCell cell)
        {
            return cell?.Parent != null ? GetParent(cell.Parent) : cell;
        }

        /// <summary>
        /// Returns the neighbouring visible cell in the arrow's direction, or the same cell at the edge or before a header.
        /// </summary>
        public StiPivotTableCell FindSelectableCell(StiPivotTableCell cell, Keys key)
        {
            int column = cell.Column, row = cell.Row;
            int dx = key == Keys.Right ? 1 : key == Keys.Left ? -1 : 0;
            int dy = key == Keys.Down ? 1 : key == Keys.Up ? -1 : 0;
            if (dx == 0 && dy == 0) return cell;
            do { column += dx; row += dy; }
            while (column >= 0 && column < Columns.Count && row >= 0 && row < Rows.Count && !(Columns[column].Visible && Rows[row].Visible));

            if (column < 0 || column >= Columns.Count || row < 0 || row >= Rows.Count) return cell;
            var found = Rows[row].Cells[column];
            return found.IsHeader ? cell : found;
        }

        /// <summary>
        /// Sends enter, leave and move to the owning cell under the point (container coordinates), and raises
        /// TooltipHandler for it; leaving the grid clears MouseEnterCell.
        /// </summary>
        public void OnMouseMove(int x, int y)
        {
            StiPivotTableCell cell = null;
            for (var r = 0; r < Rows.Count && cell == null; r++)
            {
                var row = Rows[r];
                if (!row.Visible || y < row.Top || y > row.Top + row.Height) continue;
                for (var c = 0; c < Columns.Count && c < row.Cells.Count; c++)
                {
                    var column = Columns[c];
                    if (column.Visible && x >= column.Left && x <= column.Left + column.Width)
                    {
                        cell = GetParent(row.Cells[c]);
                        break;
                    }
                }
            }

            if (cell == MouseEnterCell) return;

            MouseEnterCell?.OnMouseLeave(EventArgs.Empty);
            MouseEnterCell = cell;
            MouseEnterCell?.OnMouseEnter(EventArgs.Empty);
            TooltipHandler?.Invoke(cell, new StiPivotTableElementTooltipEventArgs(new Point(x, y)));
        }

        /// <summary>
        /// Lays the visible columns and rows out one after another (a hidden one takes no room), then raises AfterSizeUpdate.
        /// </summary>
        public void UpdateSize()
        {
            UpdateWidthAndHeight();
            AfterSizeUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lays the visible columns and rows out one after another (a hidden one takes no room).
        /// </summary>
        public void UpdateWidthAndHeight()
        {
            double left = 0;
            foreach (var column in Columns)
            {
                column.Left = left;
                if (column.Visible) left += column.Width;
            }

            double top = 0;
            for (var index = 0; index < Rows.Count; index++)
            {
                Rows[index].Top = top;
                Rows[index].IsEven = index % 2 == 0;
                if (Rows[index].Visible) top += Rows[index].Height;
            }

            // The control of the grid takes the size of the grid inside the scrolled panel of the element's control,
            // which fills that control.
            if (Control != null)
            {
                Control.Size = new Size((int)left, (int)top);
                if (Control.Parent?.Parent != null)
                    Control.Parent.Bounds = Control.Parent.Parent.ClientRectangle;
            }

            Control?.Invalidate();
        }

        /// <summary>
        /// Paints the grid with the given style: all its cells when content is true (the control of the grid paints
        /// them), else the header cells only.
        /// </summary>
        public void GridPaint(PaintEventArgs e, StiPivotElementStyle style, int scrollLeft, int scrollTop,
            bool isDesigner = false, object tag = null, bool content = false)
        {
            foreach (var row in Rows)
            {
                if (!row.Visible) continue;
                foreach (var cell in row.Cells)
                {
                    if (!Columns[cell.Column].Visible || cell.Parent != null || !cell.IsHeader && !content) continue;
                    cell.Paint(e, cell.GetCellRect(0), isDesigner, style, content, scrollLeft, scrollTop);
                }
            }
        }

        /// <summary>
        /// Paints the cells of the visible columns and rows, scrolled by the given offsets.
        /// </summary>
        public void GridPaint(PaintEventArgs e, bool isDesigner, int scrollLeft = 0, int scrollTop = 0)
        {
            var style = StiDashboardStyleHelper.GetPivotTableStyle(PivotTable);
            foreach (var row in Rows)
            {
                if (!row.Visible) continue;
                foreach (var cell in row.Cells)
                {
                    if (!Columns[cell.Column].Visible || cell.Parent != null) continue;
                    cell.Paint(e, cell.GetCellRect(0), isDesigner, style, true, scrollLeft, scrollTop);
                }
            }
        }
        #endregion

        public StiPivotTableContainer(Control control, StiPivotTableElement pivot)
        {
            Control = control;
            PivotTable = pivot;
        }
    }
}
