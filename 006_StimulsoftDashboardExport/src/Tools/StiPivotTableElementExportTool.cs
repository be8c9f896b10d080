/*
 * Renders a pivot table dashboard element into the report's rendered pages by turning it into a
 * cross-tab and handing the cells to the cross-tab builder. Render reuses the cached cross-tab, or
 * builds a new one when none is cached or scale or zoom is not 1. It then applies the pivot style,
 * reshapes the grid when exporting for the web designer, and converts sizes with ConvertSizes.
 * After that it picks one of three layouts: draw in place, draw on a new page for Excel or HTML,
 * or draw on a cloned page that is split into segments. ConvertSizes is guarded by the
 * SizesConverted flag, so a cached cross-tab that is reused is not converted twice.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Export.Helpers;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Units;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using StiCell = Stimulsoft.Report.CrossTab.Core.StiCell;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class StiPivotTableElementExportTool : StiElementExportTool
    {
        #region class ExportCell
        /// <summary>
        /// One placement in the rebuilt designer grid. X and Y are the target slot. Width and
        /// Height are the spans written back into the cell. CellRow is the source row whose data
        /// cells get copied beside this header.
        /// </summary>
        private class ExportCell
        {
            public int X;
            public int Y;
            public StiCell Cell;
            public int Width = 1;
            public int Height = 1;
            /// <summary>
            /// A value of -1 means no data cells are copied for this placement;
            /// RenderForWebDesigner copies only when CellRow is 0 or more.
            /// </summary>
            public int CellRow = -1;
        }
        #endregion

        #region Methods.Override
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // When the empty-data message is drawn, the element gets no table at all.
            if (RenderEmptyDataMessage(element, destination, rect, settings))
                return;

            var report = destination.Report;
            var pivot = element as StiPivotTableElement;
            var page = destination.Page;
            // Design mode is on only for SVG settings whose DesignMode is exactly true.
            var designMode = settings is StiSvgDashboardExportSettings svgSettings && svgSettings.DesignMode == true;
            var isDataExporting = StiExportSettingsHelper.IsDataExport(settings);
            var zoom = GetScaleFactor(destination, settings);

            var crossTab = StiPivotTableToCrossTabCache.Get(pivot);
            // The conversion depends on zoom, so a cached cross-tab is used only when both the
            // global scale factor and zoom are 1.
            if (crossTab == null || StiScale.Factor != 1 || zoom != 1)
            {
                // A missing data table is replaced with an empty one, so the conversion still
                // yields a cross-tab.
                var dataTable = StiElementDataCache.TryToGetOrCreate(element, StiDataRequestOption.All);
                if (dataTable == null)
                    dataTable = new StiDataTable();

                // IsPivotTableExporting is set only for the duration of the conversion and is
                // reset right after it.
                pivot.IsPivotTableExporting = true;
                crossTab = StiPivotTableHelper.ConvertToCrossTab(pivot, dataTable, zoom);
                pivot.IsPivotTableExporting = false;

                // Only unscaled results go into the cache, so a zoomed table never serves a later
                // render at zoom 1.
                if (StiScale.Factor == 1 && zoom == 1)
                    StiPivotTableToCrossTabCache.Put(pivot, crossTab);

                // Each freshly built cross-tab records a false state for this pivot in
                // StiPivotToConvertedStateCache.
                StiPivotToConvertedStateCache.PutFalse(pivot);
            }

            // The style is applied on every render, including when the cross-tab came from the
            // cache.
            StiPivotTableHelper.ApplyStyle(pivot, crossTab, isDataExporting, zoom);

            if (designMode)
            {
                RenderForWebDesigner(crossTab, pivot);
                // RenderForWebDesigner rewrites the cells of this cross-tab, so the cache entry is
                // dropped and a later normal render rebuilds it.
                StiPivotTableToCrossTabCache.Remove(pivot);
            }

            // Sizes are converted before they are summed, so crossWidth and crossHeight are in the
            // same unit as rect.
            ConvertSizes(pivot, crossTab);

            var cross = crossTab.CrossTabInfo.Cross;
            var crossWidth = (double)cross.Widths.Sum();
            var crossHeight = (double)cross.Heights.Sum();

            // The && binds tighter than ||. A table of 300 by 200 in a rect of 400 by 150 fails on
            // height, so it is drawn here only in design mode or when RenderSinglePage is set.
            if (crossWidth <= rect.Width && crossHeight <= rect.Height || designMode || settings.RenderSinglePage)
            {
                if (settings is StiImageDashboardExportSettings imageSettings && imageSettings.RenderSingleElement)
                {
                    // For single-element image export, the panel and its page are resized to the
                    // computed full size, capped at MaxWidth and MaxHeight.
                    var size = CalculateSize(element, destination, settings, crossWidth, crossHeight);

                    destination.Width = destination.Page.Width = Math.Min(size.Width, imageSettings.MaxWidth);
                    destination.Height = destination.Page.Height = Math.Min(size.Height, imageSettings.MaxHeight);
                }

                StiBorderExportHelper.Render(element, destination, settings);
                StiBackColorExportHelper.Render(element, destination);

                RenderCells(destination, rect, rect.ToRectangleM(), crossTab, designMode);
            }

            #region Html,Excel
            else if (settings is StiExcelDashboardExportSettings || settings is StiHtmlDashboardExportSettings)
            {
                // The first rendered page is dropped for single-element output or when it holds no
                // components, so the output starts with the page built here.
                if (settings.RenderSingleElement || report.RenderedPages[0].Components.Count == 0)
                    report.RenderedPages.RemoveAt(0);

                var size = CalculateSize(element, destination, settings, crossWidth, crossHeight);

                // The new page is sized to hold the whole table plus its border and title, and it
                // takes the element's back color.
                page = new StiPage
                {
                    Width = size.Width,
                    Height = size.Height,
                    Brush = new StiSolidBrush(StiDashboardStyleHelper.GetBackColor(element))
                };

                var panel = new StiPanel
                {
                    Name = element.Name,
                    ClientRectangle = new RectangleD(0, 0, size.Width, size.Height)
                };

                page.Components.Add(panel);
                report.RenderedPages.Add(page);

                StiBorderExportHelper.Render(element, panel, settings);
                StiBackColorExportHelper.Render(element, panel);
                // The title helper returns the area left below the title, and that area bounds the
                // cells.
                var pageRect = StiTitleExportHelper.Render(element, panel, settings);

                page.UnlimitedHeight = true;
                RenderCells(panel, pageRect, pageRect.ToRectangleM(), crossTab);
            }
            #endregion

            else
            {
                // Otherwise the page and destination are cloned so the element fills a whole page
                // of its own, and rect is reset to that page's size.
                var newPage = page.Clone(true) as StiPage;
                report.RenderedPages.Add(newPage);

                var newDestination = destination.Clone(true) as StiPanel;
                newDestination.Left = 0;
                newDestination.Top = 0;
                newDestination.Width = newPage.Width;
                newDestination.Height = newPage.Height;

                rect = new RectangleD(0, 0, newPage.Width, newPage.Height);
                newPage.Components.Add(newDestination);
                destination = newDestination;

                // This reads as (settings not null and RenderSingleElement) or first page empty,
                // so the first page is dropped in either case.
                if (settings != null && settings.RenderSingleElement || report.RenderedPages[0].Components.Count == 0)
                    report.RenderedPages.RemoveAt(0);

                StiBorderExportHelper.Render(element, destination, settings);
                StiBackColorExportHelper.Render(element, destination);

                var destinationRect = StiTitleExportHelper.Render(element, destination, settings);
                destinationRect = StiLayoutExportHelper.ExcludePadding(element, destinationRect, zoom);
                // Padding and corner radius are taken out of the content area, scaled by zoom.
                destinationRect = StiLayoutExportHelper.ExcludeCornerRadius(element, destinationRect, zoom);

                // The bounds given to the builder are the content area grown by the full table
                // size, so they reach past the whole table.
                var crossRect = new RectangleD(destinationRect.Left, destinationRect.Top, destinationRect.Width + crossWidth, destinationRect.Height + crossHeight);

                page.UnlimitedHeight = true;
                RenderCells(destination, crossRect, destinationRect.ToRectangleM(), crossTab);

                // Segment 0,0 already holds destination. Every other segment gets a clone offset
                // by whole page widths and heights, inserted at index 0, with its own border,
                // background and title.
                for (var w = 0; w < newPage.SegmentPerWidth; w++)
                {
                    for (var h = 0; h < newPage.SegmentPerHeight; h++)
                    {
                        if (w == 0 && h == 0) continue;

                        var dest = destination.Clone(true) as StiPanel;
                        dest.Left = w * page.Width;
                        dest.Top = h * page.Height;
                        dest.Width = page.Width;
                        dest.Height = page.Height;

                        newPage.Components.Insert(0, dest);
                        StiBorderExportHelper.Render(element, dest, settings);
                        StiBackColorExportHelper.Render(element, dest);

                        // The page width is set to a single page width while the title is drawn in
                        // this segment, then restored.
                        var pageWidth = destination.Page.Width;
                        destination.Page.Width = page.Width;
                        StiTitleExportHelper.Render(element, dest, settings);
                        destination.Page.Width = pageWidth;
                    }
                }
            }

            // Every component on every rendered page gets the report and page reassigned. In the
            // Excel/HTML branch page is the new page; in the others it is the destination's
            // original page.
            foreach (StiPage p in destination.Report.RenderedPages)
            {
                p.GetComponentsList().ForEach(c =>
                {
                    c.Report = report;
                    c.Page = page;
                });
            }
        }

        /// <summary>
        /// Adds a throw-away page holding a panel of exactly the table's size, so the border and
        /// title helpers can run, then removes that page again. The size lost to decorations is
        /// added back on top of the table size.
        /// </summary>
        private static SizeD CalculateSize(IStiElement element, StiPanel destination, StiDashboardExportSettings settings, double crossWidth, double crossHeight)
        {
            var page = new StiPage();

            var panel = new StiPanel
            {
                Name = element.Name,
                ClientRectangle = new RectangleD(0, 0, crossWidth, crossHeight)
            };
            page.Components.Add(panel);

            destination.Report.RenderedPages.Add(page);

            StiBorderExportHelper.Render(element, panel, settings);
            StiBackColorExportHelper.Render(element, panel);
            var rect = StiTitleExportHelper.Render(element, panel, settings);

            destination.Report.RenderedPages.Remove(page);

            // Worked example: crossWidth 300 with content width 280 at Left 10 gives 600 - 280 +
            // 10 + 1 = 331.
            var width = crossWidth * 2 - rect.Width + rect.Left + 1;
            var height = crossHeight * 2 - rect.Height + rect.Top + 1;

            return new SizeD(width, height);
        }

        /// <summary>
        /// Lets the cross-tab page and the destination grow and break, and undocks the destination.
        /// The cells are laid out from column 0 and row 0. Breaking is suppressed only in design
        /// mode.
        /// </summary>
        private static void RenderCells(StiPanel destination, RectangleD rect, RectangleM destinationRectangle, StiCrossTab renderedCrossTab, bool designMode = false)
        {
            renderedCrossTab.Page.UnlimitedHeight = true;
            destination.CanBreak = true;
            destination.DockStyle = StiDockStyle.None;

            var renderParams = new StiCrossTabParams
            {
                StartColumn = 0,
                StartRow = 0,
                DestinationContainer = destination,
                DestinationRectangle = destinationRectangle,
                ForceNoBreak = designMode,
            };

            var crossTabBuilder = new StiCrossTabV2Builder();
            crossTabBuilder.RenderCrossTabUnlimitedBreakable(renderParams, renderedCrossTab, destination, rect.ToRectangleM());
        }

        /// <summary>
        /// Converts heights, widths and coordinates to HInches in place, using the report's unit.
        /// The SizesConverted flag stops a cached cross-tab from being converted a second time.
        /// </summary>
        private static void ConvertSizes(StiPivotTableElement pivot, StiCrossTab renderedCrossTab)
        {
            var cross = renderedCrossTab.CrossTabInfo.Cross;
            var unit = pivot.Report.Unit;

            if (!cross.SizesConverted)
            {
                Convert(cross.Heights, unit);
                Convert(cross.Widths, unit);
                Convert(cross.CoordX, unit);
                Convert(cross.CoordY, unit);
                cross.SizesConverted = true;
            }
        }

        /// <summary>
        /// Each array entry is replaced with its converted value; the array itself is not copied.
        /// </summary>
        private static void Convert(decimal[] array, StiUnit unit)
        {
            for (var i = 0; i < array.Length; i++)
                array[i] = unit.ConvertToHInches(array[i]);
        }

        /// <summary>
        /// Appends a placement that keeps the cell's own spans; CellRow stays -1.
        /// </summary>
        private static void addCell(List<ExportCell> eCells, int x, int y, StiCell cell)
        {
            eCells.Add(new ExportCell { X = x, Y = y, Width = cell.Width, Height = cell.Height, Cell = cell });
        }

        /// <summary>
        /// Gives true when the cell matches any of the given types. The cell counts only when x is
        /// below the last column index and y is below the last row index, so cells in the last
        /// column or last row never match.
        /// </summary>
        private static bool checkType(StiCell[][] cells, int x, int y, StiCellType[] types)
        {
            foreach (var type in types)
            {
                if (x < cells.Length - 1 && y < cells[x].Length - 1 && cells[x][y].CellType == type)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Packs the cross-tab into a compact designer grid. Column headers are placed side by
        /// side, row headers in column 0, and the matching data cells are copied beside each row
        /// header. The result replaces the grid's cells, widths and heights.
        /// </summary>
        private static void RenderForWebDesigner(StiCrossTab crossTab, StiPivotTableElement pivot)
        {
            var columns = pivot.Columns.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var rows = pivot.Rows.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var summaries = pivot.Summaries.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();

            // With at most one visible column and at most one visible row the grid is left as it
            // is.
            if (columns.Count <= 1 && rows.Count <= 1) return;

            var cells = crossTab.CrossTabInfo.Cross.Cells;
            var i = 0;
            var exportCells = new List<ExportCell>();
            var columnsX = new List<int>();
            ExportCell titleCell = null;
            ExportCell totalCell = null;

            // With 3 visible summaries laid LeftToRight, crossingColumns is 3 and crossingRows is
            // 1; UpToDown swaps the two.
            var crossingColumns = pivot.SummaryDirection == Report.CrossTab.Core.StiSummaryDirection.LeftToRight ? summaries.Count : 1;
            var crossingRows = pivot.SummaryDirection == Report.CrossTab.Core.StiSummaryDirection.UpToDown ? summaries.Count : 1;

            // A header bound of -1 for Top or Left skips the matching header pass below.
            var headers = StiPivotTableHelper.GetHeadersBounds(cells);

            // The title and totals cells come from row 0, and the last match wins. Field and
            // blank-field cells keep their original positions.
            for (var x = 0; x < cells.Length; x++)
            {
                var cell1 = cells[x][0];

                if (cell1.CellType == StiCellType.Title)
                    titleCell = new ExportCell { Cell = cell1, X = x, Width = cell1.Width };

                if (cell1.CellType == StiCellType.Totals)
                    totalCell = new ExportCell { Cell = cell1, X = x };

                for (i = 0; i < cells[x].Length; i++)
                {
                    cell1 = cells[x][i];

                    if (cell1.CellType == StiCellType.Field || cell1.CellType == StiCellType.BlankField)
                        exportCells.Add(new ExportCell { Cell = cell1, X = x, Y = i, Width = cell1.Width, Height = cell1.Height });
                }
            }

            // Each column header or total on the top header row goes into the next packed column,
            // starting at the first header's x. columnsX records the source columns whose data is
            // copied later.
            if (headers.Top > -1)
            {
                var columnCell = -1;
                for (var x = 0; x < cells.Length; x++)
                {
                    var cell1 = cells[x][headers.Top];

                    if ((cell1.CellType == StiCellType.ColumnHeader) || (cell1.CellType == StiCellType.ColumnTotal))
                    {
                        columnCell = columnCell == -1 ? x : columnCell;

                        // The header spans the rows from Top to Bottom. One extra row is added
                        // when there is no row of summary names.
                        var height = headers.Bottom - headers.Top + (crossingColumns <= 1 ? 1 : 0);
                        exportCells.Add(new ExportCell
                        {
                            Cell = cell1,
                            X = columnCell,
                            Y = headers.Top,
                            Height = height,
                            Width = crossingColumns
                        });

                        // The "> " mark is added to spanning headers that are not totals.
                        cell1.Text = (height > 1 && (cell1.CellType != StiCellType.ColumnTotal) ? "> " : "") + cell1.Text;

                        columnsX.Add(x + cell1.Width - 1);

                        if (crossingColumns > 1)
                        {
                            // Each of the last crossingColumns source columns under the header
                            // gives its summary-name cell from the bottom header row. For a header
                            // at x 4 of width 6 with 3 summaries, these are columns 7, 8 and 9.
                            for (var xp = x + cell1.Width - crossingColumns; xp < x + cell1.Width; xp++)
                            {
                                exportCells.Add(new ExportCell
                                {
                                    Cell = cells[xp][headers.Bottom],
                                    X = columnCell,
                                    Y = headers.Bottom
                                });
                                columnsX.Add(xp);

                                columnCell++;
                            }
                        }
                        else
                            columnCell++;
                    }
                }
            }

            // This mirrors the column pass along column 0. With a single summary the header itself
            // carries CellRow, its last source row. With several summaries, each summary cell from
            // column headers.Right carries its own source row instead.
            if (headers.Left > -1)
            {
                var rowCell = -1;
                for (i = 0; i < cells[0].Length; i++)
                {
                    var cell1 = cells[0][i];

                    if (cell1.CellType == StiCellType.RowHeader || cell1.CellType == StiCellType.RowTotal)
                    {
                        rowCell = rowCell == -1 ? i : rowCell;

                        var width = headers.Right + (crossingRows <= 1 ? 1 : 0);
                        exportCells.Add(new ExportCell
                        {
                            Cell = cell1,
                            X = 0,
                            Y = rowCell,
                            Height = crossingRows,
                            Width = width,
                            CellRow = crossingRows == 1 ? i + (cell1.Height - 1) : -1
                        });

                        cell1.Text = (width > 1 && (cell1.CellType != StiCellType.RowTotal) ? "> " : "") + cell1.Text;

                        if (crossingRows > 1)
                        {
                            for (var xp = i + cell1.Height - crossingRows; xp < i + cell1.Height; xp++)
                            {
                                exportCells.Add(new ExportCell
                                {
                                    Cell = cells[headers.Right][xp],
                                    X = headers.Right,
                                    Y = rowCell,
                                    CellRow = xp
                                });

                                rowCell++;
                            }
                        }
                        else
                            rowCell++;
                    }
                }
            }

            if (titleCell != null)
            {
                // The title spans the header columns; Left 0 and Right 2 give a width of 3.
                titleCell.Width = headers.Right - headers.Left + 1;
                exportCells.Add(titleCell);
            }

            if (totalCell != null)
            {
                // The totals cell spans from the header area to the right-most placed column.
                totalCell.Width = exportCells.Max(c => c.X) - headers.Right;
                exportCells.Add(totalCell);
            }

            #region Rows
            var pivotStyle = StiDashboardStyleHelper.GetPivotTableStyle(pivot);
            // The sheet size is the largest placed X and Y plus one.
            var sheetHeight = exportCells.Max(c => c.Y) + 1;
            var sheetWidth = exportCells.Max(c => c.X) + 1;
            var newCells = new StiCell[sheetWidth, sheetHeight];
            foreach (var cell in exportCells)
            {
                newCells[cell.X, cell.Y] = cell.Cell;
                // The cell's own spans are overwritten, and these objects are shared with the
                // cross-tab's original grid.
                cell.Cell.Width = cell.Width;
                cell.Cell.Height = cell.Height;
                if (cell.CellRow >= 0)
                {
                    var colorFlag = cell.Y;
                    // For each target row, the source columns from cell.Width onward that appear
                    // in columnsX are copied left to right. The copies go into target columns
                    // starting just after headers.Right.
                    for (i = cell.Y; i < cell.Y + cell.Height; i++)
                    {
                        // colorFlag grows by one per row when any recorded column lies in range,
                        // so shift starts at cell.Y + 1. Its parity picks alternating or plain
                        // colors: a cell at Y 2 gets the alternating colors first.
                        var shift = (colorFlag += (columnsX.Any(c => c >= cell.Width && c < cells.Length) ? 1 : 0));
                        var xp = headers.Right + 1;
                        for (var x = cell.Width; x < cells.Length; x++)
                        {
                            if (columnsX.IndexOf(x) < 0) continue;

                            newCells[xp, i] = cells[x][cell.CellRow + i - cell.Y];
                            // Only the last source column gets no right border.
                            newCells[xp, i].Field.Border.Side = x == cells.Length - 1
                                ? StiBorderSides.None
                                : StiBorderSides.Right;

                            var renderedCell = newCells[xp, i];
                        
                            if (renderedCell?.Field?.Brush is StiSolidBrush brush)
                            {
                                var color = brush.Color;

                                // Only cells painted with one of the two base cell colors are
                                // repainted, so other brushes stay as they are.
                                if (color == pivotStyle.AlternatingCellBackColor || color == pivotStyle.CellBackColor)
                                {
                                    renderedCell.Field.Brush = new StiSolidBrush(shift % 2 != 0 ? pivotStyle.AlternatingCellBackColor : pivotStyle.CellBackColor);
                                    renderedCell.Field.TextBrush = new StiSolidBrush(shift % 2 != 0 ? pivotStyle.AlternatingCellForeColor : pivotStyle.CellForeColor);
                                }
                            }

                            // set conditional style
                            if (renderedCell?.Field != null)
                            {
                                // Conditional brushes, where present, override the striping just
                                // applied.
                                renderedCell.Field.Brush = renderedCell.Field.ConditionBrush ?? renderedCell.Field.Brush;
                                renderedCell.Field.TextBrush = renderedCell.Field.ConditionTextBrush ?? renderedCell.Field.TextBrush;
                            }

                            xp++;
                        }
                    }
                }
            }

            // The 2D grid is copied into the jagged form the cross-tab uses. Empty slots get a new
            // blank cell, and fields in the last column lose their right border.
            cells = new StiCell[sheetWidth][];

            for (var x = 0; x < sheetWidth; x++)
            {
                cells[x] = new StiCell[sheetHeight];

                for (i = 0; i < sheetHeight; i++)
                {
                    cells[x][i] = newCells[x, i] != null ? newCells[x, i] : new StiCell();

                    if (cells[x][i].Field != null && x == sheetWidth - 1)
                        cells[x][i].Field.Border.Side &= ~StiBorderSides.Right;

                    if (i > 0)
                    {
                        cells[x][i].ParentCell = cells[x][i];
                    }
                }
            }
            #endregion

            var crossHeights = new decimal[sheetHeight];
            var crossWidths = new decimal[sheetWidth];

            // The first entries of the original sizes are kept. Array.Copy throws when the new
            // sheet has more rows or columns than the original arrays.
            Array.Copy(crossTab.CrossTabInfo.Cross.Heights, crossHeights, sheetHeight);
            Array.Copy(crossTab.CrossTabInfo.Cross.Widths, crossWidths, sheetWidth);

            crossTab.CrossTabInfo.Cross.Cells = cells;
            crossTab.CrossTabInfo.Cross.Widths = crossWidths;
            crossTab.CrossTabInfo.Cross.Heights = crossHeights;
            crossTab.CrossTabInfo.Cross.DoAutoSize();
        }
        #endregion
    }
}
