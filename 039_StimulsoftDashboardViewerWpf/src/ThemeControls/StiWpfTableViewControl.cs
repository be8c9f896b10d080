/*
 * Shows a dashboard table element as a virtualized WPF grid. A header Grid holds column controls
 * and splitters, an optional footer Grid holds totals, and a custom panel holds only the row views
 * near the visible scroll window. Init stores the source tables, then Clean resets the per-fill
 * state and Fill rebuilds columns, widths and row slots. UpdateDisplayedTable sorts by the
 * element's user sorts and, when paging is on, cuts the sorted table down to the current page.
 * Scroll, resize, splitter and page-navigation events re-run UpdateViewRows, which creates row
 * views lazily and hides rows that left the window. Clicks select cells or rows, open the
 * sort/filter or copy menus, and turn cell values into filters or dashboard tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Table;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Table;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    /// <summary>
    /// OnApplyTemplate looks up a template part named PART_ScrollViewer. Without it, UpdateViewRows
    /// and ClearAndUpdateViewRows return at once and no row views are ever created.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfTableViewControl : ItemsControl
    {
        #region StiDataPanel
        /// <summary>
        /// Panel that holds the row views. Its own size comes only from the Height and Width that
        /// Fill, InvokeSizeChanged and OnChangeColumnSizeEnd set explicitly.
        /// </summary>
        [DesignTimeVisible(false)]
        public class StiDataPanel : Panel
        {
            /// <summary>
            /// Each child is measured with unlimited space so that it reports its natural size. The
            /// panel itself asks for zero size, so it never grows from its content.
            /// </summary>
            protected override Size MeasureOverride(Size constraint)
            {
                Size layoutSlotSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
                foreach (UIElement child in this.InternalChildren)
                {
                    child?.Measure(layoutSlotSize);
                }
                return new Size();
            }

            /// <summary>
            /// Every child is placed at the top-left corner at its desired size. The panel adds no
            /// offset of its own, so a row appears lower only if it positions itself.
            /// </summary>
            protected override Size ArrangeOverride(Size arrangeSize)
            {
                foreach (UIElement child in this.InternalChildren)
                {
                    if (child != null)
                    {
                        child.Arrange(new Rect(new Point(0, 0), child.DesiredSize));
                    }
                }
                return arrangeSize;
            }
        }
        #endregion

        #region StiTableViewSelectionData
        /// <summary>
        /// Records the selection as data values rather than as views. This lets the selected row be
        /// found again after rows are rebuilt, re-sorted or paged. Obj holds one cell value and
        /// Objs holds a whole row's values.
        /// </summary>
        private class StiTableViewSelectionData
        {
            public StiTableSelectionMode Mode;
            public object Obj;
            public object[] Objs;

            /// <summary>
            /// Uses reference equality on object, so two boxed values that are equal in content but
            /// are separate objects do not match.
            /// </summary>
            public bool CheckData(object obj)
            {
                return this.Obj == obj;
            }

            /// <summary>
            /// Compares two rows position by position. Two nulls count as equal, a null and a
            /// non-null differ, and Equals decides otherwise. Example: {1, null, "a"} against {1,
            /// null, "a"} gives true, while {1, null} against {1, 0} gives false. Objs must be set
            /// before this is called.
            /// </summary>
            public bool CheckData(object[] objs)
            {
                // Rows of different length can never match.
                if (this.Objs.Length != objs.Length)
                {
                    return false;
                }
                for (int index = 0; index < objs.Length; index++)
                {
                    // Positions where both values are null are skipped as equal.
                    if (this.Objs[index] != null || objs[index] != null)
                    {
                        if (this.Objs[index] == null || objs[index] == null)
                        {
                            return false;
                        }
                        if (!this.Objs[index].Equals(objs[index]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        #endregion

        #region Properies
        /// <summary>
        /// Keyed by the StiWpfColumnDrawing of each visible column. Because it is a Hashtable, a
        /// lookup with a missing key returns null instead of throwing.
        /// </summary>
        internal Hashtable GridColumnToTable { get; set; } = new Hashtable();

        /// <summary>
        /// Maps each header column control to its footer view. It is filled only when footers are
        /// on, so lookups return null otherwise.
        /// </summary>
        private Hashtable FooterViews { get; set; } = new Hashtable();

        /// <summary>
        /// Lets a click on a cell find its StiTableColumn through the cell's ColumnDrawing. Clean
        /// clears this map, but it does not clear the other drawing maps.
        /// </summary>
        internal Hashtable GridColumnToTableColumn { get; set; } = new Hashtable();

        /// <summary>
        /// Holds the data minimum for data-bar, color-scale, sparkline, indicator and bubble
        /// columns only. Other kinds of column have no entry.
        /// </summary>
        internal Hashtable GridColumnToMin { get; set; } = new Hashtable();

        internal Hashtable GridColumnToMax { get; set; } = new Hashtable();

        /// <summary>
        /// Contains visible columns only, in header order. Index i matches ColumnsWidth[i],
        /// columnControls[i] and the header's ColumnDefinitions[i].
        /// </summary>
        internal List<StiWpfColumnDrawing> DrawingColumns { get; private set; } = new List<StiWpfColumnDrawing>();

        /// <summary>
        /// Holds the pixel width of each visible column. The sum of these widths becomes the row
        /// panel's width.
        /// </summary>
        internal List<double> ColumnsWidth { get; private set; } = new List<double>();

        /// <summary>
        /// Contains one drawing for every column that Fill processes, hidden ones included, in the
        /// order of Element.Columns.
        /// </summary>
        internal List<StiWpfColumnDrawing> AllDrawingColumns { get; private set; } = new List<StiWpfColumnDrawing>();

        internal StiWpfTableElementControl ElementControl { get; private set; }

        public StiWpfCellTableView SelectedCell { get; private set; }

        internal StiTableElement Element { get; }

        internal StiDataTable DataTable { get; set; }

        internal DataTable NetTable { get; set; }

        /// <summary>
        /// Null columns and null keys are dropped. The resulting list is passed to the sort helper
        /// when Ctrl- or Shift-clicks change the sort.
        /// </summary>
        internal List<string> ColumnKeys => this.Element.Columns.Select(c => c?.Key).Where(c => c != null).ToList();

        internal StiTableElementStyle TableStyle { get; private set; }
        #endregion

        #region Fields
        /// <summary>
        /// These are registered without metadata, so object properties default to null, Visibility
        /// properties to Visible (enum value 0) and the double to 0 until code sets them.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header),
            typeof(object),
            typeof(StiWpfTableViewControl));

        public static readonly DependencyProperty FooterProperty = DependencyProperty.Register(
            nameof(Footer),
            typeof(object),
            typeof(StiWpfTableViewControl));

        public static readonly DependencyProperty ShowFooterProperty = DependencyProperty.Register(
            nameof(ShowFooter),
            typeof(Visibility),
            typeof(StiWpfTableViewControl));

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            nameof(Data),
            typeof(object),
            typeof(StiWpfTableViewControl));

        public static readonly DependencyProperty PageNavigatorProperty = DependencyProperty.Register(
            nameof(PageNavigator),
            typeof(object),
            typeof(StiWpfTableViewControl));

        public static readonly DependencyProperty PageNavigatorVisibilityProperty = DependencyProperty.Register(
            nameof(PageNavigatorVisibility),
            typeof(Visibility),
            typeof(StiWpfTableViewControl));

        public static readonly DependencyProperty PageNavigatorWidthProperty = DependencyProperty.Register(
            nameof(PageNavigatorWidth),
            typeof(double),
            typeof(StiWpfTableViewControl));

        /// <summary>
        /// Every row has this fixed pixel height. Virtualization converts scroll offsets and
        /// viewport heights into row indices by dividing by it. For example, an offset of 560 gives
        /// row 20.
        /// </summary>
        public const double RowHeight = 28;

        private StiWpfDashboardViewerControl viewer;

        private StiTableSelectionMode selectionMode;

        private bool allowFooter;

        /// <summary>
        /// While this is true, ScrollViewer_ScrollChanged skips row updates. Clean sets it only
        /// around its reset of the scroll position.
        /// </summary>
        private bool lockScroll;

        /// <summary>
        /// Has one slot per row of NetTable. A slot stays null until its row first enters the
        /// scroll window, then keeps that view so it can be reused after scrolling away and back.
        /// </summary>
        private StiWpfRowTableView[] allRows;

        private Grid panelHeaderColumns;

        private Grid panelFooterColumns;

        private StiDataPanel panelRows;

        private ScrollViewer scrollViewer;

        /// <summary>
        /// Maps a row index to its view, for the rows currently shown in the window. Rows outside
        /// this map are collapsed but stay cached in allRows.
        /// </summary>
        private Dictionary<int, StiWpfRowTableView> currentViewRows = new Dictionary<int, StiWpfRowTableView>();

        private StiDbsContextMenu menuCopy;

        private StiWpfTableElementSortFilterMenu sortFilterMenu;

        private List<StiWpfHeaderColumnTableView> columnControls = new List<StiWpfHeaderColumnTableView>();

        /// <summary>
        /// Holds the formatted total text for each column control that shows a summary. Entries are
        /// added with Add during Fill.
        /// </summary>
        private Dictionary<StiWpfHeaderColumnTableView, string> hashValues = new Dictionary<StiWpfHeaderColumnTableView, string>();

        private double lastVerticalOffset;

        private double lastViewerHeight;

        /// <summary>
        /// Clean does not reset this, so a row selected before a refill or page change is
        /// highlighted again when matching values come into view.
        /// </summary>
        private StiTableViewSelectionData selectionData;

        /// <summary>
        /// Incremented whenever column widths change, and passed to each new row and to every
        /// ResizeCells call.
        /// </summary>
        private int resizeGuid = 1;

        private List<StiWpfHeaderColumnTableView> allColumns = new List<StiWpfHeaderColumnTableView>();

        /// <summary>
        /// When paging is on, this holds the full sorted table while NetTable holds only the
        /// current page. Clean sets it to null, so the next UpdateDisplayedTable starts again from
        /// NetTable.
        /// </summary>
        private DataTable tableBeforePagination;

        /// <summary>
        /// Used only when paging is on. Fill overwrites it with the element's RowsPerPage.
        /// </summary>
        private int rowsPerPage = 5;

        private int currentPageIndex;
        #endregion

        /// <summary>
        /// The element's DashboardInteraction must be a StiTableDashboardInteraction. Its
        /// FullRowSelect flag fixes the selection mode once, for the whole life of this control.
        /// </summary>
        public StiWpfTableViewControl(StiWpfDashboardViewerControl viewer, StiWpfTableElementControl elementControl, StiTableElement element, StiTableElementStyle style)
        {
            this.viewer = viewer;

            this.ElementControl = elementControl;
            this.Element = element;

            // The theme is loaded before any panel is built.
            this.UpdateTheme(style);

            this.panelRows = new StiDataPanel();
            this.panelRows.VerticalAlignment = VerticalAlignment.Top;
            this.panelRows.HorizontalAlignment = HorizontalAlignment.Left;
            this.panelRows.MouseLeftButtonDown += this.PanelRows_MouseLeftButtonDown;
            this.panelRows.MouseRightButtonDown += this.PanelRows_MouseRightButtonDown;
            
            this.Data = this.panelRows;

            // Footers exist only if some column shows a total summary. This is decided once, so
            // panelFooterColumns stays null otherwise and every footer path checks allowFooter or
            // null first.
            this.allowFooter = element.Columns.FirstOrDefault(x => x.ShowTotalSummary) != null;
            this.ShowFooter = this.allowFooter ? Visibility.Visible : Visibility.Collapsed;

            this.panelHeaderColumns = new Grid();
            this.Header = this.panelHeaderColumns;

            if (this.allowFooter)
            {
                this.panelFooterColumns = new Grid();
                this.Footer = this.panelFooterColumns;
            }

            this.selectionMode = ((StiTableDashboardInteraction)element.DashboardInteraction).FullRowSelect
                ? StiTableSelectionMode.FullRowSelect
                : StiTableSelectionMode.CellSelect;

            this.CreateContextMenu();
            this.CreateSortMenu(element);

            this.SizeChanged += this.This_SizeChanged;

            // The page navigator is always created. Fill decides whether it is shown.
            this.pageNavigationControl = new StiWpfTablePageNavigationView();
            this.pageNavigationControl.CurrentPageIndexChanged += this.PageNavigationControl_CurrentPageIndexChanged;
            this.PageNavigator = this.pageNavigationControl;
        }

        internal bool UsePaginaton { get; set; }

        private readonly StiWpfTablePageNavigationView pageNavigationControl;

        internal int NumberOfPages { get; private set; }

        /// <summary>
        /// Values below 1 are rejected because the page count is derived from dividing the row
        /// count by this value.
        /// </summary>
        internal int RowsPerPage
        {
            get => this.rowsPerPage;
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException($"'{nameof(RowsPerPage)}' value cannot be less than 1");
                }

                this.rowsPerPage = value;
            }
        }

        /// <summary>
        /// Valid values run from 0 to NumberOfPages - 1, so NumberOfPages must be set first. The
        /// value is also pushed to the navigation control. If that control raises
        /// CurrentPageIndexChanged in response, the handler finds both indices equal and returns.
        /// </summary>
        internal int CurrentPageIndex
        {
            get => this.currentPageIndex;
            set
            {
                if (value < 0 || this.NumberOfPages - 1 < value)
                {
                    throw new ArgumentOutOfRangeException($"'{nameof(CurrentPageIndex)}' {value} is invalid: " +
                        $"should be between 0 and {nameof(NumberOfPages)} = {this.NumberOfPages}.");
                }

                this.currentPageIndex = value;
                this.pageNavigationControl.CurrentPageIndex = value;
            }
        }

        #region DependencyProperty
        /// <summary>
        /// Gets or sets the header for the control.
        /// </summary>		
        public object Header
        {
            get
            {
                return this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the footer for the control.
        /// </summary>
        public object Footer
        {
            get
            {
                return this.GetValue(FooterProperty);
            }
            set
            {
                this.SetValue(FooterProperty, value);
            }
        }

        public Visibility ShowFooter
        {
            get => (Visibility)this.GetValue(ShowFooterProperty);
            set
            {
                this.SetValue(ShowFooterProperty, value);
            }
        }

        public object Data
        {
            get
            {
                return this.GetValue(DataProperty);
            }
            set
            {
                this.SetValue(DataProperty, value);
            }
        }

        public object PageNavigator
        {
            get
            {
                return this.GetValue(PageNavigatorProperty);
            }
            set
            {
                this.SetValue(PageNavigatorProperty, value);
            }
        }

        public Visibility PageNavigatorVisibility
        {
            get => (Visibility)this.GetValue(PageNavigatorVisibilityProperty);
            set => this.SetValue(PageNavigatorVisibilityProperty, value);
        }

        public double PageNavigatorWidth
        {
            get => (double)this.GetValue(PageNavigatorWidthProperty);
            set => this.SetValue(PageNavigatorWidthProperty, value);
        }
        #endregion

        /// <summary>
        /// When a template is applied again, the handler is first detached from the old scroll
        /// viewer so scroll events are not handled twice. Then the new viewer's current offset and
        /// height are recorded.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (this.scrollViewer != null)
            {
                this.scrollViewer.ScrollChanged -= this.ScrollViewer_ScrollChanged;
                this.scrollViewer = null;
            }

            this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            if (this.scrollViewer != null)
            {
                this.lastVerticalOffset = this.scrollViewer.VerticalOffset;
                this.lastViewerHeight = this.scrollViewer.ViewportHeight;

                this.scrollViewer.ScrollChanged += this.ScrollViewer_ScrollChanged;
            }
        }

        /// <summary>
        /// The style is kept in TableStyle, and the theme resources are loaded under the key
        /// "TableTheme".
        /// </summary>
        internal void UpdateTheme(StiTableElementStyle style)
        {
            this.TableStyle = style;

            StiWpfThemeControlsHelper.LoadTableTheme(this, style, "TableTheme");
        }

        /// <summary>
        /// Clean must run before Fill because Fill only appends to the collections and grids that
        /// Clean empties.
        /// </summary>
        public void Init(StiDataTable dataTable, DataTable netTable)
        {
            this.DataTable = dataTable;
            this.NetTable = netTable;

            this.Clean();
            this.Fill();
        }

        /// <summary>
        /// Resets everything that Fill builds: column controls, grid definitions, row views,
        /// widths, the scroll position and the paging snapshot. It leaves selectionData, the
        /// element's sorts and filters, the GridColumnToTable/Min/Max maps, FooterViews and
        /// hashValues untouched.
        /// </summary>
        private void Clean()
        {
            this.columnControls.Clear();
            this.GridColumnToTableColumn.Clear();

            this.panelHeaderColumns.ColumnDefinitions.Clear();
            this.panelHeaderColumns.Children.Clear();

            if (this.panelFooterColumns != null)
            {
                this.panelFooterColumns.ColumnDefinitions.Clear();
                this.panelFooterColumns.Children.Clear();
            }

            this.panelRows.Children.Clear();
            this.allRows = null;
            this.currentViewRows.Clear();
            this.DrawingColumns.Clear();
            this.AllDrawingColumns.Clear();
            this.ColumnsWidth.Clear();

            if (this.scrollViewer != null)
            {
                this.lockScroll = true;
                this.scrollViewer.ScrollToHorizontalOffset(0);
                this.scrollViewer.ScrollToVerticalOffset(0);
                this.lockScroll = false;
            }

            this.tableBeforePagination = null;
            this.PageNavigatorVisibility = Visibility.Collapsed;
            this.PageNavigatorWidth = 0;
        }

        /// <summary>
        /// Measures the header label at size 13 in the column's font family, with normal style and
        /// weight, scaled by StiScaleUI.Factor. The result is the larger of the label width plus 50
        /// and 110. A footer text can raise it to its width plus 20. Example: a label 40 wide gives
        /// max(90, 110) = 110, and a footer 120 wide then gives max(110, 140) = 140.
        /// </summary>
        private double GetColumnMinWidth(string text, string strFooter, StiWpfHeaderColumnTableView column)
        {
            // The culture depends on the FixNet46WpfCulture option flag.
            FormattedText formattedText = new FormattedText(
                text,
                StiOptions.Print.FixNet46WpfCulture
                    ? CultureInfo.CurrentCulture
                    : CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(
                    column.FontFamily,
                    FontStyles.Normal,
                    FontWeights.Normal,
                    FontStretches.Normal),
                13,
                null,
                StiScaleUI.Factor);

            double res = Math.Max(formattedText.Width + 50, 110);

            if (!string.IsNullOrEmpty(strFooter))
            {
                formattedText = new FormattedText(
                    strFooter,
                    StiOptions.Print.FixNet46WpfCulture
                        ? CultureInfo.CurrentCulture
                        : CultureInfo.InvariantCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new Typeface(
                        column.FontFamily,
                        FontStyles.Normal,
                        FontWeights.Normal,
                        FontStretches.Normal),
                    13,
                    null,
                    StiScaleUI.Factor);

                res = Math.Max(res, formattedText.Width + 20);
            }

            return res;
        }

        /// <summary>
        /// The order matters here. Paging runs first so that NetTable holds the page to show. Then
        /// come the default selection, the row slots, the column width mode, one pass over
        /// Element.Columns, and finally the totals of the widths, the sort and filter markers, and
        /// the visible rows. Without a data table or an element, the row panel simply collapses to
        /// zero height.
        /// </summary>
        private void Fill()
        {
            if (this.DataTable == null || this.Element == null)
            {
                this.panelRows.Height = 0;
                return;
            }

            // This table is used only to read the data type of each column. Its columns line up
            // with DataTable.Meters through countDataCells.
            var tempTable = this.DataTable.ToNetTable(false, true, false);

            // A RowsPerPage of 0 on the element means no paging.
            this.UsePaginaton = this.Element.RowsPerPage != 0;

            if (this.UsePaginaton)
            {
                this.RowsPerPage = this.Element.RowsPerPage;
            }

            this.UpdateDisplayedTable();

            if (this.UsePaginaton)
            {
                this.pageNavigationControl.NumberOfPages = this.NumberOfPages;
                this.pageNavigationControl.CurrentPageIndex = this.CurrentPageIndex;

                this.Element.CurrentPageIndex = this.CurrentPageIndex;

                // The navigator is shown only when there is more than one page.
                this.PageNavigatorVisibility = this.DataTable != null && this.NumberOfPages > 1 ? Visibility.Visible : Visibility.Collapsed;
            }

            // When nothing has been selected yet, the first displayed row becomes the selection.
            // In cell mode that is its first value, and in full-row mode it is the whole row.
            if (this.selectionData == null && this.NetTable.DefaultView.Count > 0)
            {
                this.selectionData = new StiTableViewSelectionData();
                this.selectionData.Mode = this.selectionMode;
                if (this.selectionMode == StiTableSelectionMode.CellSelect)
                {
                    this.selectionData.Obj = this.NetTable.DefaultView[0].Row.ItemArray[0];
                }
                else
                {
                    this.selectionData.Objs = this.NetTable.DefaultView[0].Row.ItemArray;
                }
            }

            // Space is reserved for every row so that the scroll extent is correct even though
            // only the rows in the window exist. Example: 100 rows give a height of 2800.
            this.panelRows.Height = this.NetTable.Rows.Count * RowHeight;
            this.allRows = new StiWpfRowTableView[this.NetTable.Rows.Count];

            var tableInteraction = (StiTableDashboardInteraction)this.Element.DashboardInteraction;

            var countCell = 0;
            // In Fit mode each visible column gets an equal, truncated share of the width minus
            // 10, and horizontal scrolling is turned off. Example: ActualWidth 610 with 3 visible
            // columns gives 600 / 3 = 200. Before the first layout, ActualWidth is 0, so the share
            // is 0 until InvokeSizeChanged recomputes it.
            if (this.Element.SizeMode == StiTableSizeMode.Fit)
            {
                this.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);

                var countColumns = this.Element.Columns.Where(x => StiTableColumnVisibilityHelper.GetVisible(x, this.Element.Report)).Count();
                var width = this.ActualWidth - 10;

                if (width < 0)
                {
                    width = 0;
                }

                if (countColumns > 0)
                {
                    countCell = (int)(width / countColumns);
                }
            }
            else
            {
                this.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            }

            this.panelHeaderColumns.BeginInit();

            var countHeaderCells = 0;
            var countDataCells = 0;
            // globalColumnIndex and countDataCells advance for every table column.
            // countHeaderCells advances only for columns added to the header and is their grid
            // column index.
            var globalColumnIndex = -1;

            this.allColumns.Clear();

            foreach (StiTableColumn tableColumn in this.Element.Columns)
            {
                globalColumnIndex++;

                var visible = StiTableColumnVisibilityHelper.GetVisible(tableColumn, this.Element.Report);
                // A hidden column still gets a drawing and a header control, so that allColumns
                // and AllDrawingColumns keep one entry per data column. It is added to no grid, no
                // width list and not to DrawingColumns.
                if (!visible)
                {
                    // Drawing for hidden column
                    var dataColumn = tempTable.Columns.Count > countDataCells ? tempTable.Columns[countDataCells] : null;
                    var dataType = dataColumn.DataType;
                    var meter = this.DataTable.Meters[countDataCells];
                    
                    var columnDrawing = new StiWpfColumnDrawing(tableColumn, dataType);
                    columnDrawing.Visible = false;

                    if (tableColumn.Visibility == StiTableColumnVisibility.False)
                    {
                        columnDrawing.Visible = false;
                    }

                    columnDrawing.GlobalColumnIndex = globalColumnIndex;
                    this.AllDrawingColumns.Add(columnDrawing);

                    var columnControl = new StiWpfHeaderColumnTableView(columnDrawing, meter, tableColumn);

                    this.allColumns.Add(columnControl);

                    countDataCells++;
                    continue;
                }

                // A column with no matching data column is skipped, but it still consumes a data
                // index.
                var column = tempTable.Columns.Count > countDataCells ? tempTable.Columns[countDataCells] : null;

                if (column == null || !StiTableColumnVisibilityHelper.GetVisible(tableColumn, this.Element.Report))
                {
                    countDataCells++;
                    continue;
                }

                var dataType1 = column.DataType;
                var meter1 = this.DataTable.Meters[countDataCells];

                var columnDrawing1 = new StiWpfColumnDrawing(tableColumn, dataType1);

                if (tableColumn.Visibility == StiTableColumnVisibility.False)
                {
                    columnDrawing1.Visible = false;
                }

                // These column kinds get the minimum and maximum of their column's data recorded.
                if (tableColumn is StiDataBarsColumn || tableColumn is StiColorScaleColumn ||
                    tableColumn is StiSparklinesColumn || tableColumn is StiIndicatorColumn ||
                    tableColumn is StiBubbleColumn)
                {
                    this.GridColumnToMin[columnDrawing1] = StiTableElementHelper.MinDataColumnValue(tableColumn, this.DataTable, countDataCells);
                    this.GridColumnToMax[columnDrawing1] = StiTableElementHelper.MaxDataColumnValue(tableColumn, this.DataTable, countDataCells);
                }

                columnDrawing1.GlobalColumnIndex = globalColumnIndex;
                this.DrawingColumns.Add(columnDrawing1);
                this.AllDrawingColumns.Add(columnDrawing1);

                var columnControl1 = new StiWpfHeaderColumnTableView(columnDrawing1, meter1, tableColumn);

                // When neither sorting nor filtering is allowed, the header arrow is hidden and
                // clicks are not hooked. Otherwise both mouse buttons go to the same handler.
                if (!tableInteraction.AllowUserFiltering && !tableInteraction.AllowUserSorting)
                {
                    columnControl1.ShowArrow = Visibility.Collapsed;
                }
                else
                {
                    columnControl1.MouseLeftButtonDown += this.HeaderOnCell_MouseClick;
                    columnControl1.MouseRightButtonDown += this.HeaderOnCell_MouseClick;
                }

                columnControl1.Visibility = columnDrawing1.Visible
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                columnControl1.Splitter.Visibility = columnDrawing1.Visible
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                #region Calculate Width
                string strFooter = null;

                // The total is computed from the data. Count summaries are shown as a truncated
                // integer, and other summaries are formatted according to the column type.
                if (tableColumn.ShowTotalSummary)
                {
                    decimal total = StiTableElementHelper.CalculateTotal(tableColumn, countDataCells, this.DataTable);

                    strFooter = tableColumn.SummaryType == StiSummaryColumnType.Count
                        ? ((int)total).ToString()
                        : StiTextFormatHelper.FormatBasedOnColumnType(this.Element, tableColumn, total);

                    this.hashValues.Add(columnControl1, strFooter);
                }

                // Fit mode uses the equal share computed above. Other modes use the measured
                // minimum width for the label and the footer text.
                double width = this.Element.SizeMode == StiTableSizeMode.Fit
                    ? countCell
                    : this.GetColumnMinWidth(StiLabelHelper.GetLabel(columnDrawing1.Column), strFooter, columnControl1);

                this.ColumnsWidth.Add(width);
                #endregion

                this.columnControls.Add(columnControl1);
                this.allColumns.Add(columnControl1);

                #region Columns
                columnControl1.SetValue(Grid.ColumnProperty, countHeaderCells);
                columnControl1.Splitter.SetValue(Grid.ColumnProperty, countHeaderCells);
                // The header control and its splitter share the same grid column, and the end of a
                // drag is routed to OnChangeColumnSizeEnd.
                columnControl1.Splitter.ChangeColumnSizeEnd += this.OnChangeColumnSizeEnd;

                // MinWidth equals the initial width, so the grid will not make the column narrower
                // than that when it is resized.
                var columnDefinition = new StiColumnDefinitionEx
                {
                    Width = new GridLength(width, GridUnitType.Pixel),
                    MinWidth = width
                };

                columnControl1.ColumnData = columnDefinition;
                // The state of a hidden column's definition is saved here. UpdateVisibleState
                // calls Restore on it when the column becomes visible.
                if (!columnDrawing1.Visible)
                {
                    columnDefinition.SaveState();
                }

                this.panelHeaderColumns.ColumnDefinitions.Add(columnDefinition);
                this.panelHeaderColumns.Children.Add(columnControl1);
                this.panelHeaderColumns.Children.Add(columnControl1.Splitter);
                #endregion

                #region Footer
                // The footer gets a definition of the same width at the same grid index, so each
                // total sits under its header. The footer definition has no MinWidth.
                if (this.allowFooter)
                {
                    var columnFooterDefinition = new StiColumnDefinitionEx
                    {
                        Width = new GridLength(width, GridUnitType.Pixel),
                    };
                    columnControl1.ColumnFooterDefinition = columnFooterDefinition;
                    this.panelFooterColumns.ColumnDefinitions.Add(columnFooterDefinition);

                    var footerView = new StiWpfFooterColumnTableView(strFooter);

                    footerView.SetValue(Grid.ColumnProperty, countHeaderCells);

                    if (!columnDrawing1.Visible)
                    {
                        footerView.Visibility = Visibility.Collapsed;
                        columnFooterDefinition.SaveState();
                    }

                    // Alignments other than these three leave the footer view's default alignment.
                    switch (tableColumn.SummaryAlignment)
                    {
                        case StiHorAlignment.Left:
                            footerView.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                            break;
                        case StiHorAlignment.Center:
                            footerView.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            break;
                        case StiHorAlignment.Right:
                            footerView.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            break;
                    }

                    this.FooterViews[columnControl1] = footerView;
                    this.panelFooterColumns.Children.Add(footerView);
                }
                #endregion

                // Both maps point from the drawing column back to the element and its column for
                // later lookups.
                this.GridColumnToTable[columnDrawing1] = this.Element;
                this.GridColumnToTableColumn[columnDrawing1] = tableColumn;

                countHeaderCells++;
                countDataCells++;
            }

            // The row panel is as wide as all visible columns together, which sets the horizontal
            // scroll extent.
            this.panelRows.Width = this.ColumnsWidth.Sum();

            this.panelHeaderColumns.EndInit();

            this.UpdatePageNavigationFooterWidth();

            // The sort and filter markers are refreshed before the rows are built, since a refill
            // creates fresh header controls.
            this.UpdateViewSortColumns();
            this.UpdateViewFilterColumns();

            this.UpdateViewRows();
        }

        /// <summary>
        /// Use this after NetTable has been replaced by a sort or a page change. The old row views
        /// and slots are all discarded because the same row index now points to different data. It
        /// does nothing until the template has been applied and Fill has created the slots.
        /// </summary>
        internal void ClearAndUpdateViewRows()
        {
            if (this.scrollViewer == null)
            {
                return;
            }

            if (this.allRows == null)
            {
                return;
            }
            
            this.panelRows.Height = this.NetTable.Rows.Count * RowHeight;
            this.allRows = new StiWpfRowTableView[this.NetTable.Rows.Count];

            this.panelRows.Children.Clear();
            
            this.currentViewRows.Clear();

            this.UpdateViewRows();
        }

        /// <summary>
        /// Builds or reuses views only for the rows in the scroll window. Example: with a viewport
        /// of 280 and an offset of 560, countRows = 10 + 4 = 14 and offset = 20 - 3 = 17, so rows
        /// 17 to 30 are shown. That is three rows above and one below the ten visible rows.
        /// </summary>
        private void UpdateViewRows()
        {
            if (this.scrollViewer == null)
            {
                return;
            }

            if (this.allRows == null)
            {
                return;
            }

            this.lastVerticalOffset = this.scrollViewer.VerticalOffset;
            this.lastViewerHeight = this.scrollViewer.ViewportHeight;

            // A zero viewport height, as before the first layout, shows no rows.
            if (this.lastViewerHeight == 0)
            {
                return;
            }

            int countRows = (int)(this.lastViewerHeight / RowHeight) + 4;
            int offset = (int)(this.lastVerticalOffset / RowHeight) - 3;

            if (offset < 0)
            {
                offset = 0;
            }

            // The end index is clamped to both the slot count and the table's row count.
            int maxRowIndex = offset + countRows;
            if (maxRowIndex > this.allRows.Length)
            {
                maxRowIndex = this.allRows.Length;
            }
            if (maxRowIndex > this.NetTable.Rows.Count)
            {
                maxRowIndex = this.NetTable.Rows.Count;
            }

            var selectedCellExists = false;

            this.panelRows.BeginInit();

            // Starts as every row currently shown. Each row still in the window is removed from
            // it, and whatever remains is hidden at the end.
            var viewRowsCopy = this.currentViewRows.Values.ToList();

            for (int index = offset; index < maxRowIndex; index++)
            {
                // A row that is already shown only needs its cells resized to the current widths.
                if (this.currentViewRows.ContainsKey(index))
                {
                    var rowView = this.currentViewRows[index];
                    rowView.ResizeCells(this.resizeGuid);
                    viewRowsCopy.Remove(rowView);

                    continue;
                }

                StiWpfRowTableView rowTableView;
                // The first time a row enters the window, its view is built from the default
                // view's row and cached in allRows. A cached row is made visible again and resized
                // instead.
                if (this.allRows[index] == null)
                {
                    var objs = this.NetTable.DefaultView[index].Row.ItemArray;
                    rowTableView = new StiWpfRowTableView(this, objs, index, this.resizeGuid);
                    this.allRows[index] = rowTableView;

                    this.currentViewRows.Add(index, rowTableView);
                    this.panelRows.Children.Add(rowTableView);
                }
                else
                {
                    rowTableView = this.allRows[index];
                    this.currentViewRows.Add(index, rowTableView);
                    rowTableView.Visibility = Visibility.Visible;
                    rowTableView.ResizeCells(this.resizeGuid);
                }

                var unselectRow = false;

                // In full-row mode, the first row in the window whose values match selectionData
                // is selected and becomes SelectedCell through its first cell. Later matches stay
                // unselected.
                if (!selectedCellExists && this.selectionData != null && this.selectionMode == StiTableSelectionMode.FullRowSelect)
                {
                    var objs = this.NetTable.DefaultView[index].Row.ItemArray;
                    if (this.selectionData.CheckData(objs) && rowTableView.Children.Count > 0)
                    {
                        this.SelectedCell = (StiWpfCellTableView)rowTableView.Children[0];
                        selectedCellExists = true;
                        unselectRow = true;
                        rowTableView.SelectRow();
                    }
                }

                // Every other row is explicitly unselected, which clears stale highlights on
                // reused views. In cell mode this applies to every row.
                if (!unselectRow)
                {
                    rowTableView.UnselectRow();
                }
            }

            // Rows that left the window are dropped from currentViewRows and collapsed. They stay
            // in allRows for reuse.
            foreach (var row in viewRowsCopy)
            {
                this.currentViewRows.Remove(row.RowIndex);
                row.Visibility = Visibility.Collapsed;
            }

            this.panelRows.EndInit();
        }

        /// <summary>
        /// Does a full rebuild, then applies the ChangeVisibleState flag of each column. Visible
        /// columns restore their saved definitions and show their header, splitter and footer.
        /// Hidden ones collapse these and save their definitions.
        /// </summary>
        internal void UpdateVisibleState()
        {
            this.Clean();
            this.Fill();

            foreach (var columnControl in this.columnControls)
            {
                if (!columnControl.Column.ChangeVisibleState)
                {
                    continue;
                }

                if (columnControl.Column.Visible)
                {
                    columnControl.ColumnData.Restore();
                    if (columnControl.ColumnFooterDefinition != null)
                    {
                        columnControl.ColumnFooterDefinition.Restore();
                    }

                    columnControl.Visibility = Visibility.Visible;
                    columnControl.Splitter.Visibility = Visibility.Visible;

                    // FooterViews returns null when footers are off, so the pattern match skips
                    // the footer step.
                    if (this.FooterViews[columnControl] is StiWpfFooterColumnTableView view)
                    {
                        view.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    columnControl.Visibility = Visibility.Collapsed;
                    columnControl.Splitter.Visibility = Visibility.Collapsed;

                    if (this.FooterViews[columnControl] is StiWpfFooterColumnTableView view)
                    {
                        view.Visibility = Visibility.Collapsed;
                    }

                    if (columnControl.ColumnFooterDefinition != null)
                    {
                        columnControl.ColumnFooterDefinition.SaveState();
                    }

                    columnControl.ColumnData.SaveState();
                }
            }

            // Cells are matched to columnControls by position, so each row must have no more cells
            // than columnControls has entries.
            foreach (StiWpfRowTableView rowControl in this.panelRows.Children)
            {
                var columnIndex = 0;
                foreach (StiWpfCellTableView cellControl in rowControl.Children)
                {
                    StiWpfHeaderColumnTableView columnControl = this.columnControls[columnIndex];
                    if (columnControl.Column.ChangeVisibleState)
                    {
                        if (columnControl.Column.Visible)
                        {
                            cellControl.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            cellControl.Visibility = Visibility.Collapsed;
                        }
                    }

                    columnIndex++;
                }
            }

            this.UpdatePageNavigationFooterWidth();
        }

        /// <summary>
        /// The navigator is as wide as the visible columns, but no wider than the control. Example:
        /// widths 150, 200 and 150 with an ActualWidth of 400 give 400. ColumnsWidth and
        /// columnControls share indices, one entry per header column.
        /// </summary>
        private void UpdatePageNavigationFooterWidth()
        {
            double widthAllVisibleColumns = 0;
            for (var i = 0; i < this.ColumnsWidth.Count; i++)
            {
                if (this.columnControls[i].Column.Visible)
                {
                    widthAllVisibleColumns += this.ColumnsWidth[i];
                }
            }

            this.PageNavigatorWidth = Math.Min(widthAllVisibleColumns, this.ActualWidth);
        }

        /// <summary>
        /// Sorts starting from the unpaged table when one exists, because NetTable may hold only
        /// one page. The sort uses the meter key order and the element's UserSorts.
        /// </summary>
        internal void UpdateDisplayedTable()
        {
            DataTable tableToProcess = this.tableBeforePagination ?? this.NetTable;
            List<string> keysInOrder = this.DataTable.Meters.Select(m => m.Key).ToList();
            DataTable sortedTable = StiTableElementPagingHelper.GetSortedTable(tableToProcess, keysInOrder, this.Element.UserSorts);

            // With paging on, the full sorted table is kept, the page count is recomputed, and an
            // index now past the end goes back to page 0. This happens, for example, after a
            // filter shrinks the data. NetTable then becomes the slice for the current page.
            if (this.UsePaginaton)
            {
                this.tableBeforePagination = sortedTable;
                this.NumberOfPages = StiTableElementPagingHelper.GetNumberOfPages(this.tableBeforePagination.Rows.Count, this.RowsPerPage);
                if (this.CurrentPageIndex >= this.NumberOfPages)
                {
                    this.CurrentPageIndex = 0;
                }

                DataTable tableForCurrentPage = StiTableElementPagingHelper.GetTableForCurrentPage(this.tableBeforePagination, this.RowsPerPage, this.CurrentPageIndex);
                this.NetTable = tableForCurrentPage;
            }
            else
            {
                this.NetTable = sortedTable;
            }
        }

        /// <summary>
        /// Create sort viewer menu
        /// </summary>
        private void CreateSortMenu(StiTableElement element)
        {
            // Menu changes to sorting re-sort this view in place. Filter changes are passed on to
            // the element control.
            this.sortFilterMenu = new StiWpfTableElementSortFilterMenu(this.viewer, element, StiDataTransformationRestrictions.None);
            this.sortFilterMenu.SortChanged += this.SortFilterMenu_SortChanged;
            this.sortFilterMenu.FiltersChanged += this.SortFilterMenu_FiltersChanged;
        }

        /// <summary>
        /// Create context viewer menu
        /// </summary>
        private void CreateContextMenu()
        {
            this.menuCopy = new StiDbsContextMenu();

            var itemCopy = new StiDbsMenuItem();
            // The ampersand access-key marker is removed from the localized caption.
            itemCopy.Header = Loc.Get("MainMenu", "menuEditCopy").Replace("&", "");
            itemCopy.Click += (sender, e) =>
            {
                // Tag holds the cell that was right-clicked, which PanelRows_MouseRightButtonDown
                // sets before opening the menu. A null formatted value copies nothing.
                var displayingCell = (StiWpfCellTableView)this.menuCopy.Tag;
                var valueInText = displayingCell.GetFormattedValue();
                if (valueInText != null)
                {
                    System.Windows.Clipboard.SetText(valueInText);
                }
            };

            this.menuCopy.Items.Add(itemCopy);
        }

        /// <summary>
        /// Marks each header that has an active sort rule with its direction. A position number is
        /// given only when the element has more than one rule. Example: rules A ascending and B
        /// descending give A position 1 and B position 2, while a single rule gives 0. Rules with
        /// direction None are skipped and do not advance the number.
        /// </summary>
        private void UpdateViewSortColumns()
        {
            var unhandledColumns = this.columnControls.ToList();
            int sortOrder = 1;
            foreach (StiDataSortRule sort in this.Element.UserSorts)
            {
                if (sort.Direction == StiDataSortDirection.None)
                {
                    continue;
                }

                StiWpfHeaderColumnTableView column = this.columnControls.Where(x => x.Meter.Key == sort.Key).FirstOrDefault();
                unhandledColumns.Remove(column);

                column?.UpdateSortInfo(true, sort.Direction == StiDataSortDirection.Ascending, this.Element.UserSorts.Count > 1 ? sortOrder : 0);
                ++sortOrder;
            }

            // Headers without an active rule are reset to unsorted.
            foreach (var column in unhandledColumns)
            {
                column.UpdateSortInfo(false, true, 0);
            }
        }

        /// <summary>
        /// Shows the filter marker on every header whose meter key matches an enabled user filter,
        /// and hides it on all other headers.
        /// </summary>
        private void UpdateViewFilterColumns()
        {
            var unhandledColumns = this.columnControls.ToList();
            int filterOrder = 1;
            foreach (StiDataFilterRule filter in this.Element.UserFilters)
            {
                if (!filter.IsEnabled)
                {
                    continue;
                }

                StiWpfHeaderColumnTableView column = this.columnControls.Where(x => x.Meter.Key == filter.Key).FirstOrDefault();
                unhandledColumns.Remove(column);

                if (column != null)
                {
                    column.ShowFilter = Visibility.Visible;
                }
                ++filterOrder;
            }

            foreach (var column in unhandledColumns)
            {
                column.ShowFilter = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A null column or an interaction of another type gives null.
        /// </summary>
        internal StiTableColumnDashboardInteraction GetInteraction(StiTableColumn column)
        {
            return column?.DashboardInteraction as StiTableColumnDashboardInteraction;
        }

        /// <summary>
        /// Removes the function from the column expression, resolves the data column through the
        /// dashboard page, and returns "Source.Column". Example: column Amount in source Orders
        /// gives "Orders.Amount". The result is null when no data source is found.
        /// </summary>
        public string GetColumnPath(StiTableColumn tableColumn)
        {
            string expression = StiExpressionHelper.RemoveFunction(tableColumn.Expression);
            var column = StiDataExpressionHelper.GetDataColumnFromExpression(this.Element.Page as IStiDashboard, expression) as StiDataColumn;
            if (column?.DataSource == null)
            {
                return null;
            }

            return column.DataSource.Name + "." + column.Name;
        }

        /// <summary>
        /// In Fit mode every visible column gets an equal share of the full ActualWidth, and hidden
        /// columns get 0. Example: 600 wide with 3 visible columns gives 200 each. resizeGuid is
        /// then incremented so that rows resize their cells. In every mode, the panel width, the
        /// navigator width and the visible rows are updated afterwards.
        /// </summary>
        internal void InvokeSizeChanged()
        {
            if (this.Element.SizeMode == StiTableSizeMode.Fit)
            {
                var countCell = 0;
                var colVisibleCount = this.Element.Columns.Where(x => StiTableColumnVisibilityHelper.GetVisible(x, this.Element.Report)).Count();

                if (colVisibleCount > 0)
                {
                    countCell = (int)(this.ActualWidth / colVisibleCount);
                }

                for (int i = 0; i < this.ColumnsWidth.Count; i++)
                {
                    var width = this.DrawingColumns[i].Visible ? countCell : 0;
                    this.ColumnsWidth[i] = width;

                    ColumnDefinition columnDef = this.panelHeaderColumns.ColumnDefinitions[i];
                    // Extended definitions take the new width through ChangeState. Plain
                    // definitions get Width and MinWidth set directly.
                    if (columnDef is StiColumnDefinitionEx)
                    {
                        ((StiColumnDefinitionEx)columnDef).ChangeState(new GridLength(width, GridUnitType.Pixel), width);
                    }
                    else
                    {
                        columnDef.Width = new GridLength(width, GridUnitType.Pixel);
                        columnDef.MinWidth = width;
                    }

                    if (this.allowFooter)
                    {
                        ColumnDefinition columnFooterDef = this.panelFooterColumns.ColumnDefinitions[i];
                        columnFooterDef.Width = new GridLength(width, GridUnitType.Pixel);
                    }
                }

                this.resizeGuid++;
            }

            this.panelRows.Width = this.ColumnsWidth.Sum();
            this.UpdatePageNavigationFooterWidth();
            this.UpdateViewRows();
        }

        #region EventHandlers
        /// <summary>
        /// Marks the event as handled. The column index comes from allColumns, which includes
        /// hidden columns, so it lines up with DataTable.Meters.
        /// </summary>
        private void HeaderOnCell_MouseClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            if (DataTable == null)
            {
                return;
            }

            var columnControl = (StiWpfHeaderColumnTableView)sender;
            var ctrlDown = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            var shiftDown = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;

            int index = this.allColumns.IndexOf(columnControl);
            string key = DataTable.Meters[index].Key;

            // Ctrl- or Shift-click switches the column's sort: Ascending becomes Descending, and
            // anything else becomes Ascending. Shift first clears all rules so this column becomes
            // the only sort, while Ctrl updates it within the existing rules. The table is then
            // re-sorted, the markers refreshed and the rows rebuilt.
            if (ctrlDown || shiftDown)
            {
                var sortDir = StiDataSortRuleHelper.GetSortDirection(Element.UserSorts, key);
                sortDir = sortDir == StiDataSortDirection.Ascending
                    ? StiDataSortDirection.Descending
                    : StiDataSortDirection.Ascending;

                if (shiftDown)
                {
                    Element.UserSorts = new List<StiDataSortRule>();
                }

                Element.UserSorts = StiDataSortRuleHelper.SetSortDirection(Element.UserSorts, this.ColumnKeys, key, sortDir);
                this.UpdateDisplayedTable();
                this.UpdateViewSortColumns();
                this.ClearAndUpdateViewRows();
            }
            else
            {
                // Sparkline meters get no sort/filter menu.
                if (DataTable.Meters[index] is StiSparklinesColumn)
                {
                    return;
                }

                this.sortFilterMenu.CreateItems(this.DataTable.Meters, index);

                // PointToScreen returns device pixels, so the offsets are divided by the UI scale
                // factor. The header's height is added so that the menu opens just below the
                // header.
                var relativePoint = columnControl.PointToScreen(new Point(0, 0));

                this.sortFilterMenu.Menu.Placement = PlacementMode.Relative;
                this.sortFilterMenu.Menu.HorizontalOffset = relativePoint.X / StiScaleUI.Factor;
                this.sortFilterMenu.Menu.VerticalOffset = relativePoint.Y / StiScaleUI.Factor + columnControl.ActualHeight;
                this.sortFilterMenu.Menu.IsOpen = true;
            }
        }

        /// <summary>
        /// Only clicks whose original source is a cell view act. In cell mode a different cell
        /// replaces the old selection and stores its value. Clicking the selected cell again
        /// changes nothing in the selection. In full-row mode the previous row is unselected and
        /// the clicked row's values are stored.
        /// </summary>
        private void PanelRows_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            var cell = e.OriginalSource as StiWpfCellTableView;

            if (cell != null)
            {
                if (this.selectionMode == StiTableSelectionMode.CellSelect)
                {
                    if (this.SelectedCell != cell)
                    {
                        if (this.SelectedCell != null)
                        {
                            this.SelectedCell.IsSelected = false;
                            this.SelectedCell.InvalidateVisual();
                            this.SelectedCell = null;
                        }

                        this.SelectedCell = cell;

                        this.selectionData = new StiTableViewSelectionData();
                        this.selectionData.Mode = StiTableSelectionMode.CellSelect;
                        this.selectionData.Obj = this.SelectedCell.Row.Objs[cell.ColumnIndex];

                        this.SelectedCell.IsSelected = true;
                        this.SelectedCell.InvalidateVisual();
                        this.SelectedCell.ProcessClick(e);
                    }
                }
                else
                {
                    if (this.SelectedCell != null && this.SelectedCell.IsSelected)
                    {
                        this.SelectedCell.Row.UnselectRow();
                    }

                    this.SelectedCell = cell;
                    this.selectionData = new StiTableViewSelectionData();
                    this.selectionData.Mode = StiTableSelectionMode.CellSelect;
                    this.selectionData.Objs = this.SelectedCell.Row.Objs;

                    this.SelectedCell.Row.SelectRow();
                    this.SelectedCell.ProcessClick(e);
                }

                // The cell's column interaction decides what else the click does. The clicked
                // value and the NetTable column are both taken at the cell's ColumnIndex.
                var tableColumn = this.GridColumnToTableColumn[cell.ColumnDrawing] as StiTableColumn;
                var tableColumnInteraction = this.GetInteraction(tableColumn);

                if (tableColumnInteraction != null)
                {
                    if (tableColumnInteraction.OnClick == StiInteractionOnClick.ApplyFilter ||
                        tableColumnInteraction.OnClick == StiInteractionOnClick.ShowDashboard ||
                        tableColumnInteraction.OnClick == StiInteractionOnClick.DrillDown)
                    {
                        var obj = cell.Row.Objs[cell.ColumnIndex];
                        var dataColumn = this.NetTable.Columns[cell.ColumnIndex];

                        if (tableColumnInteraction.OnClick == StiInteractionOnClick.ApplyFilter)
                        {
                            this.OnDataCellMouseClick_ApplyFilter(dataColumn, tableColumn, obj);
                        }
                        else if (tableColumnInteraction.OnClick == StiInteractionOnClick.ShowDashboard)
                        {
                            this.OnDataCellMouseClick_ShowDashboard(tableColumn, obj?.ToString(), cell.Row.Objs);
                        }

                        if (tableColumnInteraction.OnClick == StiInteractionOnClick.DrillDown)
                        {
                            this.OnDataCellMouseClick_DrillDown(tableColumn, obj?.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A right-click selects the cell visually without changing selectionData, then opens the
        /// copy menu with the cell kept in Tag.
        /// </summary>
        private void PanelRows_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            var cell = e.OriginalSource as StiWpfCellTableView;

            if (cell != null)
            {
                if (this.SelectedCell != cell)
                {
                    if (this.SelectedCell != null)
                    {
                        this.SelectedCell.IsSelected = false;
                        this.SelectedCell.InvalidateVisual();
                        this.SelectedCell = null;
                    }

                    this.SelectedCell = cell;
                    this.SelectedCell.IsSelected = true;
                    this.SelectedCell.InvalidateVisual();
                }

                this.menuCopy.Tag = cell;
                this.menuCopy.PlacementTarget = this;
                this.menuCopy.IsOpen = true;
            }
        }

        #region SortFilterMenu
        /// <summary>
        /// Applies the same three steps as a Ctrl- or Shift-click on a header.
        /// </summary>
        private void SortFilterMenu_SortChanged(object sender, EventArgs e)
        {
            this.UpdateDisplayedTable();
            this.UpdateViewSortColumns();
            this.ClearAndUpdateViewRows();
        }

        /// <summary>
        /// After a filter change this control only updates its markers. Reloading the data is left
        /// to the element control's refresh.
        /// </summary>
        private void SortFilterMenu_FiltersChanged(object sender, EventArgs e)
        {
            this.UpdateViewFilterColumns();
            
            this.ElementControl.RefreshViewer();
            this.ElementControl.RefreshActionButtons();
        }
        #endregion

        /// <summary>
        /// Every scroll movement recomputes which rows are in the window.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (this.lockScroll)
            {
                return;
            }

            this.UpdateViewRows();
        }

        /// <summary>
        /// Any size change recomputes Fit widths and refreshes the rows.
        /// </summary>
        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.InvokeSizeChanged();
        }

        /// <summary>
        /// Returns early when the index already matches, as it does after CurrentPageIndex was set
        /// in code. Otherwise the new page slice is shown and the index is copied to the element.
        /// </summary>
        private void PageNavigationControl_CurrentPageIndexChanged()
        {
            if (this.CurrentPageIndex == this.pageNavigationControl.CurrentPageIndex)
            {
                return;
            }

            this.CurrentPageIndex = this.pageNavigationControl.CurrentPageIndex;
            this.UpdateDisplayedTable();
            this.ClearAndUpdateViewRows();

            this.Element.CurrentPageIndex = this.CurrentPageIndex;
        }

        /// <summary>
        /// For enum columns the stored number is turned back into its enum name before filtering.
        /// With the multi-filter option on, an EqualTo rule is appended to the existing filters.
        /// Otherwise it replaces all filters.
        /// </summary>
        private void OnDataCellMouseClick_ApplyFilter(DataColumn column, StiTableColumn tableColumn, object value)
        {
            string strValue = column.DataType.IsEnum
                ? Enum.ToObject(column.DataType, StiValueHelper.TryToInt(value)).ToString()
                : value?.ToString();

            var filterMultiOption = StiWpfActionButtonsHelper.GetFilterMultiOption(this.Element);

            if (filterMultiOption)
            {
                // The filter list may be null at this point, so it is created before the rule is
                // appended.
                if (this.Element.UserFilters == null)
                {
                    this.Element.UserFilters = new List<StiDataFilterRule>();
                }

                this.Element.UserFilters.Add(
                    new StiDataFilterRule(this.GetColumnPath(tableColumn), StiDataFilterCondition.EqualTo, strValue));
            }
            else
            {
                this.Element.UserFilters = new StiDataFilterRule(this.GetColumnPath(tableColumn), StiDataFilterCondition.EqualTo, strValue).ToList();
            }

            this.RefreshViewerData();
            this.ElementControl.RefreshActionButtons();
        }

        /// <summary>
        /// Does nothing unless this control's parent is a StiWpfTableElementControl.
        /// </summary>
        internal void RefreshViewerData()
        {
            if (this.Parent is StiWpfTableElementControl elementControl)
            {
                elementControl.RefreshViewerData();
            }
        }

        /// <summary>
        /// Finds the report page whose Guid equals the drill-down page key, and returns quietly
        /// when the key is blank or no page matches. Each drill-down parameter expression is
        /// evaluated against the constants for the clicked row. The page, the clicked value and the
        /// parameters then go to the viewer's NewTab.
        /// </summary>
        private void OnDataCellMouseClick_ShowDashboard(StiTableColumn tableColumn, string value, object[] objs)
        {
            var tableColumnInteraction = tableColumn.DashboardInteraction as StiTableColumnDashboardInteraction;
            if (string.IsNullOrWhiteSpace(tableColumnInteraction.DrillDownPageKey))
            {
                return;
            }

            var dashboardPage = Element.Report.Pages.ToList()
                .FirstOrDefault(p => p.Guid == tableColumnInteraction.DrillDownPageKey);
            if (dashboardPage == null)
            {
                return;
            }

            Dictionary<string, object> constants = this.GetConstants(value, objs);

            var parameters = tableColumnInteraction.DrillDownParameters
                .Select(d => new DictionaryEntry(d.Name, 
                    StiReportParser.Parse(d.Expression, Element, false, constants, true, false)))
                .ToList();
            this.viewer.NewTab(dashboardPage, value, parameters);
        }

        /// <summary>
        /// Builds "Value" plus one "Row." entry per row value. The key comes from the NetTable
        /// column at the same position, passed through ReplaceSymbols, and the value is the row
        /// value as a string, with null kept as null. Example: values "A" and 5 are stored as "A"
        /// and "5" under the keys built from the first two column names. Dictionary.Add throws if
        /// two columns produce the same key.
        /// </summary>
        private Dictionary<string, object> GetConstants(string value, object[] objs)
        {
            Dictionary<string, object> constants = new Dictionary<string, object>();
            constants.Add("Value", value);

            int number = 0;
            foreach (object obj in objs)
            {
                var key = this.NetTable.Columns[number].ColumnName;
                var expression = $"Row.{StiCodeDomSerializator.ReplaceSymbols(key)}";

                constants.Add(expression, obj?.ToString());

                number++;
            }

            return constants;
        }

        private void OnDataCellMouseClick_DrillDown(StiTableColumn tableColumn, string value)
        {
        }

        /// <summary>
        /// The splitter's Tag is its header column control. The new width is read from the header
        /// definition at that control's index, stored, and copied to the footer. Only the rows
        /// currently shown are resized now. Cached rows pick up the new resizeGuid through
        /// ResizeCells when they come back into the window.
        /// </summary>
        private void OnChangeColumnSizeEnd(object sender, EventArgs e)
        {
            var splitter = (StiWpfSplitterTableView)sender;
            var columnControl = (StiWpfHeaderColumnTableView)splitter.Tag;

            this.resizeGuid++;

            int index = this.columnControls.IndexOf(columnControl);
            var width = this.panelHeaderColumns.ColumnDefinitions[index].Width.Value;
            this.ColumnsWidth[index] = width;

            if (this.panelFooterColumns != null)
            {
                this.panelFooterColumns.ColumnDefinitions[index].Width = new GridLength(width, GridUnitType.Pixel);
            }

            foreach (StiWpfRowTableView row in this.currentViewRows.Values)
            {
                row.ResizeCells(this.resizeGuid);
            }

            this.panelRows.Width = this.ColumnsWidth.Sum();
            this.UpdatePageNavigationFooterWidth();
        }
        #endregion
    }
}
