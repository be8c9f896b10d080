/*
 * Turns a dashboard pivot table element into a report cross tab, then into data for the viewer.
 * ConvertToCrossTab builds a temporary report and page. UpdateCrossTab turns the visible rows,
 * columns and summaries into cross fields, totals and titles. BuildCross loads the element's
 * StiDataTable into a System.Data table, exposes it as a temporary "pivot" data source, runs the
 * cross engine and adjusts borders. ApplyStyle paints the resulting cells, and GetViewerData
 * serializes the grid, whose outer index is the column and inner index the row, through CellItem;
 * GetCondition stores filter expressions that BuildCross later reads back, so conditions must
 * exist before the cross is built.
 */
using Stimulsoft.Data.Extensions;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Units;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Helpers
{
    public static class StiPivotTableHelper
    {
        /// <summary>
        /// Filled by GetSummaryTypes on first use; maps an aggregate name as written in a meter
        /// expression to the StiSummaryType name that SetSummaryType parses. Filling only happens
        /// while the table is empty, so a table replaced or pre-filled through the public setter is
        /// used as it stands.
        /// </summary>
        public static Hashtable SummaryTypes { get; set; } = new Hashtable();
        /// <summary>
        /// Cell margin before zoom; every field built here gets it multiplied by the zoom, e.g. 1.5
        /// × 2.0 = 3.0 at 200%.
        /// </summary>
        private static double FieldMargin = 1.5;

        /// <summary>
        /// Scans the grid for the span of row-header kinds (Header, RowTotal, SumHeader) along the
        /// inner index and of column-header kinds (ColHeader, ColTotal) along the outer index. X
        /// holds the column-header start and Y the row-header start, so Right is the last outer
        /// column-header index and Bottom the last inner row-header index. Example: ColHeader at
        /// outer 2..3 and Header at inner 0..1 give X=2, Y=0, Right=3, Bottom=1.
        /// </summary>
        public static Rectangle GetHeadersBounds(StiCell[][] cells)
        {
            // -1 means "not seen yet"; if a kind never occurs both ends stay -1, giving a zero
            // span at -1, which GetViewerData turns into a count of 0 by adding 1.
            int left = -1;
            int right = -1;
            int top = -1;
            int bottom = -1;

            for (var i = 0; i < cells.Length; i++)
            {
                for (var j = 0; j < cells[i].Length; j++)
                {
                    var cell = cells[i][j];

                    if (cell.CellType == StiCellType.Header || cell.CellType == StiCellType.RowTotal || cell.CellType == StiCellType.SumHeader)
                    {
                        // The start comes from the first matching cell in scan order (outer, then
                        // inner), while the end keeps the largest index seen.
                        left = left == -1 ? j : left;
                        right = Math.Max(j, right);
                    }

                    if (cell.CellType == StiCellType.ColHeader || cell.CellType == StiCellType.ColTotal)
                    {
                        top = top == -1 ? i : top;
                        bottom = Math.Max(i, bottom);
                    }
                }
            }

            return new Rectangle(top, left, bottom - top, right - left);
        }

        /// <summary>
        /// Returns the hashtable the viewer reads: layout flags and counts, the cell grid under
        /// "cells", and a shared list of distinct width/wrap strings under "sizes". A cached cross
        /// tab is reused when present. The "cells" and "sizes" keys are only added when the grid
        /// has at least one entry.
        /// </summary>
        public static Hashtable GetViewerData(IStiPivotTableElement pivotElement)
        {
            var result = new Hashtable();

            var pivot = (pivotElement as StiPivotTableElement);

            // Only meters that StiPivotTableColumnVisibilityHelper reports as visible for the
            // report take part. BuildCross, UpdateCrossTab, GetCondition and SetTopN apply the
            // same filter, so their counts agree.
            var columns = pivot.Columns.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var rows = pivot.Rows.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var summaries = pivot.Summaries.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();

            var crossTab = StiPivotTableToCrossTabCache.Get(pivot);

            // On a cache miss the data are requested with StiDataRequestOption.All and converted
            // at zoom 1. The cross tab is stored for the next call, and PutFalse records the
            // element in the converted-state cache.
            if (crossTab == null)
            {
                var dataTable = StiElementDataCache.GetOrCreate(pivot, StiDataRequestOption.All);
                crossTab = ConvertToCrossTab(pivot, dataTable);
                StiPivotTableToCrossTabCache.Put(pivot, crossTab);
                StiPivotToConvertedStateCache.PutFalse(pivot);
            }

            // True only when there are summaries but no visible rows or columns. BuildCross uses
            // the same test to lay out a two-part label/value grid.
            bool onlySummaries = rows.Count == 0 && columns.Count == 0 && summaries.Count > 0;

            var cells = crossTab.CrossTabInfo.Cross.Cells;
            var headersBounds = GetHeadersBounds(cells);
            // Bottom and Right are the last row-header and last column-header indexes, so adding 1
            // turns them into counts; a kind that never occurs gives 0.
            int height = headersBounds.Bottom + 1;
            int width = headersBounds.Right + 1;

            // Index of the first visible row whose ShowTotal is set, or the last index when none
            // is set; it stays 0 for zero or one rows. Example: ShowTotal flags false, false,
            // true, false give 2; four false flags give 3.
            int lastTopNRow = 0;
            while (lastTopNRow < rows.Count - 1 && !rows[lastTopNRow].ShowTotal) { lastTopNRow++; }

            int lastTopNCol = 0;
            while (lastTopNCol < columns.Count - 1 && !columns[lastTopNCol].ShowTotal) { lastTopNCol++; }

            result.Add("lastTopNRow", lastTopNRow);
            result.Add("lastTopNCol", lastTopNCol);
            result.Add("headerHeight", height);
            result.Add("headerWidth", width);
            result.Add("onlySummaries", onlySummaries);
            result.Add("pivotColumnsCount", columns.Count);
            result.Add("pivotRowsCount", rows.Count);
            result.Add("pivotSummariesCount", summaries.Count);
            result.Add("pivotSummaryDirection", pivot.SummaryDirection);

            var cellsData = new ArrayList();

            if (cells.Length > 0)
            {
                // Maps a parent guid to the cells that name it and are their own ParentCell. It is
                // built in a first pass so the second pass can attach child guids to a parent cell
                // before that cell is serialized.
                var parents = new Hashtable();
                //prepare childs
                for (var i = 0; i < cells.Length; i++)
                {
                    for (var j = 0; j < cells[i].Length; j++)
                    {
                        var cell = cells[i][j];
                        // Cells whose ParentCell points to another cell are left out, as are cells
                        // without a ParentGuid.
                        if (!string.IsNullOrEmpty(cell.ParentGuid) && cell.ParentCell == cell)
                        {
                            if (parents[cell.ParentGuid] == null)
                            {
                                parents.Add(cell.ParentGuid, new List<StiCell>());
                            }

                            (parents[cell.ParentGuid] as List<StiCell>).Add(cell);
                        }
                    }
                }

                // Shared by all cells. CellItem appends each new width/wrap string and stores that
                // string's index, so cells with equal strings share one entry.
                var cellsSizes = new ArrayList();

                for (int row = 0; row < cells.Length; row++)
                {
                    var rowData = new ArrayList();

                    // The inner length of the first entry is used for every entry, so the grid is
                    // treated as rectangular.
                    for (int col = 0; col < cells[0].Length; col++)
                    {
                        var cell = cells[row][col];
                        // Guids of child cells that are not totals. A child total goes to
                        // totalCellGuid instead, and when several qualify the last one in the list
                        // wins.
                        var dependedCellGuis = new List<string>();

                        string totalCellGuid = null;

                        // маркер главной ячейки для Guid
                        if (cell.ParentCell == cell && !string.IsNullOrEmpty(cell.Guid) && parents.ContainsKey(cell.Guid))
                        {
                            // Reached only for a group head that has children. A child that is a
                            // total and its own ParentCell becomes totalCellGuid; every other
                            // child goes to the dependent list.
                            var childs = parents[cell.Guid] as List<StiCell>;
                            foreach (StiCell cellObj in childs)
                            {
                                if (cellObj.Field is StiCrossTotal && cellObj.ParentCell == cellObj)
                                {
                                    totalCellGuid = cellObj.Guid;
                                }
                                else
                                {
                                    dependedCellGuis.Add(cellObj.Guid);
                                }
                            }
                        }

                        // The outer index is passed as x and the inner as y, and CellItem stores y
                        // as "row" and x as "column". A cell counts as a header when its outer
                        // index is below headerWidth or its inner index is below headerHeight. It
                        // counts as a column once the outer index reaches headerWidth. The width
                        // passed is the cross width at the outer index.
                        rowData.Add(CellItem(
                            pivotElement,
                            cells[row][col],
                            row,
                            col,
                            dependedCellGuis,
                            totalCellGuid,
                            (row < width || col < height),
                            cellsSizes,
                            row >= width,
                            crossTab.CrossTabInfo.Cross.Widths[row]
                            ));
                    }

                    cellsData.Add(rowData);
                }

                result.Add("cells", cellsData);
                result.Add("sizes", cellsSizes);
            }

            return result;
        }

        /// <summary>
        /// Serializes one cell, using full keys for span and position and short keys for the rest.
        /// Optional entries are added only when they have a value. Header cells also get guid
        /// links, and a header without a guid gets a new one. The CSS map is added under "style"
        /// only when at least one property was set.
        /// </summary>
        private static Hashtable CellItem(IStiPivotTableElement pivot, StiCell cell, int x, int y, List<string> dependedCellGuis, string totalCellGuid, bool isHeader, ArrayList sizes, bool isColumn, decimal width)
        {
            // Without a field or report unit the size index stays -1 and nothing is added to
            // sizes.
            var defaultUnit = cell.Field?.Report?.Unit;
            var size = -1;
            if (defaultUnit != null)
            {
                // Holds the width in hundredths of an inch twice, followed by the field's WordWrap
                // flag. Two cells with the same converted width and wrap flag build the same
                // string, so the second reuses the first one's index instead of adding an entry.
                var sizeStr = $"{defaultUnit.ConvertToHInches(width)};{defaultUnit.ConvertToHInches(width)};{(cell.Field as StiText).WordWrap}";
                if (sizes.IndexOf(sizeStr) == -1)
                {
                    sizes.Add(sizeStr);
                }

                size = sizes.IndexOf(sizeStr);
            }

            var item = new Hashtable();
            item.Add("rowSpan", cell.Height);
            item.Add("colSpan", cell.Width);
            item.Add("row", y);
            item.Add("column", x);
            item.Add("text", cell.Text);
            item.Add("isColumn", isColumn);
            item.Add("s", size);
            // Null when the field is not a StiCrossHeader, so non-headers still carry this key
            // with a null value.
            item.Add("st", (cell.Field as StiCrossHeader)?.ShowTotal);
            item.Add("l", cell.Level);
            item.Add("t", cell.Field is StiCrossTotal);

            #region InteractionWhole

            // Drill-down data are written only when the field's interaction names a page. Each
            // drill-down parameter of the cell becomes a key/value pair, and a cell without
            // parameters sends an empty list.
            if (!string.IsNullOrEmpty((cell.Field as StiComponent)?.Interaction?.DrillDownPageGuid))
            {
                var drillDownParameters = cell.DrillDownParameters?.Select(d => new Hashtable { { "key", d.Key }, { "value", d.Value } }).ToList() ?? new List<Hashtable>();

                var interaction = new Hashtable()
                {
                    { "drillDownPageKey", (cell.Field as StiComponent).Interaction.DrillDownPageGuid},
                    { "parameters", drillDownParameters }
                };
                item.Add("ip", interaction);
            }

            if (!string.IsNullOrEmpty(cell.HyperlinkValue?.ToString()))
            {
                item.Add("h", cell.HyperlinkValue?.ToString());
            }

            // The "ttah" flag is only written together with a tooltip, and only when the cell asks
            // for its tooltip to act as a hyperlink. UpdateCrossTab sets that request for
            // ShowHyperlink summaries.
            if (!string.IsNullOrEmpty(cell.ToolTipValue?.ToString()))
            {
                item.Add("tt", cell.ToolTipValue?.ToString());

                if (cell.TooltipAsHyperlink)
                {
                    item.Add("ttah", true);
                }
            }

            #endregion

            #region Opened State

            var header = cell.Field as StiCrossHeader;
            if (header != null)
            {
                item.Add("o", header.IsExpanded);
            }

            #endregion

            // Guid links are sent only for header cells. A missing guid is created and written
            // onto the StiCell itself, so the grid keeps the new value.
            if (isHeader)
            {
                if (string.IsNullOrEmpty(cell.Guid))
                {
                    cell.Guid = Guid.NewGuid().ToString();
                }
                if (!string.IsNullOrEmpty(cell.ParentGuid))
                {
                    item.Add("parentGuid", cell.ParentGuid);
                }
                // Only a cell that is its own ParentCell sends parentCellGuid, and the value then
                // equals the cell's own guid.
                if (cell.ParentCell != null && cell.ParentCell == cell)
                {
                    item.Add("parentCellGuid", cell.ParentCell.Guid);
                }
                if (cell.Field != null)
                {
                    // isTotal needs both a total field and a cell that heads its own span. The "t"
                    // entry above checks only the field type.
                    item.Add("isTotal", cell.Field is StiCrossTotal && cell.ParentCell == cell);
                }
                item.Add("guid", cell.Guid);
                if (dependedCellGuis.Count > 0)
                {
                    item.Add("dependedCellGuis", dependedCellGuis);
                }
                if (totalCellGuid != null)
                {
                    item.Add("totalCellGuid", totalCellGuid);
                }
            }

            // An icon-set indicator is inlined into the text as a base64 PNG img tag. The
            // alignment enum name decides both placement and vertical alignment. Example:
            // MiddleLeft gives vertical-align middle with the image before the text; BottomRight
            // gives bottom with the image after it.
            if ((cell.Field as StiText)?.Indicator is StiIconSetIndicator indicator)
            {
                var position = indicator.Alignment.ToString();

                var valign = position.StartsWith("Top") ? "top" : position.StartsWith("Bottom") ? "bottom" : "middle";
                var image = $"<img src='data:image/png;base64,{Convert.ToBase64String(indicator.CustomIcon)}' style='vertical-align: {valign};'>";

                // The plain "text" entry is removed first because Hashtable.Add throws on a key
                // that already exists.
                item.Remove("text");
                if (position.EndsWith("Left"))
                {
                    item.Add("text", $"{image}{cell.Text}");
                }
                else
                {
                    item.Add("text", $"{cell.Text}{image}");
                }
            }

            #region CssStyle            
            var hashCss = new Hashtable();

            if (cell.IsNegativeColor)
            {
                // A negative color is set first so that a condition text color, set with the
                // same key below, replaces it.
                var color = StiOptions.Engine.NegativeColor;
                hashCss.Add("color", $"rgba({color.R}, {color.G}, {color.B}, {color.A})");
            }

            #region Conditions
            // Condition styling applies only to StiText fields that have a font and at least one
            // permission. Each permission flag adds only its own CSS property, so a condition
            // granting just BackColor leaves the font properties out.
            if (cell.Field?.ConditionPermissions != null)
            {
                if ((cell.Field as StiText)?.Font != null && cell.Field.ConditionPermissions != StiConditionPermissions.None)
                {
                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.BackColor) > StiConditionPermissions.None)
                    {
                        // The condition brush is read as a StiSolidBrush, and its colour goes out
                        // as rgba including the alpha byte, e.g. opaque red gives rgba(255, 0, 0,
                        // 255).
                        var brushColor = (cell.Field.ConditionBrush as StiSolidBrush).Color;
                        hashCss.Add("backgroundColor", $"rgba({brushColor.R}, {brushColor.G}, {brushColor.B}, {brushColor.A})");
                    }

                    var font = (cell.Field as StiText).Font;

                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.Font) > StiConditionPermissions.None)
                    {
                        hashCss.Add("fontFamily", font.Name);
                    }

                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.FontSize) > StiConditionPermissions.None)
                    {
                        hashCss.Add("fontSize", $"{font.SizeInPoints}pt");
                    }

                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.FontStyleBold) > StiConditionPermissions.None)
                    {
                        // The value comes from the font's style bits, so a Bold permission on a
                        // regular font sends "normal" explicitly.
                        hashCss.Add("fontWeight", ((int)font.Style & (int)FontStyle.Bold) > 0 ? "bold" : "normal");
                    }

                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.FontStyleItalic) > StiConditionPermissions.None)
                    {
                        hashCss.Add("fontStyle", ((int)font.Style & (int)FontStyle.Italic) > 0 ? "italic " : "normal");
                    }

                    // Strikeout and underline are collected into one text-decoration value. Both
                    // set give "line-through underline"; strikeout alone gives "line-through "
                    // with a trailing space.
                    string textDecoration = string.Empty;
                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.FontStyleStrikeout) > StiConditionPermissions.None)
                    {
                        if (((int)font.Style & (int)FontStyle.Strikeout) > 0)
                        {
                            textDecoration += "line-through ";
                        }
                    }
                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.FontStyleUnderline) > StiConditionPermissions.None)
                    {
                        if (((int)font.Style & (int)FontStyle.Underline) > 0)
                        {
                            textDecoration += "underline";
                        }
                    }
                    if (!string.IsNullOrEmpty(textDecoration))
                    {
                        hashCss.Add("textDecoration", textDecoration);
                    }

                    if ((cell.Field.ConditionPermissions & StiConditionPermissions.TextColor) > StiConditionPermissions.None)
                    {
                        var textBrushColor = (cell.Field.ConditionTextBrush as StiSolidBrush).Color;
                        // The indexer is used instead of Add because the negative colour may
                        // already hold the "color" key.
                        hashCss["color"] = $"rgba({textBrushColor.R}, {textBrushColor.G}, {textBrushColor.B}, {textBrushColor.A})";
                    }
                }
            }
            #endregion

            // Horizontal alignments map to CSS text-align, with Width mapping to justify; any
            // other value adds nothing.
            var textAlignment = (cell.Field as StiText)?.HorAlignment;

            if (textAlignment != null)
            {
                switch (textAlignment)
                {
                    case StiTextHorAlignment.Left:
                        hashCss.Add("text-align", "left");
                        break;
                    case StiTextHorAlignment.Right:
                        hashCss.Add("text-align", "right");
                        break;
                    case StiTextHorAlignment.Center:
                        hashCss.Add("text-align", "center");
                        break;
                    case StiTextHorAlignment.Width:
                        hashCss.Add("text-align", "justify");
                        break;
                }
            }

            if (hashCss.Count > 0)
            {
                item.Add("style", hashCss);
            }

            #endregion

            return item;
        }

        /// <summary>
        /// Paints every cell that has a field. In export mode it uses Arial scaled by scaleFactor,
        /// bold in the header area, with transparent background and black text. Otherwise row
        /// headers, data, totals and column headers take the element's colours, fall back to the
        /// style, and give way to brushes from conditions. The border colour comes from the style
        /// in both modes.
        /// </summary>
        public static void ApplyStyle(StiPivotTableElement pivot, StiCrossTab crossTab, bool exportDataOnly, double scaleFactor)
        {
            var style = StiDashboardStyleHelper.GetPivotTableStyle(pivot);
            var cells = crossTab.CrossTabInfo.Cross.Cells;
            var headersBounds = GetHeadersBounds(cells);
            // The cells are Cells[column][row]: the column headers start after the header columns (X), the row headers
            // below the header rows (Y).
            int height = headersBounds.Top;
            int width = headersBounds.Left;

            for (var i = 0; i < cells.Length; i++)
            {
                for (var j = 0; j < cells[i].Length; j++)
                {
                    var cell = cells[i][j];
                    if (cell.Field != null)
                    {
                        // With the engine's memory optimization on, a cell with empty text gets
                        // its own clone of the field before brushes and fonts are written below.
                        // FieldCloned keeps the clone to once per cell.
                        if (StiOptions.Engine.CrossTab.MemoryOptimization)
                        {
                            if ((cell.Field as StiSimpleText).Text == null || (cell.Field as StiSimpleText).Text.Value == "")
                            {
                                if (!cell.FieldCloned)
                                {
                                    cell.Field = cell.Field.Clone() as StiCrossField;
                                    cell.FieldCloned = true;
                                }
                            }
                        }

                        // Outer indexes before the first column header and inner indexes above the
                        // first row header count as the header area.
                        var isHeader = i < width || j < height;

                        if (exportDataOnly)
                        {
                            (cell.Field as StiText).Font = new Font("Arial", (float)(10 * scaleFactor), !isHeader ? FontStyle.Regular : FontStyle.Bold);
                            (cell.Field as StiText).Brush = new StiSolidBrush(Color.Transparent);
                            (cell.Field as StiText).TextBrush = new StiSolidBrush(Color.Black);
                        }
                        else
                        {
                            var isTotal = cell.Field is StiCrossTotal;

                            // StiCrossRow fields get row-header styling wherever they sit. The
                            // other header-area cells split into those left of the column headers
                            // and not above the row headers, which get row styling, and the rest,
                            // which get column styling.
                            if (cell.Field is StiCrossRow)
                            {
                                (cell.Field as StiText).Brush = cell.Field.ConditionBrush ?? new StiSolidBrush(GetColor(pivot.Cells.Rows.BackColor, style.RowHeaderBackColor));
                                (cell.Field as StiText).TextBrush = cell.Field.ConditionTextBrush ?? new StiSolidBrush(GetColor(pivot.Cells.Rows.ForeColor, style.RowHeaderForeColor));
                                (cell.Field as StiText).Font = pivot.GetRowFont();
                            }
                            else if (!isHeader)
                            {
                                // Alternation follows the inner index: odd inner indexes count as
                                // interlaced. Data and total cells use different element colours
                                // and fonts, and only this branch scales the font by scaleFactor.
                                var backColor = GetBackColor(pivot, pivot.Cells, style, j % 2 != 0, isTotal);
                                var foreColor = GetForeColor(pivot, pivot.Cells, style, j % 2 != 0, isTotal);

                                (cell.Field as StiText).Brush = cell.Field.ConditionBrush ?? new StiSolidBrush(backColor);
                                (cell.Field as StiText).TextBrush = cell.Field.ConditionTextBrush ?? new StiSolidBrush(foreColor);
                                (cell.Field as StiText).Font = ChangeFontSize(!isTotal ? pivot.GetDataFont() : pivot.GetTotalFont(), scaleFactor);
                            }
                            else if (i < width && j >= height)
                            {
                                (cell.Field as StiText).Brush = cell.Field.ConditionBrush ?? new StiSolidBrush(GetColor(pivot.Cells.Rows.BackColor, style.RowHeaderBackColor));
                                (cell.Field as StiText).TextBrush = cell.Field.ConditionTextBrush ?? new StiSolidBrush(GetColor(pivot.Cells.Rows.ForeColor, style.RowHeaderForeColor));
                                (cell.Field as StiText).Font = pivot.GetRowFont();
                            }
                            else
                            {
                                (cell.Field as StiText).Brush = cell.Field.ConditionBrush ?? new StiSolidBrush(GetColor(pivot.Cells.Columns.BackColor, style.ColumnHeaderBackColor));
                                (cell.Field as StiText).TextBrush = cell.Field.ConditionTextBrush ?? new StiSolidBrush(GetColor(pivot.Cells.Columns.ForeColor, style.ColumnHeaderForeColor));
                                (cell.Field as StiText).Font = pivot.GetColumnFont();
                            }
                        }

                        (cell.Field as StiText).Border.Color = style.LineColor;
                    }
                }
            }
        }

        /// <summary>
        /// A Transparent element colour means "not set", and then the style's normal or alternating
        /// colour is used. A set colour is used as it is for normal cells. For alternating cells it
        /// is lightened by 25 on dark styles and darkened by 25 otherwise. Totals read
        /// Totals.BackColor instead of Data.BackColor.
        /// </summary>
        internal static Color GetBackColor(IStiElement element, StiTableCells cells, StiPivotElementStyle style, bool isInterlaced, bool isTotal)
        {
            var backColor = !isTotal ? cells.Data.BackColor : cells.Totals.BackColor;

            if (cells == null || backColor == Color.Transparent)
            {
                if (!isInterlaced)
                {
                    return style.CellBackColor;
                }
                else
                {
                    return style.AlternatingCellBackColor;
                }
            }
            else
            {
                if (!isInterlaced)
                {
                    return backColor;
                }
                else
                {
                    return StiDashboardStyleHelper.IsDarkStyle(element) ? StiColorUtils.Light(backColor, 25) : StiColorUtils.Dark(backColor, 25);
                }
            }
        }

        /// <summary>
        /// Uses the same fallback as GetBackColor, but a set colour is returned unchanged for
        /// alternating cells too.
        /// </summary>
        internal static Color GetForeColor(IStiElement element, StiTableCells cells, StiPivotElementStyle style, bool isInterlaced, bool isTotal)
        {
            var foreColor = !isTotal ? cells.Data.ForeColor : cells.Totals.ForeColor;

            if (cells == null || foreColor == Color.Transparent)
            {
                return !isInterlaced ? style.CellForeColor : style.AlternatingCellForeColor;
            }
            else
            {
                return foreColor;
            }
        }

        /// <summary>
        /// Returns the element colour unless it is Transparent, which counts as unset and yields
        /// the style colour.
        /// </summary>
        private static Color GetColor(Color element, Color style)
        {
            return element == Color.Transparent ? style : element;
        }

        /// <summary>
        /// Fills the cross engine of masterCrossTab from dataTable. It sorts the cross fields by
        /// kind and copies every data row into a System.Data table: one column per field, plus a
        /// display column for headers and extra columns for summary arguments. It registers that
        /// table as the temporary "pivot" source, runs StiCross.Create and adjusts borders. The
        /// finally block removes every StiPivotTableSource even when creation throws.
        /// </summary>
        public static void BuildCross(StiCrossTab masterCrossTab, StiDataTable dataTable, StiPivotTableElement pivot, double zoom = 1.0)
        {
            // Maps each meter expression to its position in the data rows; a repeated expression
            // keeps its last position.
            var meterIndex = new Hashtable();
            for (var i = 0; i < dataTable.Meters.Count; i++)
            {
                meterIndex[dataTable.Meters[i].Expression] = i;
            }

            masterCrossTab.CrossTabInfoV1.StartRow = 0;
            masterCrossTab.CrossTabInfoV1.StartCol = 0;

            var colFields = new StiComponentsCollection(null);
            var rowFields = new StiComponentsCollection(null);
            var sumFields = new StiComponentsCollection(null);
            var sumHeaderFields = new StiComponentsCollection(null);
            var colTitleFields = new StiComponentsCollection(null);
            var rowTitleFields = new StiComponentsCollection(null);
            var columns = pivot.Columns.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var rows = pivot.Rows.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var summaries = pivot.Summaries.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();

            StiCrossTitle leftCrossTitle = null;
            StiCrossTitle rightCrossTitle = null;
            StiCrossTitle summaryCrossTitle = null;

            var table = new System.Data.DataTable();

            // Only cross cells, titles and summary headers are handled. Titles are sorted by the
            // TypeOfComponent prefix that UpdateCrossTab gave them, and the other fields by type.
            foreach (StiComponent field in masterCrossTab.Components)
            {
                if (field is StiCrossCell || field is StiCrossTitle || field is StiCrossSummaryHeader)
                {
                    var rowField = field as StiCrossRow;
                    var colField = field as StiCrossColumn;
                    var titleField = field as StiCrossTitle;
                    var summaryField = field as StiCrossSummary;
                    var sumheaderField = field as StiCrossSummaryHeader;

                    if (titleField != null)
                    {
                        if (titleField.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                        {
                            rowTitleFields.Add(titleField);
                        }
                        if (titleField.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                        {
                            colTitleFields.Add(titleField);
                        }
                        if (titleField.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                        {
                            leftCrossTitle = titleField;
                        }
                        if (titleField.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                        {
                            rightCrossTitle = titleField;
                        }
                        if (titleField.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                        {
                            summaryCrossTitle = titleField;
                        }
                    }
                    else
                    {
                        if (rowField != null)
                        {
                            rowFields.Add(rowField);

                            // A hidden total stays in the field list but gets zero size along its
                            // direction: height for row totals, width for column totals.
                            if (!rowField.IsTotalVisible)
                            {
                                rowField.Total.Height = 0;
                            }
                        }

                        if (colField != null)
                        {
                            colFields.Add(colField);

                            if (!colField.IsTotalVisible)
                            {
                                colField.Total.Width = 0;
                            }
                        }

                        // Summaries disabled by a condition or not enabled are left out of
                        // sumFields and argument processing. They still get their own data column
                        // further down.
                        if (summaryField != null && !summaryField.DisabledByCondition && summaryField.Enabled)
                        {
                            sumFields.Add(summaryField);

                            // Arguments are rebuilt from scratch on each call, so a second run
                            // over the same field does not keep earlier entries.
                            summaryField.Arguments.Clear();
                            // While this summary is parsed, the cached table holds each data
                            // source whose name contains a space after its first character. The
                            // key is the name in lower case with spaces removed, e.g. "Order
                            // Details" becomes "orderdetails". The table is cleared again once the
                            // summary and its conditions are done.
                            var cachedDataSources = summaryField.Report.Dictionary.DataSources.CachedDataSources;
                            cachedDataSources.Clear();

                            foreach (StiDataSource cachedDs in summaryField.Report.Dictionary.DataSources)
                            {
                                if (cachedDs.Name.IndexOf(" ") > 0)
                                {
                                    cachedDataSources.Add(cachedDs.Name.ToLowerInvariant().Replace(" ", ""), cachedDs);
                                }
                            }

                            try
                            {
                                var parameters = new StiParserParameters { ReturnAsmList = true };
                                // With ReturnAsmList the parser returns its command list instead
                                // of a value. The data-source field pushes in that list show which
                                // fields the summary expression reads.
                                var result = StiParser.ParseTextValue(summaryField.Value?.Value, summaryField, null, parameters) as List<StiParser.StiAsmCommand>;
                                var dsCommands = result.Where(c => c.Type == StiParser.StiAsmCommandType.PushDataSourceField).ToList();

                                // A summary that reads more than one field becomes a measure-based
                                // complex summary. Each distinct field becomes an argument named
                                // after itself, valued as the summary type applied to it, and gets
                                // a data column. Example: fields A and B with Sum give A to
                                // "Sum(A)" and B to "Sum(B)". One field or none leaves the summary
                                // as it was, and parse errors are ignored.
                                if (dsCommands.Count > 1)
                                {
                                    dsCommands.ForEach((StiParser.StiAsmCommand c) =>
                                    {
                                        var arg = c.Parameter1 as string;
                                        if (!summaryField.Arguments.ContainsKey(arg))
                                        {
                                            summaryField.Arguments.Add(arg, $"{summaryField.Summary}({arg})");
                                            // if Columns doesn't contains the argument  
                                            if (!table.Columns.Contains(arg))
                                            {
                                                var arg1 = new System.Data.DataColumn(arg, typeof(object));
                                                table.Columns.Add(arg1);
                                            }
                                        }
                                    });

                                    summaryField.ComplexExpression = true;
                                    summaryField.SummaryCalculationMode = StiSummaryCalculationMode.Measures;
                                }

                            }
                            catch
                            {
                            }

                            // Each condition's filter expression is parsed to find fields read
                            // inside pushed values, and those fields become arguments too. The
                            // expression GetCondition stored under "*StiConditionExpression*" plus
                            // the field name is then rewritten so that "Sum(A)" reads plain A.
                            // Errors are ignored one condition at a time.
                            summaryField.Conditions.Cast<StiBaseCondition>().ToList().ForEach(condition =>
                            {
                                var exp = "{" + (condition as StiFilter).Expression + "}";
                                try
                                {
                                    var parameters = new StiParserParameters { ReturnAsmList = true };
                                    var result = StiParser.ParseTextValue(exp, summaryField, null, parameters) as List<StiParser.StiAsmCommand>;
                                    List<StiParser.StiAsmCommand> pushCommands = new List<StiParser.StiAsmCommand>();

                                    result.Where(c => c.Type == StiParser.StiAsmCommandType.PushValue).ToList().ForEach(p =>
                                    {
                                        var list = (p.Parameter1 as List<StiParser.StiAsmCommand>)?.Where(c => c.Type == StiParser.StiAsmCommandType.PushDataSourceField)?.ToList();
                                        if (list != null)
                                        {
                                            pushCommands.AddRange(list);
                                        }
                                    });

                                    var list2 = (summaryField.Report.Engine.ParserConversionStore["*StiConditionExpression*" + summaryField.Name] as ArrayList);

                                    // The stored entry is found by reference on the condition
                                    // object, which GetCondition used as the entry key.
                                    var index = list2.Cast<DictionaryEntry>().ToList().FindIndex(d => d.Key == condition);

                                    string storedExpression = ((DictionaryEntry)list2[index]).Value as string;

                                    pushCommands.ForEach((StiParser.StiAsmCommand c) =>
                                    {
                                        string arg = c.Parameter1 as string;
                                        if (!summaryField.Arguments.ContainsKey(arg))
                                        {
                                            summaryField.Arguments.Add(arg, $"{summaryField.Summary}({arg})");
                                            System.Data.DataColumn arg1 = new System.Data.DataColumn(arg, typeof(object));
                                            table.Columns.Add(arg1);
                                        }

                                        // Runs for every push, including fields already recorded
                                        // as arguments, so every Summary(field) spelling in the
                                        // stored text is replaced.
                                        storedExpression = storedExpression.Replace($"{summaryField.Summary}({arg})", arg);
                                    });

                                    // The rewritten entry replaces the old one but moves to the
                                    // end of the list.
                                    list2.RemoveAt(index);
                                    list2.Add(new DictionaryEntry(condition, storedExpression));
                                }
                                catch { }
                            });

                            cachedDataSources.Clear();
                        }

                        if (sumheaderField != null)
                        {
                            sumHeaderFields.Add(sumheaderField);
                        }

                        // Every non-title field gets a column named after it, which is how the
                        // rows below and the cross engine address its values. Headers also get a
                        // "Display__" column for the shown value.
                        var column = new System.Data.DataColumn(field.Name, typeof(object));
                        table.Columns.Add(column);

                        if (field is StiCrossHeader)
                        {
                            column = new System.Data.DataColumn("Display__" + field.Name, typeof(object));
                            table.Columns.Add(column);
                        }
                    }
                }
            }

            // Each data row becomes one table row, and Next is called on the cross tab once per
            // copied row.
            foreach (object[] row in dataTable.Rows)
            {
                var dataRow = table.NewRow();

                foreach (StiCrossField crossField in masterCrossTab.Components)
                {
                    if (!(crossField is StiCrossSummaryHeader))
                    {
                        var crossCell = crossField as StiCrossCell;
                        if (crossCell != null)
                        {
                            // A field whose alias is not a meter expression gets null. A list
                            // value keeps only its first element, and every integral or floating
                            // primitive becomes decimal, e.g. int 5 becomes 5m and double 2.5
                            // becomes 2.5m.
                            var val = meterIndex.Contains(crossField.Alias) ? row[(int)meterIndex[crossField.Alias]] : null;

                            if (val.IsList())
                            {
                                val = val.ToList()?.FirstOrDefault();
                            }

                            if (val is double || val is float || val is int || val is long || val is uint || val is ulong || val is byte || val is short || val is sbyte || val is ushort)
                            {
                                val = Convert.ToDecimal(val);
                            }

                            dataRow[crossCell.Name] = val;

                            // The display column takes the raw meter value again. It is unwrapped
                            // from a list but not converted to decimal, and null becomes an empty
                            // string.
                            if (crossCell is StiCrossHeader)
                            {
                                var displayVal = row[(int)meterIndex[crossField.Alias]];

                                if (displayVal.IsList())
                                {
                                    displayVal = displayVal.ToList()?.FirstOrDefault();
                                }

                                if (displayVal == null)
                                {
                                    displayVal = string.Empty;
                                }

                                dataRow["Display__" + crossField.Name] = displayVal;
                            }

                            if (crossCell is StiCrossSummary)
                            {
                                var currentSummary = crossCell as StiCrossSummary;
                                foreach (string key in currentSummary.Arguments.Keys)
                                {
                                    var arg = currentSummary.Arguments[key] as string;

                                    // Argument values come from the meter whose expression equals
                                    // the argument text. Arguments are written with the summary
                                    // type, and SetSummaryType sets Sum for Count and
                                    // DistinctCount meters. So the Count( and CountDistinct(
                                    // spellings of the same text are tried next, and when none is
                                    // found the value is null.
                                    if (meterIndex.Contains(arg))
                                    {
                                        dataRow[key] = row[(int)meterIndex[arg]];
                                    }
                                    else if (meterIndex.Contains(arg.Replace("Sum(", "Count(")))
                                    {
                                        dataRow[key] = row[(int)meterIndex[arg.Replace("Sum(", "Count(")]];
                                    }
                                    else if (meterIndex.Contains(arg.Replace("Sum(", "CountDistinct(")))
                                    {
                                        dataRow[key] = row[(int)meterIndex[arg.Replace("Sum(", "CountDistinct(")]];
                                    }
                                    else
                                    {
                                        dataRow[key] = null;
                                    }
                                }
                            }
                        }
                        else if (crossField is StiCrossTitle crossTitle)
                        {
                            // A title with an alias takes its text from the current row, with null
                            // read as empty, so after the loop it shows the last row's value.
                            if (!string.IsNullOrEmpty(crossTitle.Alias))
                            {
                                var val = row[(int)meterIndex[crossField.Alias]];

                                if (val.IsList())
                                {
                                    val = val.ToList()?.FirstOrDefault();
                                }

                                if (val == null)
                                {
                                    val = string.Empty;
                                }

                                (crossTitle as StiSimpleText).SetTextInternal(val?.ToString());
                            }
                        }
                    }
                }

                table.Rows.Add(dataRow);
                masterCrossTab.Next();
            }

            // A new StiCross replaces any previous one and receives the field lists collected
            // above. Its CrossTab link is cleared again right after Create.
            var cross = masterCrossTab.CrossTabInfo.Cross = new StiCross();
            cross.DesignTime = false;
            cross.ColFields = colFields;
            cross.RowFields = rowFields;
            cross.SumFields = sumFields;
            cross.SumHeaderFields = sumHeaderFields;
            cross.ColTitleFields = colTitleFields;
            cross.RowTitleFields = rowTitleFields;
            cross.LeftCrossTitle = leftCrossTitle;
            cross.RightCrossTitle = rightCrossTitle;
            cross.SummaryCrossTitle = summaryCrossTitle;
            cross.CrossTab = masterCrossTab;
            masterCrossTab.DataSourceName = "pivot";

            // The table is exposed through a temporary data source named "pivot" whose columns
            // mirror the table columns. It uses the cross tab report's dictionary.
            var ds = new StiPivotTableSource("pivot", "pivot");
            ds.Dictionary = masterCrossTab.Report.Dictionary;

            foreach (System.Data.DataColumn column in table.Columns)
            {
                ds.Columns.Add(new StiDataColumn(column.ColumnName));
            }

            ds.DataTable = table;

            table.TableName = "pivot";

            try
            {
                masterCrossTab.Report.Dictionary.DataSources.Add(ds);

                // Fewer than two visible summaries force UpToDown whatever the element's setting;
                // with two or more the element's direction is used.
                if (summaries?.Count < 2)
                {
                    masterCrossTab.SummaryDirection = StiSummaryDirection.UpToDown;
                }
                else
                {
                    masterCrossTab.SummaryDirection = pivot.SummaryDirection;
                }

                cross.IsPivot = true;
                // Builds the cell grid from the table; Cells, Widths and Fields are filled from
                // here on for the code below and for callers.
                cross.Create(table, masterCrossTab.Report, masterCrossTab.SummaryDirection, masterCrossTab.EmptyValue);
                cross.CrossTab = null;

                // The limits are the page size in report units. UpdateCrossTab sets them again,
                // scaled by zoom, after this method returns.
                masterCrossTab.CrossTabInfo.Cross.MaxWidth = (decimal)masterCrossTab.Page.Width;
                masterCrossTab.CrossTabInfo.Cross.MaxHeight = (decimal)masterCrossTab.Page.Height;

                var style = StiDashboardStyleHelper.GetPivotTableStyle(pivot);
                bool onlySummaries = rows.Count == 0 && columns.Count == 0 && summaries.Count > 0;

                #region Only Summaries

                // With no visible rows or columns the grid is rebuilt by hand. Outer index 0 holds
                // one label cell per summary and outer index 1 the matching value cell, and each
                // cell is its own parent.
                if (onlySummaries)
                {
                    cross.Init(2, summaries.Count);
                    for (int col = 0; col < summaries.Count; col++)
                    {
                        var summary = summaries[col];
                        var field = new StiCrossColumn();
                        field.Alias = summary.Expression;
                        field.Name = $"CrossTab_Sum{col}";

                        field.Page = masterCrossTab.Page;
                        field.HorAlignment = StiTextHorAlignment.Center;
                        field.TextFormat = summary.TextFormat.Clone() as StiFormatService;
                        field.Guid = Guid.NewGuid().ToString().Replace("-", "");
                        field.Font = pivot.GetDataFont();
                        // The border sides depend on position: the last summary gets Top and
                        // Right, the first gets Right and Bottom, and those between get Top, Right
                        // and Bottom.
                        field.Border = new StiBorder(col == summaries.Count - 1 ? StiBorderSides.Top | StiBorderSides.Right : col == 0 ? StiBorderSides.Right | StiBorderSides.Bottom : StiBorderSides.Top | StiBorderSides.Right | StiBorderSides.Bottom, style.LineColor, 1, StiPenStyle.Solid);
                        field.Height = StiElementConsts.Table.GetHeight(field.Font, 1);
                        field.Margins = new StiMargins(FieldMargin);
                        field.HideZeros = summary.HideZeros;

                        masterCrossTab.CrossTabInfo.Cross.Cells[0][col] = new StiCell();
                        masterCrossTab.CrossTabInfo.Cross.Cells[0][col].Text = GetLabel(summary);
                        masterCrossTab.CrossTabInfo.Cross.Cells[0][col].Field = field;
                        masterCrossTab.CrossTabInfo.Cross.Cells[0][col].ParentCell = masterCrossTab.CrossTabInfo.Cross.Cells[0][col];

                        // The value is read from the first data row at the summary's position, so
                        // the summaries are taken to be the first columns, in order. A non-general
                        // format formats the value, otherwise ToString is used; with no rows the
                        // text is empty.
                        string strVal = (summary.TextFormat != null && !(summary.TextFormat is StiGeneralFormatService)) ?
                            (dataTable.Rows.Count > 0 ? summary.TextFormat.Format((dataTable.Rows as List<object[]>)[0][col]) : string.Empty) :
                            (dataTable.Rows.Count > 0 ? (dataTable.Rows as List<object[]>)[0][col]?.ToString() : string.Empty);

                        var field2 = new StiCrossSummary();
                        field2.Name = $"CrossTab_Sum{col}";
                        field2.Value.Value = strVal;

                        field2.Page = masterCrossTab.Page;
                        field2.HorAlignment = StiTextHorAlignment.Right;
                        field2.TextFormat = summary.TextFormat.Clone() as StiFormatService;
                        field2.Guid = Guid.NewGuid().ToString().Replace("-", "");
                        field2.Font = pivot.GetDataFont();
                        field2.Border = new StiBorder(StiBorderSides.None, style.LineColor, 1, StiPenStyle.Solid);
                        field2.Height = StiElementConsts.Table.GetHeight(field2.Font, 1);
                        field2.Margins = new StiMargins(FieldMargin);

                        masterCrossTab.CrossTabInfo.Cross.Cells[1][col] = new StiCell();
                        masterCrossTab.CrossTabInfo.Cross.Cells[1][col].Field = field2;
                        masterCrossTab.CrossTabInfo.Cross.Cells[1][col].Text = strVal;
                        masterCrossTab.CrossTabInfo.Cross.Cells[1][col].ParentCell = masterCrossTab.CrossTabInfo.Cross.Cells[1][col];
                    }
                }

                #endregion

                // Right-to-left layout is applied to the finished grid before auto-sizing.
                if (masterCrossTab.RightToLeft)
                {
                    StiCrossTabHelper.MakeRightToLeft(masterCrossTab);
                }

                masterCrossTab.CrossTabInfo.Cross.AlignToGrid = false;
                masterCrossTab.CrossTabInfo.Cross.DoAutoSize();

                // For normal pivots each cell's margins are cloned before borders change. The
                // outer edge then loses its border: Left on outer index 0, Top on inner index 0,
                // Right on the last outer index and Bottom on the last inner index.
                if (!onlySummaries)
                {
                    for (var row = 0; row < cross.Cells.Length; row++)
                    {
                        for (var col = 0; col < cross.Cells[row].Length; col++)
                        {
                            if (cross.Cells[row][col].Field != null)
                            {
                                (cross.Cells[row][col].Field as StiText).Margins = (cross.Cells[row][col].Field as StiText).Margins.Clone() as StiMargins;

                                if (row == 0)
                                {
                                    (cross.Cells[row][col].Field as StiText).Border.Side &= ~StiBorderSides.Left;
                                }
                                if (col == 0)
                                {
                                    (cross.Cells[row][col].Field as StiText).Border.Side &= ~StiBorderSides.Top;
                                }
                                if (row == cross.Cells.Length - 1)
                                {
                                    (cross.Cells[row][col].Field as StiText).Border.Side &= ~StiBorderSides.Right;
                                }
                                if (col == cross.Cells[row].Length - 1)
                                {
                                    (cross.Cells[row][col].Field as StiText).Border.Side &= ~StiBorderSides.Bottom;
                                }
                            }
                        }
                    }

                    // Marks where the data area starts. Example: two visible columns, one row and
                    // two UpToDown summaries give 3 for the inner start and 2 for the outer start.
                    // Cells at or beyond both starts keep only their Left and Right borders.
                    var rowFieldsColumn = columns.Count + (rows.Count > 0 ? 1 : 0);
                    var rowFieldsRow = (rows.Count == 0 ? 1 : rows.Count) + ((summaries.Count > 1 && pivot.SummaryDirection == StiSummaryDirection.UpToDown) ? 1 : 0);
                    for (var col = rowFieldsColumn; col < cross.Cells[0].Length; col++)
                    {
                        for (var row = rowFieldsRow; row < cross.Cells.Length; row++)
                        {
                            var field = cross.Cells[row][col].Field as StiText;
                            if (field != null)
                            {
                                field.Border.Side = StiBorderSides.Left | StiBorderSides.Right;
                            }
                        }
                    }

                    // With several summaries, every cell at the outer index just before the data
                    // area gets a full border whose width is scaled by zoom.
                    if (cross.SumFields.Count > 1)
                    {
                        for (var row = 0; row < cross.Cells[0].Length; row++)
                        {
                            var field = cross.Cells[rowFieldsRow - 1][row].Field as StiText;
                            if (field != null)
                            {
                                field.Border = new StiBorder(StiBorderSides.Bottom | StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Top, style.LineColor, 1 * zoom, StiPenStyle.Solid);
                            }
                        }
                    }

                    // The first cell loses its Left and Top sides by keeping only Right and
                    // Bottom.
                    var firstTableCell = cross.Cells[0][0].Field as StiText;
                    if (firstTableCell != null)
                    { //hide top border
                        firstTableCell.Border.Side = StiBorderSides.Right | StiBorderSides.Bottom;
                    }
                }
            }
            finally
            {
                // ToList copies each collection so items can be removed during the loop. Both
                // dictionaries are cleaned because ConvertToCrossTab gives its report the pivot
                // report's data source collection. Synchronize then runs on the pivot report's
                // dictionary.
                foreach (var datasource in masterCrossTab.Report.Dictionary.DataSources.ToList())
                {
                    if (datasource is StiPivotTableSource)
                    {
                        masterCrossTab.Report.Dictionary.DataSources.Remove(datasource);
                    }
                }

                foreach (var datasource in pivot.Report?.Dictionary?.DataSources.ToList())
                {
                    if (datasource is StiPivotTableSource)
                    {
                        pivot.Report.Dictionary.DataSources.Remove(datasource);
                    }
                }

                pivot.Report.Dictionary.Synchronize();
            }
        }

        /// <summary>
        /// Builds a detached cross tab. A temporary interpreted report gets the pivot report's
        /// unit, culture, variables and data sources. Its single page holds the cross tab only
        /// while UpdateCrossTab runs; the cross tab is then removed and returned.
        /// </summary>
        public static StiCrossTab ConvertToCrossTab(StiPivotTableElement pivot, StiDataTable dataTable, double zoom = 1.0)
        {
            // The report zoom stays 1, and the caller's zoom is applied to each field instead.
            // Without a pivot report the unit falls back to hundredths of an inch.
            var report = new StiReport
            {
                CalculationMode = StiCalculationMode.Interpretation,
                Info = { Zoom = 1.0 },
                ReportUnit = (StiReportUnitType)(pivot?.Report != null ? pivot.Report.ReportUnit : StiReportUnitType.HundredthsOfInch)
            };

            if (pivot != null)
            {
                if (pivot.Report?.Culture != null)
                {
                    report.Culture = pivot.Report.Culture;
                }
            }

            var engine = new StiEngine(report);
            report.Engine = engine;

            var page = new StiPage(report);
            report.Pages.Add(page);
            // The pivot report's variable and data source collections are assigned to the new
            // dictionary. The "pivot" source that BuildCross adds therefore lands in them, and its
            // finally block removes it from both reports.
            report.Dictionary.Variables = pivot.Report.Dictionary.Variables;
            report.Dictionary.DataSources = pivot.Report.Dictionary.DataSources;

            var masterCrossTab = new StiCrossTab
            {
                Name = "CrossTab",
                CrossTabStyle = null,
                CrossTabStyleIndex = 9,
            };

            // The cross tab must be on the page during the update because fields take
            // crossTab.Page and sizes use crossTab.Report.
            page.Components.Add(masterCrossTab);

            UpdateCrossTab(masterCrossTab, pivot, dataTable, zoom);
            page.Components.Remove(masterCrossTab);

            return masterCrossTab;
        }

        /// <summary>
        /// Creates cross fields for the visible rows, columns and summaries, plus totals, summary
        /// headers and titles, then removes every component not recorded in remappedFields. With
        /// build false it stops after setting DataSourceName. Otherwise it points drill-down and
        /// link expressions at the pivot columns and calls BuildCross. It then fills cell texts,
        /// auto-sizes and places each field's rectangle.
        /// </summary>
        internal static void UpdateCrossTab(StiCrossTab crossTab, StiPivotTableElement pivot, StiDataTable dataTable, double zoom, bool build = true)
        {
            // Totals made by CreateRowTotal and CreateColTotal, keyed by the owning header's guid.
            var createdTotals = new Hashtable();

            var CreatedRowTotals = new List<StiCrossTotal>();
            var CreatedColTotals = new List<StiCrossTotal>();
            var CreatedSumHeaders = new List<StiCrossSummaryHeader>();
            var dataSourceName = "";

            // The keep-set: any component of the cross tab not stored here is removed near the
            // end.
            var remappedFields = new Hashtable();
            var remappedFieldsToFields = new Hashtable();

            // Designer text aliases are cleared only when a designer is attached to the report.
            if (crossTab.Report.Designer != null)
            {
                crossTab.Report.Designer.TextAliasesHash.Clear();
            }

            CreatedRowTotals.Clear();
            CreatedColTotals.Clear();

            var rowHeaders = new List<StiCrossRow>();
            var colHeaders = new List<StiCrossColumn>();
            var componentKeys = new Hashtable();

            var style = StiDashboardStyleHelper.GetPivotTableStyle(pivot);

            var columns = pivot.Columns.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var rows = pivot.Rows.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            var summaries = pivot.Summaries.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();

            // Maps a meter expression, or a summary value without braces, to its cross field name.
            // It is used later to rewrite drill-down parameters, hyperlinks and tooltips to
            // "pivot.<field name>".
            var resultHash = new Hashtable();
            int index = 0;

            foreach (var pivotRow in rows)
            {
                var f1 = new StiCrossRow();
                f1.ShowTotal = pivotRow.ShowTotal;
                f1.Alias = pivotRow.Expression;

                // Value and DisplayValue share the braced expression, e.g. "{Orders.Country}".
                f1.Value.Value = (string)(f1.DisplayValue.Value = "{" + pivotRow.Expression + "}");

                // The data source name is the text before the first dot of the first row or column
                // expression that has a dot, e.g. "Orders" from "Orders.Country". It stays empty
                // when no expression has one.
                if (string.IsNullOrEmpty(dataSourceName) && pivotRow.Expression.Length > 0 && pivotRow.Expression.IndexOf(".", StringComparison.Ordinal) >= 0)
                {
                    dataSourceName = pivotRow.Expression.Substring(0, pivotRow.Expression.IndexOf(".", StringComparison.Ordinal));
                }

                f1.Page = null;
                f1.Name = $"{crossTab.Name}_Row{index + 1}";

                f1.Page = crossTab.Page;
                f1.HorAlignment = (StiTextHorAlignment)Enum.Parse(typeof(StiTextHorAlignment), pivotRow.HorAlignment.ToString());

                f1.TextFormat = pivotRow.TextFormat.Clone() as StiFormatService;
                f1.Guid = Guid.NewGuid().ToString().Replace("-", "");
                f1.MeterKey = pivotRow.Key;
                f1.WordWrap = pivotRow.Size.WordWrap;

                // Sizes are given in hundredths of an inch, scaled by zoom and converted to report
                // units, and a fixed Width overrides both limits. Example: Width 100 at zoom 1.5
                // sets both limits to 150 hundredths.
                f1.Margins = new StiMargins(FieldMargin * zoom);

                f1.SortDirection = pivotRow.SortDirection;
                f1.ExpandExpression = pivotRow.ExpandExpression;

                if (pivotRow.Size.MaxWidth > 0)
                {
                    f1.MaxSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotRow.Size.MaxWidth) * zoom), 0);
                }

                if (pivotRow.Size.MinWidth > 0)
                {
                    f1.MinSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotRow.Size.MinWidth) * zoom), 0);
                }

                // If Width Is Set Then Set Min Size Equal To Max Size
                if (pivotRow.Size.Width > 0)
                {
                    f1.MaxSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotRow.Size.Width) * zoom), 0);
                    f1.MinSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotRow.Size.Width) * zoom), 0);
                }

                // Expression to field name, e.g. "Orders.Country" to "CrossTab_Row1".
                resultHash[f1.Alias] = f1.Name;

                FillInteraction(pivotRow.DashboardInteraction, f1);

                SetTopN(f1, pivotRow.TopN, pivot);

                // Conditions are attached here because GetCondition also stores the filter
                // expressions that BuildCross reads back.
                GetCondition(pivot, pivotRow, f1, zoom, crossTab.Name + "_ColTotal" + (CreatedRowTotals.Count + 1).ToString());
                SetupTitle(pivot, f1, style, zoom);

                componentKeys[pivotRow] = f1;

                // Removing before adding places the field at the end of the component list.
                if (crossTab.Components.Contains(f1))
                {
                    crossTab.Components.Remove(f1);
                }
                crossTab.Components.Add(f1);

                remappedFields[f1] = f1;
                rowHeaders.Add(f1);

                // A new StiCrossRow starts without a total, so a row total is created, linked
                // through TotalGuid and added. A per-row TotalLabel replaces the default text.
                var rowtotal = f1.Total;
                if (rowtotal == null)
                {
                    rowtotal = CreateRowTotal(pivot, f1, createdTotals, style, zoom);

                    if (!string.IsNullOrWhiteSpace(pivotRow.TotalLabel))
                    {
                        rowtotal.Text.Value = pivotRow.TotalLabel;
                    }

                    f1.TotalGuid = rowtotal.Guid;
                    crossTab.Components.Add(rowtotal);
                }

                remappedFields[rowtotal] = rowtotal;
                CreatedRowTotals.Add(rowtotal);

                index++;
            }

            index = 0;
            // Columns repeat the row steps with StiCrossColumn fields and column totals; index
            // restarts at 0 for their names.
            foreach (var pivotColumn in columns)
            {
                var c1 = new StiCrossColumn();
                c1.ShowTotal = pivotColumn.ShowTotal;
                c1.Alias = pivotColumn.Expression;

                c1.Value.Value = (string)(c1.DisplayValue.Value = "{" + pivotColumn.Expression + "}");

                if (string.IsNullOrEmpty(dataSourceName) && pivotColumn.Expression.Length > 0 && pivotColumn.Expression.IndexOf(".", StringComparison.Ordinal) >= 0)
                {
                    dataSourceName = pivotColumn.Expression.Substring(0, pivotColumn.Expression.IndexOf(".", StringComparison.Ordinal));
                }

                c1.Page = null;
                c1.Name = $"{crossTab}_Column{index + 1}";

                c1.Page = crossTab.Page;
                c1.HorAlignment = (StiTextHorAlignment)Enum.Parse(typeof(StiTextHorAlignment), pivotColumn.HorAlignment.ToString());

                c1.Guid = Guid.NewGuid().ToString().Replace("-", "");
                c1.MeterKey = pivotColumn.Key;

                c1.WordWrap = pivotColumn.Size.WordWrap;
                c1.Margins = new StiMargins(FieldMargin * zoom);

                c1.SortDirection = pivotColumn.SortDirection;
                c1.ExpandExpression = pivotColumn.ExpandExpression;

                if (pivotColumn.Size.MinWidth > 0)
                {
                    c1.MinSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotColumn.Size.MinWidth) * zoom), 0);
                }

                if (pivotColumn.Size.MaxWidth > 0)
                {
                    c1.MaxSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotColumn.Size.MaxWidth) * zoom), 0);
                }

                // If Width Is Set Then Set Min And Max Sizes Equal To Width
                if (pivotColumn.Size.Width > 0)
                {
                    c1.MaxSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotColumn.Size.Width) * zoom), 0);
                    c1.MinSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotColumn.Size.Width) * zoom), 0);
                }

                resultHash[c1.Alias] = c1.Name;

                FillInteraction(pivotColumn.DashboardInteraction, c1);

                SetTopN(c1, pivotColumn.TopN, pivot);

                GetCondition(pivot, pivotColumn, c1, zoom, crossTab.Name + "_RowTotal" + (CreatedColTotals.Count + 1).ToString());
                c1.TextFormat = pivotColumn.TextFormat.Clone() as StiFormatService;
                SetupTitle(pivot, c1, style, zoom);

                // Links the pivot column to its field so the column-title loop below can find the
                // column's label and format.
                remappedFieldsToFields[pivotColumn] = c1;

                if (crossTab.Components.Contains(c1))
                {
                    crossTab.Components.Remove(c1);
                }
                crossTab.Components.Add(c1);

                remappedFields[c1] = c1;
                colHeaders.Add(c1);

                var coltotal = c1.Total;
                if (coltotal == null)
                {
                    coltotal = CreateColTotal(pivot, c1, createdTotals, CreatedColTotals, style, zoom);

                    if (!string.IsNullOrWhiteSpace(pivotColumn.TotalLabel))
                    {
                        coltotal.Text.Value = pivotColumn.TotalLabel;
                    }

                    c1.TotalGuid = coltotal.Guid;
                    crossTab.Components.Add(coltotal);
                }

                remappedFields[coltotal] = coltotal;
                CreatedColTotals.Add((StiCrossTotal)coltotal);

                index++;
            }

            // Summary names count from 1, e.g. CrossTab_Sum1, CrossTab_Sum2.
            var index2 = 1;
            foreach (var pivotSummary in summaries)
            {
                var s1 = new StiCrossSummary();     // Sum
                s1.Alias = pivotSummary.Expression;
                // SetSummaryType strips the aggregate from the expression and sets both the type
                // and the braced value. Example: "Sum(Orders.Price)" gives Sum and value
                // "{Orders.Price}".
                SetSummaryType(s1, pivotSummary.Expression);

                s1.Page = null;
                s1.Name = crossTab.Name + "_Sum" + index2.ToString();

                s1.Page = crossTab.Page;
                s1.HorAlignment = (StiTextHorAlignment)Enum.Parse(typeof(StiTextHorAlignment), pivotSummary.HorAlignment.ToString());

                s1.TextFormat = pivotSummary.TextFormat.Clone() as StiFormatService;
                s1.Guid = Guid.NewGuid().ToString().Replace("-", "");
                GetCondition(pivot, pivotSummary, s1, zoom, "");

                // The data font and the border width are scaled by zoom, and the height comes from
                // that scaled font.
                s1.Font = ChangeFontSize(pivot.GetDataFont(), zoom);
                s1.Border = new StiBorder((StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Top | StiBorderSides.Bottom), style.LineColor, (1 * zoom), StiPenStyle.Solid);
                s1.Height = StiElementConsts.Table.GetHeight(s1.Font, zoom);
                s1.Margins = new StiMargins(FieldMargin * zoom);
                s1.HideZeros = pivotSummary.HideZeros;

                if (!string.IsNullOrEmpty(s1.Value.Value))
                {
                    // The braces are cut off so the key is the inner text, e.g. "Orders.Price" to
                    // "CrossTab_Sum1".
                    resultHash[s1.Value.Value.Substring(1, s1.Value.Value.Length - 2)] = s1.Name;
                }

                FillInteraction(pivotSummary.DashboardInteraction, s1);

                if (pivotSummary.ShowHyperlink && !string.IsNullOrEmpty(pivotSummary.HyperlinkPattern))
                {
                    s1.Hyperlink.Value = pivotSummary.HyperlinkPattern;
                }

                // ShowToolTip takes the tooltip from the interaction. ShowHyperlink shows the
                // hyperlink pattern as a tooltip that is flagged to act as a link.
                if (pivotSummary.DashboardInteraction?.OnHover == StiInteractionOnHover.ShowToolTip)
                {
                    if (!string.IsNullOrEmpty(pivotSummary.DashboardInteraction?.ToolTip))
                    {
                        s1.ToolTip.Value = pivotSummary.DashboardInteraction.ToolTip;
                    }
                }

                if (pivotSummary.DashboardInteraction?.OnHover == StiInteractionOnHover.ShowHyperlink)
                {
                    if (!string.IsNullOrEmpty(pivotSummary.HyperlinkPattern))
                    {
                        s1.ToolTip.Value = pivotSummary.HyperlinkPattern;
                        s1.TooltipAsHyperlink = true;
                    }
                }

                if (pivotSummary.Size.MinWidth > 0)
                {
                    s1.MinSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotSummary.Size.MinWidth) * zoom), 0);
                }

                if (pivotSummary.Size.MaxWidth > 0)
                {
                    s1.MaxSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotSummary.Size.MaxWidth) * zoom), 0);
                }

                // If Width Is Set Then Set Min And Max Size Equal To Width
                if (pivotSummary.Size.Width > 0)
                {
                    s1.MaxSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotSummary.Size.Width) * zoom), 0);
                    s1.MinSize = new SizeD(crossTab.Report.Unit.ConvertFromHInches((pivotSummary.Size.Width) * zoom), 0);
                }

                remappedFieldsToFields[pivotSummary] = s1;

                remappedFields[s1] = s1;

                if (crossTab.Components.Contains(s1))
                {
                    crossTab.Components.Remove(s1);
                }

                crossTab.Components.Add(s1);
                index2++;
            }

            // CreatedSumHeaders starts empty on each call. So with two or more summaries one
            // header is created per summary, labelled with the summary label or its 1-based
            // position, e.g. "2" for the second unlabelled one.
            if (summaries.Count < 2)
            {
                foreach (var header in CreatedSumHeaders)
                {
                    if (crossTab.Components.Contains(header))
                    {
                        crossTab.Components.Remove(header);
                    }
                }
                CreatedSumHeaders.Clear();
            }
            else if (CreatedSumHeaders.Count > summaries.Count)
            {
                while (CreatedSumHeaders.Count > summaries.Count)
                {
                    var header = CreatedSumHeaders[CreatedSumHeaders.Count - 1];
                    if (crossTab.Components.Contains(header))
                    {
                        crossTab.Components.Remove(header);
                    }

                    CreatedSumHeaders.RemoveAt(CreatedSumHeaders.Count - 1);
                }
            }
            else if (CreatedSumHeaders.Count < summaries.Count)
            {
                while (CreatedSumHeaders.Count < summaries.Count)
                {
                    var header = new StiCrossSummaryHeader();

                    header.Text.Value = string.IsNullOrEmpty(summaries[CreatedSumHeaders.Count].Label) ? (CreatedSumHeaders.Count + 1).ToString() : summaries[CreatedSumHeaders.Count].Label;
                    header.Page = null;
                    header.Name = crossTab.Name + "_SumHeader" + (CreatedSumHeaders.Count + 1).ToString();

                    header.Margins = new StiMargins(FieldMargin * zoom);
                    header.TextBrush = new StiSolidBrush();
                    header.Font = pivot.GetRowFont();
                    header.Font = ChangeFontSize(header.Font, zoom);

                    header.Border.Size *= zoom;
                    header.Page = crossTab.Page;

                    crossTab.ApplyFieldStyle(header, true);

                    crossTab.Components.Add(header);
                    CreatedSumHeaders.Add(header);
                }
            }

            // Summary headers are added to the keep-set so the final cleanup leaves them in place.
            foreach (var sumHeader in CreatedSumHeaders)
            {
                remappedFields[sumHeader] = sumHeader;
            }

            // Totals get sequential names in list order, e.g. CrossTab_RowTotal1,
            // CrossTab_RowTotal2.
            var count = 1;
            foreach (StiCrossTotal total in CreatedRowTotals)
            {
                total.Page = null;
                total.Name = crossTab.Name + "_RowTotal" + (count++).ToString();
                total.Page = crossTab.Page;
            }

            count = 1;
            foreach (StiCrossColumnTotal total in CreatedColTotals)
            {
                total.Page = null;
                total.Name = crossTab.Name + "_ColTotal" + (count++).ToString();
                total.Page = crossTab.Page;
            }

            // Left and right titles need both visible rows and visible columns.
            bool hasPivot = columns.Count > 0 && rows.Count > 0;

            var crossTitlesCol = new List<StiCrossTitle>();
            var crossTitlesRow = new List<StiCrossTitle>();
            StiCrossTitle leftCrossTitle = null;
            StiCrossTitle rightCrossTitle = null;
            StiCrossTitle summaryCrossTitle = null;

            // Titles already on the cross tab are gathered by TypeOfComponent prefix, so matching
            // ones are kept instead of being made again.
            foreach (StiCrossField component in crossTab.Components)
            {
                if (component is StiCrossTitle)
                {
                    var tmprent = component as StiCrossTitle;
                    if (tmprent.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                    {
                        crossTitlesCol.Add(tmprent);
                    }
                    if (tmprent.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                    {
                        crossTitlesRow.Add(tmprent);
                    }
                    if (tmprent.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                    {
                        leftCrossTitle = tmprent;
                    }
                    if (tmprent.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                    {
                        rightCrossTitle = tmprent;
                    }
                    if (tmprent.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                    {
                        summaryCrossTitle = tmprent;
                    }
                }
            }

            // Column titles are made only when there are no visible rows. A title matches by
            // TypeOfComponent "Col:" plus the column field name, and a missing one is created with
            // the column's label and format.
            if (rows.Count == 0)
            {
                //create and add gross titles for columns
                foreach (var c1 in colHeaders)
                {
                    var name = "Col:" + c1.Name;
                    var findVal = false;

                    // The break right after Remove ends the enumeration before the changed list
                    // would be read again.
                    foreach (var cross in crossTitlesCol)
                    {
                        if (cross.TypeOfComponent == name)
                        {
                            crossTitlesCol.Remove(cross);
                            findVal = true;
                            remappedFields[cross] = cross;
                            break;
                        }
                    }

                    if (!findVal)
                    {
                        var label = string.Empty;
                        var title = new StiCrossTitle()
                        {
                            Name = c1.Name + "_Title",
                            TypeOfComponent = "Col:" + c1.Name,
                        };

                        foreach (var pivotColumn in columns)
                        {
                            if (remappedFieldsToFields[pivotColumn] == c1)
                            {
                                label = GetLabel(pivotColumn);
                                title.HorAlignment = StiTextHorAlignment.Center;
                                title.TextFormat = pivotColumn.TextFormat.Clone() as StiFormatService;
                            }
                        }

                        title.Text = new StiExpression(label);
                        SetupField(title, zoom);

                        SetupTitle(pivot, title, style, zoom);

                        crossTab.Components.Add(title);
                        remappedFields[title] = title;
                    }
                }
            }

            // Each row header always gets a "Row:" title, reused when one already exists.
            foreach (var r1 in rowHeaders)
            {
                var name = "Row:" + r1.Name;
                var findVal = false;

                foreach (var cross in crossTitlesRow)
                {
                    if (cross.TypeOfComponent == name)
                    {
                        crossTitlesRow.Remove(cross);
                        findVal = true;
                        remappedFields[cross] = cross;
                        break;
                    }
                }

                if (!findVal)
                {
                    var label = string.Empty;
                    var title = new StiCrossTitle();

                    foreach (var pivotRow in rows)
                    {
                        if (componentKeys[pivotRow] == r1)
                        {
                            label = GetLabel(pivotRow);
                            title.HorAlignment = StiTextHorAlignment.Center;
                            title.TextFormat = pivotRow.TextFormat.Clone() as StiFormatService;
                        }
                    }

                    SetupField(title, zoom);

                    title.Name = r1.Name + "_Title";
                    title.Text.Value = label;
                    title.TypeOfComponent = "Row:" + r1.Name;
                    SetupTitle(pivot, title, style, zoom);
                    crossTab.Components.Add(title);
                    remappedFields[title] = title;
                }
            }

            // A new left title shows the element title text. A new right title shows the column
            // labels joined with commas, e.g. "Year, Month".
            if (leftCrossTitle == null)
            {
                if (hasPivot)
                {
                    leftCrossTitle = new StiCrossTitle();
                    leftCrossTitle.Name = crossTab.Name + "_LeftTitle";
                    SetupField(leftCrossTitle, zoom);
                    if (pivot.Title != null)
                        leftCrossTitle.Text.Value = pivot.Title.Text;
                    leftCrossTitle.TypeOfComponent = "LeftTitle";
                    SetupTitle(pivot, leftCrossTitle, style, zoom);
                    crossTab.Components.Add(leftCrossTitle);
                    remappedFields[leftCrossTitle] = leftCrossTitle;
                }
            }
            else if (hasPivot)
            {
                remappedFields[leftCrossTitle] = leftCrossTitle;
            }

            if (rightCrossTitle == null)
            {
                if (hasPivot)
                {
                    var label = string.Empty;
                    var first = true;
                    foreach (var pivotColumn in columns)
                    {
                        if (!first)
                        {
                            label += ", ";
                        }

                        label += GetLabel(pivotColumn);
                        first = false;
                    }
                    rightCrossTitle = new StiCrossTitle();
                    rightCrossTitle.Name = crossTab.Name + "_RightTitle";
                    rightCrossTitle.Text.Value = label;
                    rightCrossTitle.TypeOfComponent = "RightTitle";

                    SetupField(rightCrossTitle, zoom);

                    SetupTitle(pivot, rightCrossTitle, style, zoom);
                    crossTab.Components.Add(rightCrossTitle);
                    remappedFields[rightCrossTitle] = rightCrossTitle;
                }
            }
            else if (hasPivot)
            {
                remappedFields[rightCrossTitle] = rightCrossTitle;
            }

            // The summary title is made or kept when rows or columns are missing and summaries
            // exist. Its text is a single space for several summaries, empty when every label is
            // blank, and otherwise the labels joined with commas.
            var onlySummary = (columns.Count == 0 || rows.Count == 0) && summaries.Count > 0;
            var summaryName = summaries.Count > 1 ? " " : summaries.All(s => string.IsNullOrWhiteSpace(s.Label))
                ? ""
                : string.Join(", ", summaries.Select(s => s.Label).ToArray());
            if (summaryCrossTitle == null)
            {
                if (onlySummary)
                {
                    summaryCrossTitle = new StiCrossTitle();
                    summaryCrossTitle.Name = crossTab.Name + "_SummaryTitle";
                    summaryCrossTitle.Text.Value = summaryName;
                    summaryCrossTitle.TypeOfComponent = "SummaryTitle";

                    SetupField(summaryCrossTitle, zoom);

                    SetupTitle(pivot, summaryCrossTitle, style, zoom);
                    crossTab.Components.Add(summaryCrossTitle);
                    remappedFields[summaryCrossTitle] = summaryCrossTitle;
                }
            }
            else if (onlySummary)
            {
                // An existing title is overwritten only when it is empty or when one text starts
                // with the other; an unrelated text stays.
                if (string.IsNullOrEmpty(summaryCrossTitle.Text.Value) || summaryCrossTitle.Text.Value.StartsWith(summaryName) || summaryName.StartsWith(summaryCrossTitle.Text.Value))
                {
                    summaryCrossTitle.Text.Value = summaryName;
                }
                remappedFields[summaryCrossTitle] = summaryCrossTitle;
            }

            // The index only advances when a component is kept, because RemoveAt shifts the later
            // items down.
            for (int i = 0; i < crossTab.Components.Count;)
            {
                StiComponent obj = crossTab.Components[i];
                if (remappedFields[obj] == null)
                    crossTab.Components.RemoveAt(i);
                else
                    i++;
            }

            var maxBounds = RectangleM.Empty;

            crossTab.DataSourceName = dataSourceName;

            // The early return leaves the fields built and DataSourceName set, without data or
            // layout.
            if (!build)
                return;

            foreach (StiCrossField obj in crossTab.Components)
            {
                if (obj is StiCrossColumn || obj is StiCrossRow || obj is StiCrossSummary)
                {
                    // Each cross field has ten drill-down parameter slots, reached by reflection.
                    // Every resultHash key found in a parameter is replaced with "pivot.<field
                    // name>". Empty keys are skipped because string.Replace rejects an empty
                    // search string.
                    for (int i = 1; i <= 10; i++)
                    {
                        var prop = obj.Interaction.GetType().GetProperty($"DrillDownParameter{i}");
                        var parameter = prop.GetValue(obj.Interaction, null) as StiDrillDownParameter;

                        foreach (var key in resultHash.Keys)
                        {
                            if (key.ToString().Length > 0)
                            {
                                parameter.Expression.Value = parameter.Expression.Value.Replace(key.ToString(), $"pivot.{resultHash[key]}");
                            }
                        }
                    }
                }

                if (obj is StiCrossSummary)
                {
                    foreach (var key in resultHash.Keys)
                    {
                        if (!string.IsNullOrEmpty(obj.Hyperlink?.Value))
                        {
                            // Summary hyperlinks and tooltips go through ReplaceDatabase, which
                            // also matches names that have underscores inserted.
                            obj.Hyperlink.Value = ReplaceDatabase(obj.Hyperlink.Value, key.ToString(), $"pivot.{resultHash[key]}");
                        }

                        if (!string.IsNullOrEmpty(obj.ToolTip?.Value))
                        {
                            obj.ToolTip.Value = ReplaceDatabase(obj.ToolTip.Value, key.ToString(), $"pivot.{resultHash[key]}");
                        }
                    }
                }
            }

            BuildCross(crossTab, dataTable, pivot, zoom);

            // apply the text of each cell of the cross
            foreach (StiCrossField f in crossTab.Components)
            {
                // Fields holds each placed field's grid position as a Point; fields without one
                // are skipped.
                if (crossTab.CrossTabInfo.Cross.Fields[f] is Point)
                {
                    var p = (Point)crossTab.CrossTabInfo.Cross.Fields[f];

                    crossTab.CrossTabInfo.Cross.SetTextOfCell(p.X, p.Y, f.CellText);
                }
            }

            // The limits are set to page size times zoom, then auto-size runs again after the
            // texts are set.
            crossTab.CrossTabInfo.Cross.MaxWidth = (decimal)(crossTab.Page.Width * zoom);
            crossTab.CrossTabInfo.Cross.MaxHeight = (decimal)(crossTab.Page.Height * zoom);

            crossTab.CrossTabInfo.Cross.DoAutoSize();

            // Collects the totals of headers whose total is hidden, so their rectangles are
            // collapsed below.
            var dic = new Hashtable();
            foreach (StiCrossField f in crossTab.Components)
            {
                if (f is StiCrossHeader h && !h.IsTotalVisible)
                {
                    dic[h.Total] = h.Total;
                }
            }

            // An offset of 2 hundredths of an inch, converted to report units.
            var leftCellMargin = crossTab.Report.Unit.ConvertFromHInches((decimal)2);
            var topCellMargin = crossTab.Report.Unit.ConvertFromHInches((decimal)2);

            foreach (StiCrossField f in crossTab.Components)
            {
                if (crossTab.CrossTabInfo.Cross.Fields[f] is Point)
                {
                    var p = (Point)crossTab.CrossTabInfo.Cross.Fields[f];
                    // The cell rectangle is converted to hundredths of an inch and back. Hidden
                    // totals then get zero size, and each field is shifted by its offset. Where
                    // several type checks below match, the last assignment wins.
                    var b = crossTab.Report.Unit.ConvertToHInches(StiCrossTabHelper.GetCellRect(crossTab, p.X, p.Y));

                    maxBounds.Width = Math.Max(maxBounds.Width, b.Right);
                    maxBounds.Height = Math.Max(maxBounds.Height, b.Bottom);

                    b = crossTab.Report.Unit.ConvertFromHInches(b);
                    if (dic[f] != null)
                    {   //hide totals                         
                        b.Width = 0; b.Height = 0;
                    }

                    decimal offsetX = 0;
                    decimal offsetY = 0;

                    if (f is StiCrossTitle t)
                    {
                        if (t.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture)) { offsetX = 0; offsetY = 0; }
                        if (t.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture)) { offsetX = leftCellMargin; offsetY = 0; }
                        if (t.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                        {
                            if (rows.Count == 0) { offsetX = 0; offsetY = topCellMargin * 2; }
                            if (columns.Count == 0) { offsetX = leftCellMargin; offsetY = topCellMargin; }
                        }
                        if (t.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture)) { offsetX = 0; offsetY = topCellMargin; }
                        if (t.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture)) { offsetX = 0; offsetY = topCellMargin; }
                    }

                    if (f is StiCrossRow) { offsetX = 0; offsetY = topCellMargin * 2; }
                    if (f is StiCrossRowTotal) { offsetX = 0; offsetY = topCellMargin * 2; }
                    if (f is StiCrossColumn) { offsetX = leftCellMargin; offsetY = topCellMargin; }
                    if (f is StiCrossColumnTotal) { offsetX = leftCellMargin; offsetY = topCellMargin; }
                    if (f is StiCrossSummary) { offsetX = leftCellMargin; offsetY = topCellMargin * 2; }
                    if (f is StiCrossSummaryHeader)
                    {
                        if (crossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                        {
                            offsetX = leftCellMargin; offsetY = topCellMargin;
                        }
                        else
                        {
                            offsetX = 0; offsetY = topCellMargin * 2;
                        }
                    }

                    b.X += offsetX;
                    b.Y += offsetY;

                    f.ClientRectangle = b.ToRectangleD();
                }
            }
        }

        /// <summary>
        /// Builds a regex from the pattern with brackets removed: each character is escaped and may
        /// be followed by any number of underscores. It then replaces every match in the input.
        /// Example: "[Orders].[Price]" becomes Orders.Price and matches both "Orders.Price" and
        /// "Orders.Pr_ice".
        /// </summary>
        private static string ReplaceDatabase(string input, string pattern, string replacement)
        {
            var sb = new System.Text.StringBuilder();
            pattern = pattern.Replace("[", "").Replace("]", "");

            foreach (var ch in pattern)
            {
                sb.Append(Regex.Escape(ch.ToString()) + @"(_*)");
            }

            return Regex.Replace(input, sb.ToString(), replacement);
        }

        /// <summary>
        /// Copies the element's drill-down parameters into DrillDownParameter1, 2 and on by
        /// reflection. An expression starting with "{" loses its first and last character, e.g.
        /// "{Orders.ID}" becomes "Orders.ID". The drill-down page is set only for DrillDown clicks
        /// that have a page key.
        /// </summary>
        private static void FillInteraction(IStiDashboardInteraction interaction, StiComponent component)
        {
            for (int i = 0; i < interaction.GetDrillDownParameters().Count; i++)
            {
                var parameter = interaction.GetDrillDownParameters()[i];
                var prop = component.Interaction.GetType().GetProperty($"DrillDownParameter{i + 1}");
                var stiparameter = prop.GetValue(component.Interaction, null) as StiDrillDownParameter;

                stiparameter.Expression.Value = parameter.Expression.IndexOf("{") == 0 ? parameter.Expression.Substring(1, parameter.Expression.Length - 2) : parameter.Expression;
                stiparameter.Name = parameter.Name;
            }

            if (interaction.OnClick == StiInteractionOnClick.DrillDown && !string.IsNullOrEmpty(interaction.DrillDownPageKey))
            {
                component.Interaction.DrillDownPageGuid = interaction.DrillDownPageKey;
            }
        }

        private static void GetCondition(StiPivotTableElement pivot, StiMeter meter, StiCrossField comp, double zoom, string totalName)
        {
            // Takes the conditions aimed at this meter by its key or by its label.
            var conds = pivot.PivotTableConditions?.FindAll(p => p.DestinationValueMeter == meter.Key || p.DestinationValueMeter == StiLabelHelper.GetLabel(meter));
            if (conds?.Count > 0)
            {
                foreach (var pCondition in conds)
                {
                    // Filter conditions become a StiCondition with an expression. Every other type
                    // becomes a StiCrossTabTopNCondition, whose TopN settings are filled only on
                    // header fields.
                    StiCondition condition = pCondition.ConditionType == StiPivotTableConditionType.Filter ? new StiCondition() : new StiCrossTabTopNCondition();
                    var str = "";
                    if (pCondition.ConditionType == StiPivotTableConditionType.Filter)
                    {
                        var filter = new StiFilter()
                        {
                            Condition = pCondition.Condition,
                            DataType = pCondition.DataType,
                            Value1 = pCondition.Value
                        };

                        // The tested value is "value2" when the condition's key meter is missing
                        // or is this meter, and the other meter's expression otherwise.
                        var m = pivot.GetAllMeters().Find(x => pCondition.KeyValueMeter == x.Key || pCondition.KeyValueMeter == StiLabelHelper.GetLabel(x));
                        var value = m == null || m == meter ? "value2" : m.Expression;
                        str = StiDataHelper.GetFilterExpression(filter, value, comp.Report);

                        // Non-string filters are guarded so null or empty values yield False.
                        // Example: with value "value2" and filter text E the result is "value2 ==
                        // null ? False : (value2.ToString().Length > 0 ? E : False)".
                        if (pCondition.DataType != StiFilterDataType.String)
                        {
                            str = $"{value} == null ? False : ({value}.ToString().Length > 0 ? {str} : False)";
                        }

                        (condition as StiFilter).Expression = str;
                    }

                    condition.Permissions = pCondition.Permissions;
                    // Border changes from pivot conditions are always cleared from the
                    // permissions.
                    condition.Permissions &= ~StiConditionPermissions.Borders;

                    condition.BackColor = pCondition.BackColor;
                    condition.Font = ChangeFontSize(pCondition.Font, zoom);
                    condition.TextColor = pCondition.TextColor;

                    if (pCondition.IconAlignment != StiIconAlignment.None)
                    {
                        condition.Icon = pCondition.GetIcon(true);
                        condition.IconSize = pCondition.IconSize;
                        // Right maps to MiddleRight; every other value except None maps to
                        // MiddleLeft.
                        condition.IconAlignment = pCondition.IconAlignment == StiIconAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                    }

                    if (pCondition.ConditionType == StiPivotTableConditionType.Filter)
                    {
                        // The braced expression is stored with the condition object as key, so
                        // BuildCross can find it and rewrite it.
                        var objs = new DictionaryEntry((object)condition, "{" + str + "}");
                        AddToConversionStore(comp, "*StiConditionExpression*" + comp.Name, objs);
                    }
                    comp.Conditions.Add((StiBaseCondition)condition);

                    if (comp is StiCrossHeader && pCondition.ConditionType == StiPivotTableConditionType.TopN)
                    {
                        var topN = condition as StiCrossTabTopNCondition;
                        topN.Count = pCondition.TopNCount;
                        topN.Mode = pCondition.TopNMode;
                        topN.ConditionCell = pCondition.TopNConditionCell;
                        topN.ConditionHeader = pCondition.TopNConditionHeader;
                        topN.ConditionTotal = pCondition.TopNConditionTotal;

                        var summaries = pivot.Summaries.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
                        for (var i = 0; i < summaries.Count; i++)
                        {
                            var summary = summaries[i];
                            if (summary.Key == pCondition.MeasureField)
                            {
                                if (!string.IsNullOrEmpty(summary.Expression))
                                {
                                    if (summary.Expression.IndexOf("(", StringComparison.InvariantCulture) != -1 && summary.Expression.IndexOf(")", StringComparison.InvariantCulture) != -1)
                                    {
                                        // The measure field is the summary expression after its
                                        // first "(", with every ")" removed, e.g.
                                        // "Sum(Orders.Price)" gives "Orders.Price".
                                        topN.MeasureField = summary.Expression.Substring(summary.Expression.IndexOf("(", StringComparison.InvariantCulture) + 1).Replace(")", "");
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        private static void AddToConversionStore(StiComponent comp, string name, object obj)
        {
            // Creates the list the first time a name is used; later calls append, so entries for
            // the same name accumulate on the engine.
            if (comp.Report.Engine.ParserConversionStore[name] == null)
                comp.Report.Engine.ParserConversionStore[(object)name] = new ArrayList();
            (comp.Report.Engine.ParserConversionStore[(object)name] as ArrayList).Add(obj);
        }

        /// <summary>
        /// A zoom of exactly 1 returns the same Font instance. Otherwise a new font of size times
        /// zoom is made, e.g. 10 at 1.5 gives 15.
        /// </summary>
        private static Font ChangeFontSize(Font font, double zoom)
        {
            // Only if Zoom != 100% Then Update Font Size
            return zoom == 1 ? font : StiFontUtils.ChangeFontSize(font, font.Size * (float)zoom);
        }

        /// <summary>
        /// Gives the field a full border scaled by zoom and a height from its current font, then
        /// replaces the font by field type. Titles and columns use the column font, rows the row
        /// font, totals the total font, and everything else the data font. The height is taken
        /// before the font changes, so it follows the earlier font.
        /// </summary>
        private static void SetupTitle(StiPivotTableElement pivot, StiCrossField field, StiPivotElementStyle style, double zoom, bool isHeader = false)
        {
            // StiCrossField - Border All
            field.Border = new StiBorder((StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Top | StiBorderSides.Bottom), style.LineColor, 1 * zoom, StiPenStyle.Solid);
            field.Height = StiElementConsts.Table.GetHeight((field as StiText).Font, 1) * zoom;

            if (field is StiCrossTitle || field is StiCrossColumn)
            {
                field.Font = ChangeFontSize(pivot.GetColumnFont(), zoom);
            }
            else if (field is StiCrossRow)
            {
                field.Font = ChangeFontSize(pivot.GetRowFont(), zoom);
            }
            else if (field is StiCrossTotal)
            {
                field.Font = ChangeFontSize(pivot.GetTotalFont(), zoom);
            }
            else
            {
                field.Font = ChangeFontSize(pivot.GetDataFont(), zoom);
            }
        }

        private static void SetupField(StiCrossField field, double zoom)
        {
            field.Margins = new StiMargins(FieldMargin * zoom);

            // A new 32-character hex guid without hyphens, the same form as every guid made here.
            field.Guid = Guid.NewGuid().ToString().Replace("-", "");
        }

        /// <summary>
        /// Reuses a total already in CreatedTotals under the row's guid. Otherwise it creates one
        /// with the element's total label or the localized "Total", and with the row's size limits
        /// scaled by zoom. TagValue then points the total back at the row.
        /// </summary>
        private static StiCrossRowTotal CreateRowTotal(StiPivotTableElement element, StiCrossRow row, Hashtable CreatedTotals, StiPivotElementStyle style, double zoom)
        {
            var key = row.Guid;
            var rowTotal = CreatedTotals[key] as StiCrossRowTotal;

            if (rowTotal == null)
            {
                rowTotal = new StiCrossRowTotal
                {
                    Text = string.IsNullOrEmpty(element.TotalLabel) ? Loc.GetMain("Total") : element.TotalLabel,
                    WordWrap = row.WordWrap,
                    MinSize = row.MinSize.Multiply(zoom),
                    MaxSize = row.MaxSize.Multiply(zoom),
                };

                SetupField(rowTotal, zoom);
                SetupTitle(element, rowTotal, style, zoom, true);
            }

            CreatedTotals[key] = rowTotal;
            rowTotal.TagValue = row;

            return rowTotal;
        }

        /// <summary>
        /// Works like CreateRowTotal for columns, and also appends the total to colTotals.
        /// </summary>
        private static StiCrossColumnTotal CreateColTotal(StiPivotTableElement element, StiCrossColumn column, Hashtable CreatedTotals, List<StiCrossTotal> colTotals, StiPivotElementStyle style, double zoom)
        {
            var key = column.Guid;
            var colTotal = CreatedTotals[key] as StiCrossColumnTotal;

            if (colTotal == null)
            {
                colTotal = new StiCrossColumnTotal
                {
                    Text = string.IsNullOrEmpty(element.TotalLabel) ? Loc.GetMain("Total") : element.TotalLabel,
                    WordWrap = column.WordWrap,
                    MinSize = column.MinSize.Multiply(zoom),
                    MaxSize = column.MaxSize.Multiply(zoom)
                };

                SetupField(colTotal, zoom);
                SetupTitle(element, colTotal, style, zoom, true);
            }

            CreatedTotals[key] = colTotal;
            colTotal.TagValue = column;
            colTotals.Add(colTotal);

            return colTotal;
        }

        /// <summary>
        /// Uses the label if one is set. Otherwise it takes the part after the last dot and removes
        /// "]" and ")", e.g. "Sum(Orders.Price)" gives "Price"; without a dot the whole expression
        /// is cleaned this way.
        /// </summary>
        private static string GetLabel(StiMeter meter)
        {
            return !string.IsNullOrEmpty(meter.Label) ? meter.Label : meter.Expression.Substring(meter.Expression.LastIndexOf(".", StringComparison.Ordinal) + 1).Replace(@"]", "").Replace(")", "");
        }

        /// <summary>
        /// Fills the table on first use. First and Last map to an empty name because SetSummaryType
        /// turns them into None without parsing the name.
        /// </summary>
        public static Hashtable GetSummaryTypes()
        {
            if (SummaryTypes.Count == 0)
            {
                SummaryTypes.Add("None", "None");
                SummaryTypes.Add("Sum", "Sum");
                SummaryTypes.Add("Avg", "Average");
                SummaryTypes.Add("Min", "Min");
                SummaryTypes.Add("Max", "Max");
                SummaryTypes.Add("DistinctCount", "CountDistinct");
                SummaryTypes.Add("Count", "Count");
                SummaryTypes.Add("Median", "Median");
                SummaryTypes.Add("First", "");
                SummaryTypes.Add("Last", "");
            }

            return SummaryTypes;
        }

        /// <summary>
        /// Clones the TopN settings onto the header. When TopN is active, ShowOthers gets a
        /// localized default or a parsed Others text. A MeasureField that matches a summary label
        /// is replaced by that summary's inner field, e.g. "Orders.Price" from "Sum(Orders.Price)".
        /// </summary>
        private static void SetTopN(StiCrossHeader topNObj, StiDataTopN topN, StiPivotTableElement pivot)
        {
            var summaries = pivot.Summaries.Where(s => StiPivotTableColumnVisibilityHelper.GetVisible(s, pivot.Report)).ToList();
            topNObj.TopN = topN.Clone() as StiDataTopN;

            if (topNObj.TopN.Mode != StiDataTopNMode.None)
            {
                if (topNObj.TopN.ShowOthers)
                {
                    topNObj.TopN.OthersText = string.IsNullOrEmpty(topNObj.TopN.OthersText)
                        ? Loc.Get("FormDesigner", "Others")
                        : StiReportParser.Parse(topNObj.TopN.OthersText, pivot, true, null, true, false);
                }

                foreach (var summary in summaries)
                {
                    // Only summaries with no label, or with a label equal to MeasureField, are
                    // checked, and the label from StiLabelHelper must also equal it. A replacement
                    // changes MeasureField, so later summaries are compared with the new value.
                    if (string.IsNullOrEmpty(summary.Label) || summary.Label == topNObj.TopN.MeasureField)
                    {
                        if (StiLabelHelper.GetLabel(summary) == topNObj.TopN.MeasureField)
                        {
                            if (!string.IsNullOrEmpty(summary.Expression))
                            {
                                if (summary.Expression.IndexOf("(", StringComparison.InvariantCulture) != -1 && summary.Expression.IndexOf(")", StringComparison.InvariantCulture) != -1)
                                {
                                    topNObj.TopN.MeasureField = summary.Expression.Substring(summary.Expression.IndexOf("(", StringComparison.InvariantCulture) + 1).Replace(")", "");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the summary type from the aggregate names found in the expression and strips each
        /// "Name(" with its matching ")". It then stores the rest, in braces, as the value. Empty
        /// input leaves the summary unchanged. When several names match, the type set last follows
        /// Hashtable enumeration order, which is not defined.
        /// </summary>
        private static void SetSummaryType(StiCrossSummary summary, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            foreach (string key in GetSummaryTypes().Keys)
            {
                string str = key + "(";
                if (value.IndexOf(str) >= 0)
                {
                    // First and Last become None, and Count and DistinctCount become Sum, which is
                    // why BuildCross also tries the Count( and CountDistinct( meter spellings.
                    // Other names parse the mapped enum name.
                    if (key == "First" || key == "Last")
                    {
                        summary.Summary = StiSummaryType.None;
                    }
                    else
                    {
                        summary.Summary = (key == "DistinctCount" || key == "Count")
                            ? StiSummaryType.Sum
                            : (StiSummaryType)Enum.Parse(typeof(StiSummaryType), (string)GetSummaryTypes()[key]);
                    }

                    // Each occurrence is removed together with its matching closing parenthesis,
                    // found by depth counting where 40 is "(" and 41 is ")". Example:
                    // "Sum(Round(A))" becomes "Round(A)" because the inner parenthesis raises the
                    // depth.
                    int index1 = value.IndexOf(str);
                    while (index1 >= 0)
                    {
                        int index2 = index1 + str.Length;
                        for (int length = 1; index2 < value.Length && length != 0; ++index2)
                        {
                            length = length + ((int)value[index2] == 40 ? 1 : ((int)value[index2] == 41 ? -1 : 0));
                        }
                        // Keeps the text before the name, the inside without its closing
                        // parenthesis, and the rest. Example "Sum(A)": index1 0 and index2 6 give
                        // "" + "A" + "".
                        value = value.Substring(0, index1) + value.Substring(index1 + str.Length, index2 - index1 - str.Length - 1) + value.Substring(index2, value.Length - index2);
                        index1 = value.IndexOf(str);
                    }
                }
            }

            summary.Value.Value = "{" + value + "}";
        }
    }
}
