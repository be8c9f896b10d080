/*
 * Renders one table cell of a dashboard table element in the WPF viewer and handles its hover and
 * click interactions. Each cell reads its raw value from the owning row's Objs array at
 * ColumnIndex. It reaches the table style, the element, the min/max lookups and the data table
 * through Row.TableControl. The constructor sets the cursor and tooltip from the column's
 * dashboard interaction, OnRender paints the background, separator and content through the shared
 * table painter, and ProcessClick applies a filter or opens a link.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers;
using Stimulsoft.Report.Dashboard;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiWpfCellTableView : Control
    {
        #region Fields
        /// <summary>
        /// Table column definition taken from ColumnDrawing at construction, used for the
        /// interaction lookups in the constructor and in ProcessClick.
        /// </summary>
        private StiTableColumn column;
        /// <summary>
        /// True only for dimension columns with ShowHyperlink set; it turns the cursor into a hand
        /// and lets ProcessClick open the link.
        /// </summary>
        private bool isHyperlink;
        #endregion

        #region Properties
        /// <summary>
        /// Position of this cell's value in Row.Objs; the row passes the column drawing's
        /// GlobalColumnIndex here, not the cell's position among the row's children.
        /// </summary>
        public int ColumnIndex { get; }
        public StiWpfRowTableView Row { get; }
        public StiWpfColumnDrawing ColumnDrawing { get; private set; }
        /// <summary>
        /// Plain property, so changing it shows nothing until InvalidateVisual is called, as
        /// SelectRow and UnselectRow on the row do.
        /// </summary>
        public bool IsSelected { get; set; }
        #endregion

        public StiWpfCellTableView(IStiElement element, StiWpfColumnDrawing columnDrawing, StiWpfRowTableView row, int columnIndex)
        {
            this.ColumnDrawing = columnDrawing;
            this.Row = row;
            this.ColumnIndex = columnIndex;
            this.column = ColumnDrawing.Column;

            this.isHyperlink = ColumnDrawing.Column is StiDimensionColumn && ((StiDimensionColumn)ColumnDrawing.Column).ShowHyperlink;
            if (this.isHyperlink) Cursor = Cursors.Hand;

            // In the ShowHyperlink hover mode the tooltip shows the resolved link text, and it is
            // attached only when GetHyperlink returns non-null, which requires a dimension column.
            if (GetInteraction(column).OnHover == StiInteractionOnHover.ShowHyperlink)
            {
                var hyperlink = GetHyperlink(column);
                if (hyperlink != null)
                {
                    // The dark-mode flag of the element's action colors chooses between two fixed
                    // tooltip palettes.
                    var colors = StiControlColorCollection.GetActionColors(element);

                    var toolTip = new StiToolTip
                    {
                        Background = colors.IsDarkMode ? StiColor.Get("2b2b2b").ToWpfBrush() : StiColor.Get("ffffff").ToWpfBrush(),
                        BorderBrush = colors.IsDarkMode ? StiColor.Get("a0a0a0").ToWpfBrush() : StiColor.Get("aaaaaa").ToWpfBrush(),
                        Foreground = colors.IsDarkMode ? StiColor.Get("f8f8f8").ToWpfBrush() : StiColor.Get("333333").ToWpfBrush(),
                        Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                        Content = hyperlink
                    };

                    ToolTip = toolTip;
                }
            }
            else if (GetInteraction(column).OnHover == StiInteractionOnHover.ShowToolTip)
            {
                // In the ShowToolTip mode the parsed tooltip template is shown as HTML, and the
                // template sees the cell's unformatted value as Value.
                var colors = StiControlColorCollection.GetActionColors(element);

                var toolTipText = GetToolTip(column);

                var toolTip = new StiToolTip
                {
                    Background = colors.IsDarkMode ? StiColor.Get("2b2b2b").ToWpfBrush() : StiColor.Get("ffffff").ToWpfBrush(),
                    BorderBrush = colors.IsDarkMode ? StiColor.Get("a0a0a0").ToWpfBrush() : StiColor.Get("aaaaaa").ToWpfBrush(),
                    Foreground = colors.IsDarkMode ? StiColor.Get("f8f8f8").ToWpfBrush() : StiColor.Get("333333").ToWpfBrush(),
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                    Content = new StiHtmlToolTipControl(toolTipText)
                };

                ToolTip = toolTip;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            var style = Row.TableControl.TableStyle;
            var element = Row.TableControl.Element;
            var column = this.ColumnDrawing.Column;
            var cellRect = new RectangleD(0, 0, ActualWidth, ActualHeight);

            // A selected cell uses the style's selected color; otherwise the color alternates by
            // row index through GetBackgroundColor.
            var backcolor = this.IsSelected ? style.SelectedCellBackColor.ToWpfBrush() : GetBackgroundColor(style, Row.RowIndex).ToWpfBrush();
            StiWpfDrawing.DrawRectangle(drawingContext, backcolor, null, cellRect.ToRect());

            // Position of this column among the columns currently visible in the report, used only
            // to decide whether to draw the left separator.
            var columnNum = element.Columns.Where(c => StiTableColumnVisibilityHelper.GetVisible(c, element.Report)).ToList().IndexOf(column);

            // The first visible column (index 0) gets no left separator; any other index,
            // including -1 when the column is not found, draws a 1-pixel line along the cell's
            // left edge.
            if (columnNum != 0)
            {
                drawingContext.DrawLine(style.LineColor.ToWpfPen(1), new Point(cellRect.Left, cellRect.Top), new Point(cellRect.Left, cellRect.Bottom));
            }

            var objs = Row.Objs;
            var columnType = this.ColumnDrawing.ColumnType;
            var val = objs[this.ColumnIndex];
            // Enum columns can hold underlying numbers, so those are turned into enum members
            // before drawing; null and DBNull are left unchanged.
            if (columnType.IsEnum && val != null && val != DBNull.Value)
            {
                val = Enum.ToObject(columnType, val);
            }

            // Range used for value-scaled drawing of this column; when a lookup yields null, 0 and
            // 100 are used instead.
            var minValue = (decimal?)Row.TableControl.GridColumnToMin[this.ColumnDrawing] ?? 0m;
            var maxValue = (decimal?)Row.TableControl.GridColumnToMax[this.ColumnDrawing] ?? 100m;
            var keys = element.Columns.Select(c => c.Key).ToArray();

            // The shared table painter draws the content and applies formatting; this control
            // supplies only the rectangle, value, range and selection state, at scale 1.
            StiTableElementWpfPainter.DrawCell(drawingContext, cellRect, element, objs, Row.RowIndex, keys, column, 1, style, val, 
                minValue: minValue, maxValue: maxValue, process: null, selected: IsSelected);
        }

        /// <summary>
        /// Even row indexes take CellBackColor and odd ones take AlternatingCellBackColor, e.g.
        /// rows 0 and 2 share a color while row 3 gets the alternate.
        /// </summary>
        public static System.Drawing.Color GetBackgroundColor(Report.Dashboard.Styles.StiTableElementStyle style, int rowIndex)
        {
            return (rowIndex % 2) == 0 ? style.CellBackColor : style.AlternatingCellBackColor;
        }

        /// <summary>
        /// Returns the raw cell value as a string after enum conversion, without the column's text
        /// format, and null stays null. It serves as the filter value and as the tooltip's Value.
        /// </summary>
        public string GetFormattedValue()
        {
            var objs = Row.Objs;
            var columnType = this.ColumnDrawing.ColumnType;
            var val = objs[this.ColumnIndex];
            if (columnType.IsEnum && val != null && val != DBNull.Value)
            {
                val = Enum.ToObject(columnType, val);
            }
            return val?.ToString();
        }

        /// <summary>
        /// Returns null when the column is null or when its interaction is of another type.
        /// </summary>
        protected StiTableColumnDashboardInteraction GetInteraction(StiTableColumn column)
        {
            return column?.DashboardInteraction as StiTableColumnDashboardInteraction;
        }

        /// <summary>
        /// Non-dimension columns give null. With a blank hyperlink pattern the cell's raw text is
        /// the link; otherwise the pattern is parsed against the element using Value and Row.*
        /// constants for the current row.
        /// </summary>
        internal string GetHyperlink(StiTableColumn column)
        {
            var dimensionColumn = column as StiDimensionColumn;
            if (dimensionColumn == null) return null;

            string value = Row.Objs[ColumnIndex]?.ToString();
            if (string.IsNullOrWhiteSpace(dimensionColumn.HyperlinkPattern)) return value;

            var constants = GetConstants(value, Row.TableControl.NetTable.Columns, Row.Objs, Row.RowIndex, dimensionColumn.TextFormat);
            var hyperlink = StiReportParser.Parse(dimensionColumn.HyperlinkPattern, Row.TableControl.Element, false, constants, true, false);
            return hyperlink;
        }

        /// <summary>
        /// Parses the interaction's ToolTip template with a single Value constant that holds the
        /// result of GetFormattedValue.
        /// </summary>
        string GetToolTip(StiTableColumn column)
        {
            var formattedValue = GetFormattedValue();

            var constants = new System.Collections.Generic.Dictionary<string, object> { { "Value", formattedValue } };

            return StiReportParser.Parse(GetInteraction(column).ToolTip, this.Row.TableControl.Element, false, constants, true, false);
        }

        /// <summary>
        /// The filter branch and the hyperlink branch are independent, so a hyperlink column whose
        /// click applies a filter does both.
        /// </summary>
        internal void ProcessClick(MouseButtonEventArgs e)
        {
            if (GetInteraction(column).OnClick == StiInteractionOnClick.ApplyFilter)
            {
                var formattedValue = GetFormattedValue();
                // With multi-option filtering, the new EqualTo rule is appended to the existing
                // user filters, and the list is created if needed. Otherwise the new rule replaces
                // the existing filters, leaving only the clicked value.
                var isFilterMultiOption = StiWpfActionButtonsHelper.GetFilterMultiOption(Row.TableControl.Element);
                
                if (isFilterMultiOption)
                {
                    if (Row.TableControl.Element.UserFilters == null)
                        Row.TableControl.Element.UserFilters = new System.Collections.Generic.List<StiDataFilterRule>();

                    Row.TableControl.Element.UserFilters.Add(new StiDataFilterRule(Row.TableControl.GetColumnPath(column), StiDataFilterCondition.EqualTo, formattedValue));
                }
                else
                {
                    Row.TableControl.Element.UserFilters = new StiDataFilterRule(Row.TableControl.GetColumnPath(column), StiDataFilterCondition.EqualTo, formattedValue).ToList();
                }

                // After the filter list changes, the element control reloads its viewer data and
                // refreshes its action buttons.
                Row.TableControl.ElementControl.RefreshViewerData();
                Row.TableControl.ElementControl.RefreshActionButtons();
            }

            if (isHyperlink)
            {
                try
                {
                    var hyperlink = GetHyperlink(ColumnDrawing.Column);
                    if (string.IsNullOrWhiteSpace(hyperlink)) return;

                    // A global hyperlink-click handler is asked first, and the link is started as
                    // a process only when that handler returns false. Any exception from parsing
                    // or starting is shown through the exception provider.
                    if (!Report.StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(Row.TableControl.Element, hyperlink))
                    {
                        StiProcess.Start(hyperlink);
                    }
                }
                catch (Exception ex) { StiWpfExceptionProvider.Show(ex); }
            }
        }

        /// <summary>
        /// Builds the parser constants: Value, plus one Row.&lt;name&gt; entry per data-table
        /// column, keyed by the column name after ReplaceSymbols. itemArray is read by the same
        /// position as columns. Dictionary.Add throws if two names produce the same key.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> GetConstants(object value, DataColumnCollection columns, object[] itemArray, int rowIndex, Report.Components.TextFormats.StiFormatService format)
        {
            var constants = new System.Collections.Generic.Dictionary<string, object>();
            constants.Add("Value", value);

            var index = 0;
            foreach (DataColumn column in columns)
            {
                var val = ParseEnum(itemArray[index], column.DataType, rowIndex, format);
                var name = "Row." + Report.CodeDom.StiCodeDomSerializator.ReplaceSymbols(column.ColumnName);
                constants.Add(name, val?.ToString());
                index++;
            }
            return constants;
        }

        internal static object ParseEnum(object item, Type valueType, int rowIndex, Report.Components.TextFormats.StiFormatService format)
        {
            if (valueType.IsEnum && item != null && item != DBNull.Value)
            {
                item = Enum.ToObject(valueType, item);
            }

            // Row numbers are 1-based: rowIndex 0 becomes 1, formatted with the column's text
            // format. Other system variables are computed by Funcs from the same 1-based number
            // and are not formatted.
            if (item is Data.Functions.StiSystemVariableObject)
            {
                return (Data.Functions.StiSystemVariableObject)item == Data.Functions.StiSystemVariableObject.RowNumber
                    ? format.Format(rowIndex + 1)
                    : Data.Functions.Funcs.GetSystemVariable((Data.Functions.StiSystemVariableObject)item, rowIndex + 1);
            }
            return item;
        }
    }
}
