/*
 * Turns a computed cross-tab's cell matrix into a grid of rows, columns and cells for a WPF pivot
 * table, then sizes it, paints it on a canvas and tracks the mouse over it. MakeGrid reads the
 * cross cells column by column, links each spanned cell to the cell that owns the span, and links
 * each header to the cells that share its GUID. It then adjusts borders and calls UpdateSize.
 * UpdateSize widens columns so header text fits and recomputes every Left and Top offset.
 * GridPaint, OnMouseMove and FindSelectableCell rely on those offsets and visibility flags, so
 * they need MakeGrid to have run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Controls.Wpf;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Wpf;
using ContentAlignment = System.Drawing.ContentAlignment;
using Stimulsoft.Report.Components.TextFormats;
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Report.Engine;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Helpers;
using StiWysiwygTextRender = Stimulsoft.Report.Painters.StiTypographicTextRender;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable
{
    public class StiPivotTableContainer : IStiPivotGridContainer
    {
        #region Fields

        /// <summary>
        /// Set only by the constructor; GridPaint clears and refills its children on each paint
        /// that gets past its early checks.
        /// </summary>
        private Canvas canvas;

        #endregion

        #region Properties

        /// <summary>
        /// The span-owning cell currently under the pointer; OnMouseMove keeps it so that enter and
        /// leave fire once per change of cell, and sets it to null when the pointer leaves every
        /// visible cell.
        /// </summary>
        internal StiPivotTableCell MouseEnterCell { get; set; }

        /// <summary>
        /// Rebuilt by MakeGrid; each row holds one cell per column, so Rows[r].Cells[c] addresses
        /// the grid by row, then column.
        /// </summary>
        internal List<StiPivotTableRow> Rows { get; set; }

        /// <summary>
        /// One entry per element of cross.Widths, with widths in hundredths of an inch.
        /// </summary>
        internal List<StiPivotTableColumn> Columns { get; set; }

        /// <summary>
        /// Highest Level among the children of row headers; MakeGrid only raises it with Math.Max
        /// and never resets it.
        /// </summary>
        internal int MaxRowLevel { get; set; }

        /// <summary>
        /// Highest Level among the children of column headers; like MaxRowLevel, it is only ever
        /// raised.
        /// </summary>
        internal int MaxColLevel { get; set; }

        internal StiReport Report { get; set; }

        internal StiPivotTableCell SelectedCell { get; set; }

        internal StiPivotTableElement PivotTable { get; set; }

        internal StiPainter Painter { get; set; }

        public FrameworkElement Control { get; set; }

        /// <summary>
        /// Sum of the visible column widths in hundredths of an inch, set by UpdateWidthAndHeight.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Sum of the visible row heights in hundredths of an inch, set by UpdateWidthAndHeight.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Count of grid rows above the data area, computed in MakeGrid.
        /// </summary>
        public int HeaderHeight { get; set; }

        /// <summary>
        /// Count of grid columns left of the data area, computed in MakeGrid.
        /// </summary>
        public int HeaderWidth { get; set; }

        /// <summary>
        /// True when the pivot has summaries but no row or column fields; MakeGrid then skips all
        /// of its border changes.
        /// </summary>
        public bool OnlySummaries { get; set; }

        internal StiWpfPivotTableCellControl SelectedCellControl { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the grid state and builds one StiPivotTableCell per cross cell. It resolves span
        /// owners and header-to-child links through three hashtables, then runs two passes over the
        /// headers. It sets the header sizes and adjusts borders, and finishes with UpdateSize.
        /// </summary>
        public void MakeGrid(StiCross cross, StiPivotTableElement pivot)
        {
            this.Rows = new List<StiPivotTableRow>();
            this.Columns = new List<StiPivotTableColumn>();
            this.SelectedCell = null;
            this.PivotTable = pivot;
            // For example, a pivot with no row or column fields and one summary gives true, while
            // a single row field gives false.
            this.OnlySummaries = pivot.Rows.Count == 0 && pivot.Columns.Count == 0 && pivot.Summaries.Count > 0;

            var pivotStyle = StiDashboardStyleHelper.GetPivotTableStyle(pivot);

            var originalCells = cross.Cells;

            this.Report = cross.Report;
            // The zoom is reset to 1 before any sizes below are converted or measured.
            this.Report.Info.Zoom = 1;

            for (var index = 0; index < cross.Widths.Length; index++)
            {
                // Converts each width from report units to hundredths of an inch and rounds it;
                // for example, 2.54 in a centimetre report gives 100.
                this.Columns.Add(new StiPivotTableColumn((int)Math.Round(this.Report.Unit.ConvertToHInches(cross.Widths[index]))));
            }

            // cells maps each span-owning StiCell to its control, parentes maps a header's GUID to
            // its control, and childs maps a parent GUID to the controls under it.
            var cells = new Hashtable();
            var parentes = new Hashtable();
            var childs = new Hashtable();

            // Holds the first page found on any cloned field; it is lent to later clones that have
            // no page.
            StiPage page = null;

            // cross.Cells is indexed [column][row]. When it is empty, no rows or cells are
            // created.
            if (originalCells.Length > 0)
            {
                // The row count is taken from the first column's length, and each height is
                // converted from cross.Heights in the same way as the widths.
                for (var index = 0; index < originalCells[0].Length; index++)
                {
                    this.Rows.Add(new StiPivotTableRow(this, (int)Math.Round(this.Report.Unit.ConvertToHInches(cross.Heights[index]))));
                }

                for (var columnIndex = 0; columnIndex < originalCells.Length; columnIndex++)
                {
                    var columnCells = originalCells[columnIndex];

                    for (var rowIndex = 0; rowIndex < columnCells.Length; rowIndex++)
                    {
                        var cellControl = new StiPivotTableCell(this);
                        var cell = columnCells[rowIndex];

                        cellControl.RowSpan = cell.Height;
                        cellControl.ColSpan = cell.Width;

                        cellControl.Width = this.Columns[columnIndex].Width;
                        cellControl.Height = this.Rows[rowIndex].Height;

                        cellControl.Row = rowIndex;
                        cellControl.Column = columnIndex;
                        cellControl.Level = cell.Level;

                        // Summary cells, and row or column totals with no GUID, count as data;
                        // every other cell, including a total that has a GUID, is a header.
                        cellControl.IsHeader = !cell.IsCrossSummary &&
                                               !(cell.Field is StiCrossSummary) &&
                                               !((cell.Field is StiCrossRowTotal || cell.Field is StiCrossColumnTotal) && cell.Guid == null);

                        // Data cells get a full box border in the style's line color here; the
                        // data-area pass further down trims the sides again.
                        if (!cellControl.IsHeader && !OnlySummaries)
                        {
                            ((StiText)cell.Field).Border = new StiBorder(
                                StiBorderSides.Top | StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Bottom,
                                pivotStyle.LineColor,
                                1,
                                StiPenStyle.Solid);
                        }

                        if (cell.Field != null)
                        {
                            // Only the owning cell of a total span is marked IsTotal; the cells it
                            // covers are not.
                            cellControl.IsTotal = cell.Field is StiCrossTotal && cell.ParentCell == cell;
                            // The control works on a detached clone of the field, whose text is
                            // replaced with the cell's computed text.
                            cellControl.Field = (StiCrossField)cell.Field.Clone(false);
                            cellControl.Field.Parent = null;
                            cellControl.Field.SetTextInternal(cell.Text);

                            if (page == null && cellControl.Field.Page != null)
                                page = cellControl.Field.Page;

                            if (cellControl.Field.Page == null)
                                cellControl.Field.Page = page;
                        }

                        // A cell whose ParentCell is itself owns its span. A covered cell looks up
                        // its owner's control in cells, so the owner must have been visited
                        // earlier in this column-then-row order; otherwise the as-cast yields
                        // null.
                        if (cell.ParentCell == cell)
                        {
                            cells.Add(cell, cellControl);
                            // Only span owners with a GUID act as headers: they are registered for
                            // child linking and get their text measured for the width check in
                            // UpdateSize.
                            if (!string.IsNullOrEmpty(cell.Guid))
                            {
                                parentes.Add(cell.Guid, cellControl);
                                cellControl.IsColumn = cell.Field is StiCrossColumn;
                                cellControl.MinimalTextSize = this.GetCellSize(cell);
                            }
                        }
                        else if (cell.ParentCell != null)
                            cellControl.Parent = cells[cell.ParentCell] as StiPivotTableCell;

                        if (!string.IsNullOrEmpty(cell.ParentGuid))
                        {
                            // A total cell is registered as a child only when it owns its span, so
                            // a spanned total is listed once under its parent GUID.
                            if (!(cell.Field is StiCrossTotal) || cell.ParentCell == cell)
                            {
                                if (childs[cell.ParentGuid] == null)
                                    childs.Add(cell.ParentGuid, new List<StiPivotTableCell>());

                                (childs[cell.ParentGuid] as List<StiPivotTableCell>).Add(cellControl);
                            }
                        }

                        cellControl.ParentGuid = cell.ParentGuid;
                        Rows[rowIndex].Cells.Add(cellControl);
                    }
                }
            }

            // First pass: each child becomes either the header's TotalCell (the last total seen
            // wins) or one of its DependedCells, and the child's Level raises MaxColLevel or
            // MaxRowLevel. A header with no children has its left margin set back to 0, undoing
            // the 9 set in GetCellSize.
            foreach (string guid in parentes.Keys)
            {
                var parentCell = parentes[guid] as StiPivotTableCell;

                if (childs[guid] != null)
                {
                    parentCell.DependedCells = new List<StiPivotTableCell>();

                    foreach (StiPivotTableCell call in childs[guid] as List<StiPivotTableCell>)
                    {
                        if (call.IsTotal)
                        {
                            parentCell.TotalCell = call;
                        }
                        else
                        {
                            parentCell.DependedCells.Add(call);
                        }

                        if (parentCell.IsColumn)
                        {
                            this.MaxColLevel = Math.Max(this.MaxColLevel, call.Level);
                        }
                        else
                        {
                            this.MaxRowLevel = Math.Max(this.MaxRowLevel, call.Level);
                        }
                    }
                }
                else
                {
                    ((StiText)parentCell.Field).Margins.Left = 0;
                }
            }

            // This is a separate pass, so that by the time any ChangeTotal runs, the TotalCell and
            // DependedCells links of every header are already in place.
            foreach (string guid in parentes.Keys)
            {
                var parentCell = parentes[guid] as StiPivotTableCell;
                if (childs[guid] != null)
                {
                    parentCell.ChangeTotal(false, false);
                }
            }

            // Example: 2 column fields and 1 row field give HeaderHeight 3; with no row fields it
            // is 2.
            this.HeaderHeight = pivot.Columns.Count + (pivot.Rows.Count > 0 ? 1 : 0);
            // Example: 2 row fields and 3 summaries give HeaderWidth 3; no row fields and 1
            // summary give 1.
            this.HeaderWidth = (pivot.Rows.Count == 0 ? 1 : pivot.Rows.Count) + (pivot.Summaries.Count > 1 ? 1 : 0);

            if (!this.OnlySummaries)
            {
                // In the data area, each cell keeps its left and right sides, except the last cell
                // of a row, which keeps only its left. The first data row and the row at
                // Rows.Count minus the summary count also get a top side; for example, with 10
                // rows and 2 summaries, rows HeaderHeight and 8 get it.
                for (var rowIndex = this.HeaderHeight; rowIndex < this.Rows.Count; rowIndex++)
                {
                    for (var colIndex = this.HeaderWidth; colIndex < this.Rows[rowIndex].Cells.Count; colIndex++)
                    {
                        ((StiText)this.Rows[rowIndex].Cells[colIndex].Field).Border.Side = colIndex != this.Rows[rowIndex].Cells.Count - 1
                            ? StiBorderSides.Left | StiBorderSides.Right
                            : StiBorderSides.Left;

                        if ((rowIndex == (this.Rows.Count - pivot.Summaries.Count) && pivot.Summaries.Count > 0) ||
                            rowIndex == this.HeaderHeight)
                        {
                            ((StiText)this.Rows[rowIndex].Cells[colIndex].Field).Border.Side |= StiBorderSides.Top;
                        }
                    }
                }

                // With several summary fields, the column just left of the data area, which holds
                // the summary names, gets a full box border on every row that has a field.
                if (cross.SumFields.Count > 1)
                {
                    for (var rowIndex = 0; rowIndex < this.Rows.Count; rowIndex++)
                    {
                        if (this.Rows[rowIndex].Cells[this.HeaderWidth - 1].Field != null)
                        {
                            ((StiText)this.Rows[rowIndex].Cells[this.HeaderWidth - 1].Field).Border = new StiBorder(
                                StiBorderSides.Top | StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Bottom,
                                pivotStyle.LineColor,
                                1,
                                StiPenStyle.Solid);
                        }
                    }
                }

            }

            this.UpdateSize();
        }

        /// <summary>
        /// Copies the cell widths of row 0 back into the columns and lays the grid out once. It
        /// then checks every header that has children: if its rectangle is narrower than its
        /// measured text plus 4, a column header widens its total's column and a row header widens
        /// its own column. For example, a rectangle 80 wide with a text width of 90 adds 14. The
        /// layout is then redone and AfterSizeUpdate is raised.
        /// </summary>
        public void UpdateSize()
        {
            for (var columnIndex = 0; columnIndex < this.Columns.Count; columnIndex++)
            {
                // Assumes row 0 exists and has a cell for every column.
                this.Columns[columnIndex].Width = this.Rows[0].Cells[columnIndex].Width;
            }

            this.UpdateWidthAndHeight();

            for (var columnIndex = 0; columnIndex < this.Columns.Count; columnIndex++)
            {
                foreach (var row in this.Rows)
                {
                    var cell = row.Cells[columnIndex];

                    if (cell.DependedCells != null)
                    {
                        var rect = cell.GetCellRect();

                        if (cell.IsColumn)
                        {
                            if (rect.Width < cell.MinimalTextSize.Width + 4 && cell.TotalCell != null)
                            {
                                this.Columns[cell.TotalCell.Column].Width += cell.MinimalTextSize.Width + 4 - rect.Width;
                                continue;
                            }
                        }

                        if (!cell.IsColumn)
                        {
                            if (rect.Width < cell.MinimalTextSize.Width + 4)
                            {
                                this.Columns[cell.Column].Width += cell.MinimalTextSize.Width + 4 - rect.Width;
                            }
                        }
                    }
                }
            }

            this.UpdateWidthAndHeight();

            AfterSizeUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Assigns cumulative offsets. A hidden column or row still gets a Left or Top, equal to
        /// that of the next visible one, but adds no size. IsEven alternates over visible rows
        /// only, starting at false.
        /// </summary>
        private void UpdateWidthAndHeight()
        {
            var left = 0;
            foreach (var column in this.Columns)
            {
                column.Left = left;
                if (column.Visible)
                {
                    left += column.Width;
                }
            }
            // When the control sits inside a WPF Control, its size is the content size plus that
            // parent's right padding; the same applies to the bottom padding below.
            if (this.Control?.Parent is System.Windows.Controls.Control c) this.Control.Width = left + c.Padding.Right;
            this.Width = left;

            var top = 0;
            var isEven = false;
            foreach (var row in this.Rows)
            {
                row.Top = top;
                if (row.Visible)
                {
                    top += row.Height;
                    row.IsEven = isEven;
                    isEven = !isEven;
                }
            }
            if (this.Control?.Parent is System.Windows.Controls.Control c2) this.Control.Height = top + c2.Padding.Bottom;
            this.Height = top;
        }

        /// <summary>
        /// Measures a header's text, including margins and any custom icon, as the minimum size in
        /// hundredths of an inch. It sets the field's left margin to 9 as a lasting side effect. It
        /// swaps in the cell's computed text only for the measurement, then restores the original.
        /// </summary>
        private System.Drawing.Size GetCellSize(StiCell cell)
        {
            // The wrap width is effectively unbounded unless a maximum width, or a maximum height
            // for text rotated by 90 or 270 degrees, narrows it.
            var cellWidth = 10000d;

            ((StiText)cell.Field).Margins.Left = 9;
            if (cell.Field.MaxSize.Width != 0) cellWidth = this.GetFieldWidth(cell.Field, cell.Field.Report.Unit.ConvertToHInches(cell.Field.MaxSize.Width));
            if (cell.Field.MaxSize.Height != 0 && (((StiText)cell.Field).Angle == 90 || ((StiText)cell.Field).Angle == 270))
                cellWidth = this.GetFieldHeight(cell.Field, cell.Field.Report.Unit.ConvertToHInches(cell.Field.MaxSize.Height));

            var exp = ((StiSimpleText)cell.Field).Text;
            ((StiSimpleText)cell.Field).Text = cell.Text;

            SizeD size;

            // Renderer choice: WPF reports use the WPF renderer, with a height factor when full
            // trust and HTML tags are on. Wysiwyg quality or HTML goes through the alias of the
            // typographic renderer, the same class as the next branch. Everything else uses the
            // standard renderer.
            if (cell.Field.Report != null && cell.Field.Report.IsWpf)
            {
                size = StiWpfTextRender.MeasureString(0, (StiText)cell.Field);

                if (StiOptions.Engine.FullTrust &&
                    ((StiText)cell.Field).AllowHtmlTags)
                    size.Height *= StiOptions.Engine.TextDrawingMeasurement.MeasurementFactorWpfWithHtmlInCrossTab;
            }
            else if (((StiText)cell.Field).TextQuality == StiTextQuality.Wysiwyg ||
                     (StiOptions.Engine.FullTrust && ((StiText)cell.Field).AllowHtmlTags))
            {
                size = StiWysiwygTextRender.MeasureString(
                    cellWidth, 
                    ((StiText)cell.Field).Font, 
                    (StiText)cell.Field);
            }
            else if (((StiText)cell.Field).TextQuality == StiTextQuality.Typographic)
            {
                size = StiTypographicTextRender.MeasureString(
                    cellWidth, 
                    ((StiText)cell.Field).Font, 
                    (StiText)cell.Field);
            }
            else
            {
                size = StiStandardTextRenderer.MeasureString(
                    cellWidth, 
                    ((StiText)cell.Field).Font, 
                    (StiText)cell.Field);
            }

            ((StiSimpleText)cell.Field).Text = exp;

            size.Width += ((StiText)cell.Field).Margins.Left + ((StiText)cell.Field).Margins.Right;
            size.Height += ((StiText)cell.Field).Margins.Top + ((StiText)cell.Field).Margins.Bottom;

            var indicator = ((StiText)cell.Field).Indicator as StiIconSetIndicator;
            if (indicator?.CustomIcon != null && indicator != null)
            {
                if (indicator.CustomIconSize != null)
                {
                    size.Height = Math.Max(size.Height, indicator.CustomIconSize.Value.Height);
                    if (indicator.Alignment != ContentAlignment.TopCenter && indicator.Alignment != ContentAlignment.MiddleCenter && indicator.Alignment != ContentAlignment.BottomCenter)
                        size.Width += indicator.CustomIconSize.Value.Width;
                }
            }

            // The size is converted to report units so that it can be clamped by MaxSize and
            // MinSize, which are stored in those units; it is then converted back and rounded.
            size.Width = this.Report.Unit.ConvertFromHInches(size.Width);
            size.Height = this.Report.Unit.ConvertFromHInches(size.Height);

            if (cell.Field.MaxSize.Width != 0)
            {
                if (cell.Field.MaxSize.Width < size.Width)
                    size.Width = cell.Field.MaxSize.Width;
            }
            if (cell.Field.MinSize.Width != 0)
            {
                if (cell.Field.MinSize.Width > size.Width)
                    size.Width = cell.Field.MinSize.Width;
            }

            var sizeIH = cell.Field.Report.Unit.ConvertToHInches(size);

            return new System.Drawing.Size((int)Math.Round(sizeIH.Width), (int)Math.Round(sizeIH.Height));
        }

        /// <summary>
        /// Returns the width left for text once the field's margins and borders are removed from a
        /// rectangle of the given width and the field's height.
        /// </summary>
        private double GetFieldWidth(StiCrossField field, double value)
        {
            var rect = new RectangleD(0, 0, value, field.Height);
            rect = ((StiText)field).ConvertTextMargins(rect, false);
            rect = ((StiText)field).ConvertTextBorders(rect, false);

            return rect.Width;
        }

        /// <summary>
        /// Vertical counterpart of GetFieldWidth: returns the height left for text once margins and
        /// borders are removed.
        /// </summary>
        private double GetFieldHeight(StiCrossField field, double value)
        {
            var rect = new RectangleD(0, 0, field.Height, value);
            rect = ((StiText)field).ConvertTextMargins(rect, false);
            rect = ((StiText)field).ConvertTextBorders(rect, false);

            return rect.Height;
        }

        /// <summary>
        /// Follows Parent links up to the cell that owns the whole span. A cell without a parent is
        /// returned as is, and null returns null.
        /// </summary>
        public StiPivotTableCell GetParent(StiPivotTableCell cell)
        {
            if (cell != null && cell.Parent != null)
                return this.GetParent(cell.Parent);
            return cell;
        }

        /// <summary>
        /// Moves keyboard selection one visible step in the given direction, skipping hidden
        /// columns or rows. For Left, Up and Down, the current cell is returned when the edge is
        /// reached or the target is a header. Right returns the next visible column's cell. Any
        /// other key returns the cell unchanged.
        /// </summary>
        public StiPivotTableCell FindSelectableCell(StiPivotTableCell cell, Key key)
        {
            if (key == Key.Right)
            {
                var columnIndex = cell.Column + 1;
                while (columnIndex < Columns.Count && !Columns[columnIndex].Visible)
                {
                    columnIndex++;
                }

                return columnIndex >= this.Columns.Count || !this.Columns[columnIndex].Visible
                    ? cell
                    : this.Rows[cell.Row].Cells[columnIndex];
            }

            if (key == Key.Left)
            {
                var columnIndex = cell.Column - 1;
                while (columnIndex > 0 && !Columns[columnIndex].Visible)
                {
                    columnIndex--;
                }

                if (columnIndex < 0 || !Columns[columnIndex].Visible)
                    return cell;
                if (this.Rows[cell.Row].Cells[columnIndex].IsHeader)
                    return cell;
                return this.Rows[cell.Row].Cells[columnIndex];
            }

            if (key == Key.Up)
            {
                var rowIndex = cell.Row - 1;
                while (rowIndex > 0 && !this.Rows[rowIndex].Visible)
                {
                    rowIndex--;
                }

                if (rowIndex < 0 || !this.Rows[rowIndex].Visible)
                    return cell;
                if (this.Rows[rowIndex].Cells[cell.Column].IsHeader)
                    return cell;
                return this.Rows[rowIndex].Cells[cell.Column];
            }

            if (key == Key.Down)
            {
                var rowIndex = cell.Row + 1;
                while (rowIndex < Rows.Count && !Rows[rowIndex].Visible)
                {
                    rowIndex++;
                }

                return rowIndex >= this.Rows.Count || !this.Rows[rowIndex].Visible
                    ? cell
                    : this.Rows[rowIndex].Cells[cell.Column].IsHeader ? cell : this.Rows[rowIndex].Cells[cell.Column];
            }

            return cell;
        }

        /// <summary>
        /// Redraws the grid: one WPF control is added per span owner with a non-empty rectangle,
        /// and paintCells ensures each owner is painted once even though every covered cell leads
        /// back to it.
        /// </summary>
        public void GridPaint(StiPivotElementStyle style, bool isDesigner = false)
        {
            // The creator's container (the painter's) has no canvas to lay the cells on.
            if (this.Rows == null || this.canvas == null)
                return;

            // Nothing is drawn until the canvas has a real size, for example before its first
            // layout.
            if (this.canvas.ActualWidth == 0 || this.canvas.ActualHeight == 0)
                return;

            var paintCells = new Hashtable();

            this.canvas.Children.Clear();
            this.canvas.BeginInit();

            foreach (var row in this.Rows)
            {
                var rect = Rectangle.Empty;

                foreach (var cell in row.Cells.ToArray()) //ToArray - for synchronization
                {
                    var parentCell = this.GetParent(cell);

                    if (!paintCells.Contains(parentCell))
                    {
                        rect = parentCell.GetCellRect();

                        if (rect.Width > 0 && rect.Height > 0)
                        {
                            var ctrl = new StiWpfPivotTableCellControl();
                            ctrl.Init(this, cell, style, rect);

                            parentCell.Paint(ctrl, rect, isDesigner, style);
                            paintCells[parentCell] = parentCell;

                            this.canvas.Children.Add(ctrl);
                        }
                    }
                }
            }

            this.canvas.EndInit();
        }

        /// <summary>
        /// Finds the first visible column whose right edge reaches the pointer's X, and does the
        /// same for rows with Y; for example, columns at Left 0 and 50 with widths 50 and 60 and X
        /// = 70 give column 1. The hit is then re-checked, resolved to its span owner, and enter,
        /// leave and move are forwarded.
        /// </summary>
        public void OnMouseMove(MouseEventArgs e, System.Windows.Point pos)
        {
            var left = 0;
            while (left < this.Columns.Count && (this.Columns[left].Left + this.Columns[left].Width < pos.X || !this.Columns[left].Visible))
            {
                left++;
            }

            var top = 0;
            while (top < this.Rows.Count && (this.Rows[top].Top + this.Rows[top].Height < pos.Y || !this.Rows[top].Visible))
            {
                top++;
            }

            if (top < this.Rows.Count && left < this.Columns.Count &&
                this.Columns[left].Left + this.Columns[left].Width >= pos.X &&
                this.Rows[top].Top + this.Rows[top].Height >= pos.Y && this.Rows[top].Visible && this.Columns[left].Visible)
            {
                var cell = this.GetParent(this.Rows[top].Cells[left]);

                if (this.MouseEnterCell == null)
                {
                    this.MouseEnterCell = cell;
                    this.MouseEnterCell.OnMouseEnter(e);
                }
                else if (this.MouseEnterCell != cell)
                {
                    this.MouseEnterCell.OnMouseLeave();
                    this.MouseEnterCell = cell;
                    this.MouseEnterCell.OnMouseEnter(e);
                }

                cell.OnMouseMove(e);
            }
            else if (this.MouseEnterCell != null)
            {
                this.MouseEnterCell.OnMouseLeave();
                this.MouseEnterCell = null;
            }
        }

        /// <summary>
        /// Returns the text of the top-left cell's field.
        /// </summary>
        internal string GetTitle()
        {
            return (string)this.Rows[0]?.Cells[0]?.Field?.Text;
        }
        #endregion

        /// <summary>
        /// Raised at the end of every UpdateSize.
        /// </summary>
        public event EventHandler AfterSizeUpdate;

        /// <summary>
        /// The control and the canvas may be null; in that case, GridPaint returns early and no
        /// parent padding is added to sizes.
        /// </summary>
        public StiPivotTableContainer(FrameworkElement control, Canvas canvas, StiPivotTableElement element)
        {
            this.Control = control;
            this.canvas = canvas;
            this.PivotTable = element;

            // Fetches the WPF-mode painter registered for StiText.
            this.Painter = StiPainter.GetPainter(typeof(StiText), StiGuiMode.Wpf);
        }
    }
}
