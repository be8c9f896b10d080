/*
 * A user control that shows and edits the records of a remote apps-database table in a
 * virtual-mode grid. The records cache taken from the data source supplies columns, totals and
 * pages through events that the constructor subscribes to. The grid pulls cell values from the
 * cache, and scroll handling queues the page numbers the cache should fetch. Row edits, inserts,
 * deletes and moves are first sent to the data source's async methods, and the cache and grid
 * change only when those calls report success. Column changes raised by the cache are mirrored
 * into the grid columns and into the dictionary tree node for the data source. Collect saves the
 * cache and detaches every cache handler.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    public partial class StiEditAppDataControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Page size used to turn grid row numbers into page numbers in GetPagesToCheck. For
        /// example, grid row 120 falls on page 2, because 120 / 50 = 2 in integer division.
        /// </summary>
        private const int recordsPerPage = 50;
        private ToolTip toolTip;
        /// <summary>
        /// Top row index from the most recent scroll. The row-changing methods replay a
        /// LargeIncrement scroll from this value, so the pages around the current view are queued
        /// again after the row set changes.
        /// </summary>
        private int lastScrollNewValue;
        /// <summary>
        /// Last page number queued by GridData_Scroll. RecordsCache_GetCurrentPage hands this value
        /// back to the cache.
        /// </summary>
        private int lastPageNumber;
        private StiAppsColumnContextMenu columnContextMenu;
        private Stimulsoft.Report.Dictionary.StiAppsDbSource dataSource;
        private Form ownerForm;
        private Stimulsoft.Report.Dictionary.Design.StiDictionaryControl dictionaryControl;
        private Stimulsoft.Base.AppsDatabase.StiAppsRecordsCache recordsCache;
        /// <summary>
        /// Index of the record most recently inserted through this control, or -1 when no insert is
        /// pending. While it is not -1, the Escape hint is visible and Escape removes the selected
        /// rows. GridData_SelectionChanged resets it once the selection is no longer exactly that
        /// record.
        /// </summary>
        private int lastInsertRowPosition = -1;
        #endregion

        /// <summary>
        /// InitializeComponent runs first because every later step touches the designer-created
        /// controls. The grid and cache subscriptions made here are the ones Collect removes, apart
        /// from the grid events.
        /// </summary>
        public StiEditAppDataControl(Stimulsoft.Report.Dictionary.StiAppsDbSource dataSource, Stimulsoft.Report.Dictionary.Design.StiDictionaryControl dictionaryControl, Form ownerForm)
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            // In the designer nothing below runs, so no tooltip, cache, context menu or handlers
            // exist on such an instance.
            if (DesignMode) return;

            this.toolTip = new ToolTip();            
            this.dataSource = dataSource;
            this.dictionaryControl = dictionaryControl;
            this.ownerForm = ownerForm;
            this.gridData.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.gridData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // Only the grid's command events are wired here. The data events, such as
            // CellValueNeeded and CellValuePushed, are wired in RecordsCache_InitColumns, so no
            // cell value is requested before the columns and their Tag objects exist.
            this.gridData.InsertRowBelow += GridData_InsertRowBelow;
            this.gridData.InsertRowAbove += GridData_InsertRowAbove;
            this.gridData.MoveSelectedRowUp += GridData_MoveSelectedRowUp;
            this.gridData.MoveSelectedRowDown += GridData_MoveSelectedRowDown;
            this.gridData.DeleteSelectedRows += GridData_DeleteSelectedRows;
            this.gridData.ShowAddNewRowInfo += GridData_ShowAddNewRowInfo;
            this.gridData.HideAddNewRowInfo += GridData_HideAddNewRowInfo;
            this.gridData.InitGridColors();
            this.columnContextMenu = new StiAppsColumnContextMenu(this, this.gridData);
            // Buttons and grid start disabled. RecordsCache_InitColumns enables them once the
            // cache delivers its columns.
            this.ChangeEnabledLockState(false);
            // Theming, scaling and localization run after the column context menu is created, so
            // DoTheming reaches the menu here.
            this.DoTheming();
            this.DoScaling();
            this.Localize();
            this.labelDataNotFound.Visible = false;

            // Each handler subscribed below reacts to this cache. Collect detaches the same list
            // in the same order and then drops the cache.
            this.recordsCache = this.dataSource.GetRecordsCache();
            this.recordsCache.InitColumns += this.RecordsCache_InitColumns;
            this.recordsCache.ShowLabelFetchingData += this.RecordsCache_ShowLabelFetchingData;
            this.recordsCache.HideLabelFetchingData += this.RecordsCache_HideLabelFetchingData;
            this.recordsCache.TotalChanged += this.RecordsCache_TotalChanged;
            this.recordsCache.InvalidateData += this.RecordsCache_InvalidateData;
            this.recordsCache.GetCurrentPage += this.RecordsCache_GetCurrentPage;
            this.recordsCache.ColumnDeleted += this.RecordsCache_ColumnDeleted;
            this.recordsCache.ColumnCreated += this.RecordsCache_ColumnCreated;
            this.recordsCache.ColumnUpdated += this.RecordsCache_ColumnUpdated;
            this.recordsCache.ColumnInsertedToTheLeft += this.RecordsCache_ColumnInsertedToTheLeft;
            this.recordsCache.ColumnInsertedToTheRight += this.RecordsCache_ColumnInsertedToTheRight;
            this.recordsCache.SortChanged += this.RecordsCache_SortChanged;
        }

        /// <summary>
        /// Read-only access to the objects passed to the constructor and to the cache taken from
        /// the data source. RecordsCache returns null once Collect has run.
        /// </summary>
        internal Stimulsoft.Report.Dictionary.StiAppsDbSource DataSource => this.dataSource;

        internal System.Windows.Forms.Form OwnerForm => this.ownerForm;

        internal Stimulsoft.Report.Dictionary.Design.StiDictionaryControl DictionaryControl => this.dictionaryControl;

        internal Stimulsoft.Base.AppsDatabase.StiAppsRecordsCache RecordsCache => this.recordsCache;
                
        /// <summary>
        /// Sets the title, the empty-data label and the toolbar tooltips. The refresh tooltip comes
        /// from localization, while the new-row and remove-rows tooltips are fixed English strings.
        /// The grid then localizes its own texts.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "ViewDataForm");
            this.labelDataNotFound.Text = Loc.Get("Errors", "DataNotFound");

            this.toolTip.SetToolTip(this.buttonRefresh, Loc.Get("PropertyMain", "Refresh"));
            this.toolTip.SetToolTip(this.buttonNewRow, "Add new row");
            this.toolTip.SetToolTip(this.buttonRemoveRows, "Remove rows");

            this.gridData.Localize();
        }

        /// <summary>
        /// Reapplies the current UX colors to the labels, grid and progress view. The context menu
        /// call is null-conditional because DoTheming is public and may be called on a design-mode
        /// instance, where the constructor returned before creating the menu.
        /// </summary>
        public void DoTheming()
        {
            this.labelDataNotFound.BackColor = Color.Transparent;
            this.labelDataNotFound.ForeColor = StiUX.Foreground;            
            this.columnContextMenu?.DoTheming();
            this.gridData.DoTheming();
            this.progressView.BackColor = StiUX.Background;
            this.progressView.ProgressColor = StiUX.Accent;
        }
                
        /// <summary>
        /// Reloads the toolbar images at normal size after the grid has rescaled. The grid's
        /// context-menu icons are passed in the order insert above, insert below, move up, move
        /// down and delete row.
        /// </summary>
        public void DoScaling()
        {
            this.gridData.DoScaling();
            this.buttonSortedBy.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.AppsSort(StiImageSize.Normal, true);
            this.buttonRefresh.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Dashboards.Refresh(StiImageSize.Normal, true);
            this.buttonNewRow.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewRecord(StiImageSize.Normal, true);
            this.buttonRemoveRows.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Remove(StiImageSize.Normal, true);

            this.gridData.InitContextMenuIcons(Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.InsertRowAbove(StiImageSize.Normal, true),
                Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.InsertRowBelow(StiImageSize.Normal, true),
                Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.MoveUp(StiImageSize.Normal, true),
                Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.MoveDown(StiImageSize.Normal, true),
                Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.DeleteRow(StiImageSize.Normal, true)
                );
        }

        /// <summary>
        /// Persists the cache through Save before detaching, so pending state is written while the
        /// handlers are still attached. Setting the field to null makes a second call do nothing.
        /// InitColumns may already have been detached by RecordsCache_InitColumns itself.
        /// </summary>
        public void Collect()
        {
            if (this.recordsCache != null)
            {
                this.recordsCache.Save();
                this.recordsCache.InitColumns -= this.RecordsCache_InitColumns;
                this.recordsCache.ShowLabelFetchingData -= this.RecordsCache_ShowLabelFetchingData;
                this.recordsCache.HideLabelFetchingData -= this.RecordsCache_HideLabelFetchingData;
                this.recordsCache.TotalChanged -= this.RecordsCache_TotalChanged;
                this.recordsCache.InvalidateData -= this.RecordsCache_InvalidateData;
                this.recordsCache.GetCurrentPage -= this.RecordsCache_GetCurrentPage;
                this.recordsCache.ColumnDeleted -= this.RecordsCache_ColumnDeleted;
                this.recordsCache.ColumnCreated -= this.RecordsCache_ColumnCreated;
                this.recordsCache.ColumnUpdated -= this.RecordsCache_ColumnUpdated;
                this.recordsCache.ColumnInsertedToTheLeft -= this.RecordsCache_ColumnInsertedToTheLeft;
                this.recordsCache.ColumnInsertedToTheRight -= this.RecordsCache_ColumnInsertedToTheRight;
                this.recordsCache.SortChanged -= this.RecordsCache_SortChanged;
                this.recordsCache = null;
            }            
        }

        /// <summary>
        /// Toggles the three toolbar buttons and the grid together. The async row operations switch
        /// them off across the awaited server call, so the user cannot start another row operation
        /// while grid row numbers may still change.
        /// </summary>
        private void ChangeEnabledLockState(bool state)
        {
            this.buttonNewRow.Enabled = state;
            this.buttonRemoveRows.Enabled = state;
            this.buttonRefresh.Enabled = state;
            this.gridData.Enabled = state;
        }

        /// <summary>
        /// Centers the progress view in the whole client area and the empty-data label vertically
        /// inside panel1. For example, a 684x441 client area and a 52x54 progress view give Left =
        /// 316 and Top = 193.
        /// </summary>
        private void CalculateEmptyLocation()
        {
            this.progressView.Left = (this.ClientSize.Width - this.progressView.Width) / 2;
            this.progressView.Top = (this.ClientSize.Height - this.progressView.Height) / 2;
            this.labelDataNotFound.Top = this.panel1.Top + (this.panel1.Height - this.labelDataNotFound.Height) / 2;
        }

        /// <summary>
        /// rowIndex becomes the largest row index among the selected cells, or -1 when nothing is
        /// selected. columnIndex is the column of whichever cell is enumerated last, or 0 when
        /// nothing is selected. For example, cells in rows 3, 7 and 5 give rowIndex 7.
        /// </summary>
        private void GetLastSelectedRowAndColumnIndex(out int rowIndex, out int columnIndex)
        {
            rowIndex = -1;
            columnIndex = 0;

            foreach (DataGridViewCell cell in this.gridData.SelectedCells)
            {
                if (cell.RowIndex > rowIndex)
                    rowIndex = cell.RowIndex;

                columnIndex = cell.ColumnIndex;
            }
        }

        /// <summary>
        /// Removes a column by name from both the data source's column list and the dictionary
        /// tree. It locks the same tvData object as AddColumnToDictionary and
        /// EditColumnToDictionary, so these dictionary updates do not interleave with each other.
        /// It does nothing without a dictionary control.
        /// </summary>
        internal void DeleteColumnFromDictionary(string columnName)
        {
            if (this.dictionaryControl == null)
                return;

            lock (this.dictionaryControl.tvData)
            {
                // The data-source column is removed before the tree is checked, so the column list
                // is updated even when no node is found or the node is still loading.
                var cachedColumn = this.dataSource.Columns[columnName];
                if (cachedColumn != null)
                    this.dataSource.Columns.Remove(cachedColumn);

                var tn = this.dictionaryControl.SelectNodeByTag(this.dataSource);
                if (tn == null)
                    return;

                // A node whose only child is the "Loading" node has no column nodes yet, so there
                // is nothing to remove from the tree.
                if (tn.Nodes.Count == 1 && tn.Nodes[0].Text == "Loading")
                    return;

                // Only the first node whose column has this name is removed. The method returns
                // right after the collection changes.
                foreach (TreeNode node in tn.Nodes)
                {
                    var column = node.Tag as Stimulsoft.Report.Dictionary.StiDataColumn;
                    if (column != null && column.Name == columnName)
                    {
                        tn.Nodes.Remove(node);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a data-source column and tree node for an apps column. The column is added only
        /// when no data-source column has the same name. A duplicate name changes neither the data
        /// source nor the tree.
        /// </summary>
        internal void AddColumnToDictionary(StiAppsColumn appColumn)
        {
            if (this.dictionaryControl == null)
                return;

            lock (this.dictionaryControl.tvData)
            {
                var cachedColumn = this.dataSource.Columns[appColumn.Name];
                if (cachedColumn == null)
                {
                    // The apps column type is mapped to a type through the app column type helper
                    // before the dictionary column is built.
                    cachedColumn = new Stimulsoft.Report.Dictionary.StiDataColumn(appColumn.Name, Report.App.StiAppColumnTypeHelper.ConvertToType(appColumn.Type));
                    this.dataSource.Columns.Add(cachedColumn);

                    var tn = this.dictionaryControl.SelectNodeByTag(this.dataSource);
                    if (tn == null)
                        return;

                    if (tn.Nodes.Count == 1 && tn.Nodes[0].Text == "Loading")
                        return;

                    // The same image key is used for the normal and the selected state, so the
                    // icon does not change when the node is selected.
                    var imageKey = Report.Dictionary.StiDataImages.GetImageKeyFromColumn(cachedColumn);

                    tn.Nodes.Add(new TreeNode()
                    {
                        Text = cachedColumn.Name,
                        ImageKey = imageKey,
                        SelectedImageKey = imageKey,
                        Tag = cachedColumn
                    });
                }
            }
        }

        /// <summary>
        /// Renames and retypes the data-source column found under its old name, then updates the
        /// matching tree node's text and icon. If no column has the old name, neither the data
        /// source nor the tree changes.
        /// </summary>
        private void EditColumnToDictionary(string oldName, StiAppsColumn appColumn)
        {
            if (this.dictionaryControl == null)
                return;

            lock (this.dictionaryControl.tvData)
            {
                var cachedColumn = this.dataSource.Columns[oldName];
                if (cachedColumn != null)
                {
                    cachedColumn.Name = appColumn.Name;
                    cachedColumn.Type = Report.App.StiAppColumnTypeHelper.ConvertToType(appColumn.Type);

                    var tn = this.dictionaryControl.SelectNodeByTag(this.dataSource);
                    if (tn != null)
                    {
                        if (tn.Nodes.Count != 1 || tn.Nodes[0].Text != "Loading")
                        {
                            foreach (TreeNode node in tn.Nodes)
                            {
                                var column = node.Tag as Stimulsoft.Report.Dictionary.StiDataColumn;
                                // Nodes are matched by reference to the column object, because
                                // that column's name has already been changed to the new one.
                                if (column != null && column == cachedColumn)
                                {
                                    var imageKey = Report.Dictionary.StiDataImages.GetImageKeyFromColumn(cachedColumn);

                                    node.Text = appColumn.Name;
                                    node.ImageKey = imageKey;
                                    node.SelectedImageKey = imageKey;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected records on the server and then from the cache. Grid row numbers are
        /// mapped to record Index values, and rows not yet loaded in the cache are skipped. A
        /// non-null result from the server is an error text. It is shown, and neither the cache nor
        /// the selection is touched. The remove button stays disabled until the next selection
        /// change re-evaluates it.
        /// </summary>
        private async Task RemoveRowsAsync()
        {
            this.buttonRemoveRows.Enabled = false;
            var rows = this.gridData.GetSelectedRows();
            if (rows == null || rows.Count == 0)
                return;

            var rowIndeces = new List<int>();

            foreach (var rowNumber in rows)
            {
                var record = this.recordsCache.GetRecordByGridRowNumber(rowNumber);
                if (record != null)
                    rowIndeces.Add(record.Index);
            }

            if (rowIndeces.Count == 0)
                return;

            // The cache's connection id is sent along with the table key and the record indexes.
            var res = await this.dataSource.DeleteRecordsAsync(this.dataSource.CloudTableKey, this.recordsCache.SignalRConnectionId, rowIndeces);
            if (res != null)
            {
                StiMessageBox.Show(this, res, "Error");
                return;
            }

            // The selection is cleared before the cache drops the rows, so no selected cell refers
            // to a removed row.
            this.gridData.ClearSelection();
            this.recordsCache.DeleteRows(rows);
            // Replays a LargeIncrement scroll from the last top row, so GetPagesToCheck queues the
            // visible pages and one page below for the shifted rows. The sender is null because
            // GridData_Scroll does not read it.
            this.GridData_Scroll(null, new ScrollEventArgs(ScrollEventType.LargeIncrement, lastScrollNewValue, ScrollOrientation.VerticalScroll));
        }

        /// <summary>
        /// Appends an empty record on the server. On success the cache adds it as the last grid
        /// row, and its Index is remembered so Escape can undo it. The new row is then selected and
        /// scrolled to the top. lastInsertRowPosition is set before SelectFullRow, so the selection
        /// change that follows keeps the Escape hint.
        /// </summary>
        private async Task AddRowAsync()
        {
            this.ChangeEnabledLockState(false);

            var record = await this.dataSource.InsertEmptyRecordAsync(this.dataSource.CloudTableKey, this.recordsCache.SignalRConnectionId);

            if (record != null)
            {
                this.recordsCache.AddEmptyRowToTheEnd(record);
                this.lastInsertRowPosition = record.Index;
                this.labelHintEscapeToRemoveRow.Visible = true;
                this.gridData.SelectFullRow(this.gridData.RowCount - 1, 1);
                this.gridData.FirstDisplayedScrollingRowIndex = this.gridData.RowCount - 1;
            }

            // Controls are re-enabled whether or not the server returned a record.
            this.ChangeEnabledLockState(true);
        }

        /// <summary>
        /// Inserts an empty record above the topmost selected row. A -1 minimum is treated as row
        /// 0. The server inserts at the selected record's Position, and the cache puts the new
        /// record at the same grid row, pushing the selected one down. For example, with rows 4 and
        /// 6 selected and row 4 at Position 10, the new record goes to Position 10 and appears as
        /// grid row 4.
        /// </summary>
        private async Task InsertRowAboveAsync()
        {
            var rows = this.gridData.GetSelectedRows();
            if (rows.Count == 0)
                return;

            var selectedRowIndex = rows.Min();
            if (selectedRowIndex == -1)
                selectedRowIndex = 0;

            var previousRecord = this.recordsCache.GetRecordByGridRowNumber(selectedRowIndex);
            if (previousRecord == null)
                return;

            this.ChangeEnabledLockState(false);

            var record = await this.dataSource.InsertEmptyRecordAsync(this.dataSource.CloudTableKey, this.recordsCache.SignalRConnectionId, previousRecord.Position);

            if (record != null)
            {
                this.recordsCache.InsertRow(record, selectedRowIndex);
                this.lastInsertRowPosition = record.Index;
                this.labelHintEscapeToRemoveRow.Visible = true;
                this.gridData.SelectFullRow(selectedRowIndex, 1);

                this.GridData_Scroll(null, new ScrollEventArgs(ScrollEventType.LargeIncrement, this.lastScrollNewValue, ScrollOrientation.VerticalScroll));
            }

            this.ChangeEnabledLockState(true);
        }

        /// <summary>
        /// Inserts an empty record below the lowest selected row. The server receives the selected
        /// record's Position + 1, and the cache inserts at the next grid row. For example, if row 7
        /// is lowest and has Position 20, the server receives 21 and the row appears as grid row 8.
        /// </summary>
        private async Task InsertRowBelowAsync()
        {
            this.GetLastSelectedRowAndColumnIndex(out var rowIndex, out _);
            if (rowIndex == -1)
                return;

            var previousRecord = this.recordsCache.GetRecordByGridRowNumber(rowIndex);
            if (previousRecord == null)
                return;

            this.ChangeEnabledLockState(false);

            // The increment comes after the cache lookup, because the lookup needs the selected
            // row itself.
            rowIndex++;

            var record = await this.dataSource.InsertEmptyRecordAsync(this.dataSource.CloudTableKey, this.recordsCache.SignalRConnectionId, previousRecord.Position + 1);

            if (record != null)
            {
                this.recordsCache.InsertRow(record, rowIndex);
                this.lastInsertRowPosition = record.Index;
                this.labelHintEscapeToRemoveRow.Visible = true;
                this.gridData.SelectFullRow(rowIndex, 1);

                this.GridData_Scroll(null, new ScrollEventArgs(ScrollEventType.LargeIncrement, lastScrollNewValue, ScrollOrientation.VerticalScroll));
            }

            this.ChangeEnabledLockState(true);
        }

        /// <summary>
        /// Returns the page numbers (50 rows each) that must be loaded for the view after a scroll,
        /// plus one page ahead in the scroll direction. Horizontal scrolling returns null. Any
        /// scroll type other than the four small and large ones returns only the visible pages.
        /// </summary>
        private HashSet<int> GetPagesToCheck(ScrollEventArgs e)
        {
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
                return null;

            var pageNumbers = new HashSet<int>();

            // Visible rows are counted without partially shown rows, because the argument is
            // false.
            var displayedRowCount = this.gridData.DisplayedRowCount(false);
            var totalRows = this.gridData.RowCount;

            var topRowIndex = e.NewValue;
            // The bottom row is clamped to the last row. In an empty grid bottomRowIndex is -1,
            // which integer division turns into page 0. The page-count check then rejects every
            // page, so an empty set is returned.
            var bottomRowIndex = Math.Min(e.NewValue + displayedRowCount - 1, totalRows - 1);

            // For example, NewValue 120 with 30 visible rows and 500 total rows gives
            // bottomRowIndex 149, so both currentPage and bottomPage are 2.
            var currentPage = topRowIndex / recordsPerPage;
            var bottomPage = bottomRowIndex / recordsPerPage;

            switch (e.Type)
            {
                // Small steps look only at the top row's page and its neighbor in the scroll
                // direction. The bottom row is not considered here.
                case ScrollEventType.SmallIncrement:
                    var pageNumber = currentPage;
                    // (totalRows + 49) / 50 is the page count rounded up: 500 rows give 10 pages
                    // (0 to 9), and 501 rows give 11. Each candidate page must fall inside that
                    // range.
                    if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                    {
                        pageNumbers.Add(pageNumber);
                    }

                    pageNumber = currentPage + 1;
                    if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                    {
                        pageNumbers.Add(pageNumber);
                    }
                    break;

                case ScrollEventType.SmallDecrement:
                    pageNumber = currentPage;
                    if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                    {
                        pageNumbers.Add(pageNumber);
                    }

                    pageNumber = currentPage - 1;
                    if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                    {
                        pageNumbers.Add(pageNumber);
                    }
                    break;

                // Every page from the top row to the bottom row is queued, plus the page after the
                // bottom one. The 120/149 example queues pages 2 and 3.
                case ScrollEventType.LargeIncrement:
                    for (var i = currentPage; i <= bottomPage; i++)
                    {
                        pageNumber = i;
                        if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                        {
                            pageNumbers.Add(pageNumber);
                        }
                    }

                    pageNumber = bottomPage + 1;
                    if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                    {
                        pageNumbers.Add(pageNumber);
                    }
                    break;

                // Same visible range as LargeIncrement, but the extra page is the one before the
                // top row's page.
                case ScrollEventType.LargeDecrement:
                    for (var i = currentPage; i <= bottomPage; i++)
                    {
                        pageNumber = i;
                        if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                        {
                            pageNumbers.Add(pageNumber);
                        }
                    }

                    pageNumber = currentPage - 1;
                    if (pageNumber >= 0 && pageNumber < (totalRows + recordsPerPage - 1) / recordsPerPage)
                    {
                        pageNumbers.Add(pageNumber);
                    }
                    break;

                // Other scroll types, such as thumb dragging, queue only the visible pages with no
                // look-ahead.
                default:
                    for (var i = currentPage; i <= bottomPage; i++)
                    {
                        if (i >= 0 && i < (totalRows + recordsPerPage - 1) / recordsPerPage)
                        {
                            pageNumbers.Add(i);
                        }
                    }
                    break;
            }

            return pageNumbers;
        }

        /// <summary>
        /// Converts a pushed cell value to the type the column stores, reading the column
        /// description from the grid column's Tag. For Int, Float and Money, an empty string in a
        /// nullable column becomes null. Otherwise an invariant-culture parse with
        /// NumberStyles.Number is tried, then the value helper, then zero. DateTime falls back to
        /// the current time and Boolean falls back to false. String values pass through unchanged.
        /// </summary>
        private object GetColumnValue(DataGridViewCellValueEventArgs e)
        {
            var column = (StiAppsColumnEx)this.gridData.Columns[e.ColumnIndex].Tag;
            object newValue;

            switch (column.ColumnType)
            {
                case StiAppsColumnType.String:
                    return e.Value;

                case StiAppsColumnType.Int:
                    {
                        if (e.Value is string val && string.IsNullOrEmpty(val) && column.Column.IsNull)
                            return null;

                        // NumberStyles.Number accepts group separators and a decimal point. For
                        // example, "1,234" parses to 1234, while "12.5" fails for int because of
                        // its nonzero fraction and falls through to the helper.
                        if (int.TryParse(e.Value as string, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var resInt))
                            return resInt;

                        try
                        {
                            newValue = StiValueHelper.TryToInt(e.Value);
                        }
                        catch
                        {
                            newValue = 0;
                        }
                    }
                    break;

                case StiAppsColumnType.Float:
                    {
                        if (e.Value is string val && string.IsNullOrEmpty(val) && column.Column.IsNull)
                            return null;

                        if (double.TryParse(e.Value as string, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var resDouble))
                            return resDouble;

                        try
                        {
                            newValue = StiValueHelper.TryToDouble(e.Value);
                        }
                        catch
                        {
                            newValue = 0d;
                        }
                    }
                    break;

                case StiAppsColumnType.DateTime:
                    try
                    {
                        newValue = StiValueHelper.TryToDateTime(e.Value);
                    }
                    catch
                    {
                        newValue = DateTime.Now;
                    }
                    break;

                case StiAppsColumnType.Boolean:
                    try
                    {
                        newValue = StiValueHelper.TryToBool(e.Value);
                    }
                    catch
                    {
                        newValue = false;
                    }
                    break;

                case StiAppsColumnType.Money:
                    {
                        if (e.Value is string val && string.IsNullOrEmpty(val) && column.Column.IsNull)
                            return null;

                        if (decimal.TryParse(e.Value as string, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var resDecimal))
                            return resDecimal;

                        try
                        {
                            newValue = StiValueHelper.TryToDecimal(e.Value);
                        }
                        catch
                        {
                            newValue = decimal.Zero;
                        }
                    }
                    break;

                default:
                    // Binary columns, and any other type not listed above, are not converted here
                    // and throw.
                    throw new NotSupportedException(column.ColumnType.ToString());
            }
            return newValue;
        }

        /// <summary>
        /// Reports whether an inserted row is still pending, which is the condition under which
        /// InvokeEscapeAsync and the grid's Escape do anything.
        /// </summary>
        internal bool AllowEscape()
        {
            return this.lastInsertRowPosition != -1;
        }

        /// <summary>
        /// The marker and hint are cleared before the await, so a repeated call during the removal
        /// returns at once. While the marker is set, GridData_SelectionChanged keeps the selection
        /// at exactly the inserted record, so RemoveRowsAsync deletes that record.
        /// </summary>
        internal async Task InvokeEscapeAsync()
        {
            if (this.lastInsertRowPosition == -1)
                return;

            this.lastInsertRowPosition = -1;
            this.labelHintEscapeToRemoveRow.Visible = false;
            await this.RemoveRowsAsync();
        }

        #region Events        

        /// <summary>
        /// Maps the selected grid rows to record Index values through the cache. Rows not yet
        /// loaded are left out, and an empty list is returned when nothing is selected.
        /// </summary>
        private List<int> GetSelectedRowIndeces()
        {
            var rowIndeces = new List<int>();

            var rows = this.gridData.GetSelectedRows();
            if (rows == null || rows.Count == 0)
                return rowIndeces;

            foreach (var rowNumber in rows)
            {
                var record = this.recordsCache.GetRecordByGridRowNumber(rowNumber);
                if (record != null)
                    rowIndeces.Add(record.Index);
            }
            return rowIndeces;
        }

        /// <summary>
        /// Moves the topmost selected record one position down on the server, from Position p to p
        /// + 1, and then moves its grid row in the cache. A non-null result leaves the cache
        /// unchanged and shows no message.
        /// </summary>
        private async Task MoveSelectedRowDownAsync()
        {

            var rows = this.gridData.GetSelectedRows();
            if (rows.Count == 0)
                return;

            var selectedIndex = rows.Min();
            if (selectedIndex == -1)
                selectedIndex = 0;

            var record = this.recordsCache.GetRecordByGridRowNumber(selectedIndex);
            if (record == null)
                return;

            this.ChangeEnabledLockState(false);

            var error = await this.dataSource.MoveRecordAsync(this.dataSource.CloudTableKey, record.Index, record.Position + 1);
            if (error == null)
            {
                this.recordsCache.MoveRecordDown(selectedIndex);
            }

            this.ChangeEnabledLockState(true);
        }        

        /// <summary>
        /// Mirror of MoveSelectedRowDownAsync, sending Position - 1. For the first record the
        /// server decides whether that request succeeds, and only a null result moves the cache
        /// row.
        /// </summary>
        private async Task MoveSelectedRowUpAsync()
        {
            var rows = this.gridData.GetSelectedRows(); 
            if (rows.Count == 0)
                return;

            var selectedIndex = rows.Min();
            if (selectedIndex == -1)
                selectedIndex = 0;

            var record = this.recordsCache.GetRecordByGridRowNumber(selectedIndex);
            if (record == null)
                return;
            
            this.ChangeEnabledLockState(false);

            var error = await this.dataSource.MoveRecordAsync(this.dataSource.CloudTableKey, record.Index, record.Position - 1);
            if (error == null)
            {
                this.recordsCache.MoveRecordUp(selectedIndex);
            }                            
            
            this.ChangeEnabledLockState(true);
        }

        /// <summary>
        /// Returns the first name of the form "Column" followed by a number, counting from 1, that
        /// no grid column uses. The comparison is exact and case-sensitive. For example, with
        /// Column1 and Column3 present the result is Column2. The loop ends because the column
        /// count is finite.
        /// </summary>
        internal string GenerateNewColumnName()
        {
            string columnName;
            for (int i = 1; ; i++)
            {
                columnName = $"Column{i}";

                if (this.gridData.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Name == columnName) == null)
                    return columnName;
            }
        }

        /// <summary>
        /// Builds the grid column type for an apps column type. Int uses N0 and Float uses G17,
        /// which gives 17 significant digits. DateTime shows only the day, month and year, and
        /// Money uses N2 under the current culture. Boolean gets a check box column and Binary an
        /// image column. Only Int and Float are right-aligned, and any unlisted type throws.
        /// </summary>
        internal static DataGridViewColumn ConvertToGridColumn(StiAppsColumnType type)
        {
            switch (type)
            {
                case StiAppsColumnType.Int:
                    var colInt = new DataGridViewTextBoxColumn();
                    colInt.DefaultCellStyle.Format = "N0";
                    colInt.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;                    
                    colInt.MinimumWidth = StiScaleUI.I(30);
                    return colInt;

                case StiAppsColumnType.Float:
                    var colDouble = new DataGridViewTextBoxColumn();
                    colDouble.DefaultCellStyle.Format = "G17";
                    colDouble.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    colDouble.MinimumWidth = StiScaleUI.I(30);
                    return colDouble;

                case StiAppsColumnType.String:
                    var colString = new DataGridViewTextBoxColumn();
                    return colString;

                case StiAppsColumnType.DateTime:
                    var colDateTime = new DataGridViewTextBoxColumn();
                    colDateTime.DefaultCellStyle.Format = "dd.MM.yyyy";                    
                    colDateTime.MinimumWidth = StiScaleUI.I(30);
                    return colDateTime;

                case StiAppsColumnType.Boolean:
                    var colBool = new DataGridViewCheckBoxColumn();                    
                    colBool.MinimumWidth = StiScaleUI.I(30);
                    return colBool;

                case StiAppsColumnType.Money:
                    var colDecimal = new DataGridViewTextBoxColumn();
                    colDecimal.DefaultCellStyle.Format = "N2";
                    colDecimal.MinimumWidth = StiScaleUI.I(30);
                    return colDecimal;
                
                case StiAppsColumnType.Binary:
                    var colImage = new DataGridViewImageColumn();                    
                    colImage.MinimumWidth = StiScaleUI.I(30);
                    return colImage;

                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// Width of the header text in the grid font plus a fixed scaled margin. It is used as the
        /// column width when ColumnDetails has no stored size.
        /// </summary>
        internal int CalculateHeaderTextWidth(string text)
        {
            return (int)(Report.StiReport.GlobalMeasureGraphics.MeasureString(text, this.gridData.Font).Width) + StiScale.XXI(38);
        }

        /// <summary>
        /// The progress view and empty-data label are moved out of panelSample onto this control
        /// and brought to the front, so they are centered over the whole control. Columns are then
        /// fetched asynchronously, and the grid stays disabled until the cache raises InitColumns.
        /// </summary>
        private async void This_Load(object sender, EventArgs e)
        {
            // fix moving progressView to upper level
            this.progressView.Parent.Controls.Remove(this.progressView);
            this.Controls.Add(this.progressView);
            this.progressView.BringToFront();

            this.labelDataNotFound.Parent.Controls.Remove(this.labelDataNotFound);
            this.Controls.Add(this.labelDataNotFound);
            this.labelDataNotFound.BringToFront();

            this.CalculateEmptyLocation();

            await this.recordsCache.FetchColumnsAsync(this.gridData.Font);
        }

        /// <summary>
        /// Re-centers the overlays and repaints the grid after every resize.
        /// </summary>
        private void This_SizeChanged(object sender, EventArgs e)
        {
            this.CalculateEmptyLocation();
            this.gridData.Invalidate();
        }

        /// <summary>
        /// Grid-side counterpart of InvokeEscapeAsync, wired in RecordsCache_InitColumns. It clears
        /// the pending-insert state before awaiting the removal, for the same reason.
        /// </summary>
        private async void GridData_EscapeDown(object sender, EventArgs e)
        {
            if (this.lastInsertRowPosition == -1)
                return;

            this.lastInsertRowPosition = -1;
            this.labelHintEscapeToRemoveRow.Visible = false;
            await this.RemoveRowsAsync();
        }

        /// <summary>
        /// Enables the remove button only when the selected rows map to at least one loaded record.
        /// The pending insert is dropped as soon as the selection is anything other than that
        /// single record, which limits Escape to undoing that row alone.
        /// </summary>
        private void GridData_SelectionChanged(object sender, EventArgs e)
        {
            var rowIndeces = GetSelectedRowIndeces();
            this.buttonRemoveRows.Enabled = rowIndeces.Count > 0;

            if (this.lastInsertRowPosition == -1)
                return;

            if (rowIndeces.Count != 1 || rowIndeces[0] != this.lastInsertRowPosition)
            {
                this.lastInsertRowPosition = -1;
                this.labelHintEscapeToRemoveRow.Visible = false;
            }
        }

        private void GridData_HideAddNewRowInfo(object sender, EventArgs e)
        {
            this.labelHintAddNewRow.Visible = false;
        }

        private void GridData_ShowAddNewRowInfo(object sender, EventArgs e)
        {
            this.labelHintAddNewRow.Visible = true;
        }

        /// <summary>
        /// Rejects Int, Float and Money text that the same invariant-culture parse used by
        /// GetColumnValue cannot read. Setting Cancel keeps the cell in edit mode, and a message
        /// naming the column is shown. Empty text in a nullable column is accepted. Other column
        /// types are not checked here.
        /// </summary>
        private void GridData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var cell = this.gridData.Rows[e.RowIndex].Cells[e.ColumnIndex];
            var column = (StiAppsColumnEx)cell.OwningColumn.Tag;
            var newValue = e.FormattedValue.ToString();
            // A previous error marker on the cell is cleared before the new value is checked.
            cell.ErrorText = string.Empty;

            switch (column.ColumnType)
            {
                case StiAppsColumnType.Int:
                    {
                        if (string.IsNullOrEmpty(newValue) && column.Column.IsNull)
                            return;

                        if (!int.TryParse(newValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var _))
                        {
                            e.Cancel = true;
                            StiMessageBox.Show(this, string.Format("The value entered in the '{0}' column is in an invalid format.", column.ColumnName), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }                            
                    }
                    break;

                case StiAppsColumnType.Float:
                    {
                        if (string.IsNullOrEmpty(newValue) && column.Column.IsNull)
                            return;

                        if (!double.TryParse(newValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var _))
                        {
                            e.Cancel = true;
                            StiMessageBox.Show(this, string.Format("The value entered in the '{0}' column is in an invalid format.", column.ColumnName), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }                            
                    }
                    break;

                case StiAppsColumnType.Money:
                    {
                        if (string.IsNullOrEmpty(newValue) && column.Column.IsNull)
                            return;

                        if (!decimal.TryParse(newValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var _))
                        {
                            e.Cancel = true;
                            StiMessageBox.Show(this, string.Format("The value entered in the '{0}' column is in an invalid format.", column.ColumnName), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// In virtual mode the grid asks for each visible cell. The value is taken from the cached
        /// record at the same column collection index. A row not yet loaded leaves the cell empty,
        /// and the grid asks again when it repaints, for example after the cache raises
        /// InvalidateData.
        /// </summary>
        private void GridData_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var row = this.recordsCache.GetRecordByGridRowNumber(e.RowIndex);
            if (row == null)
                return;

            e.Value = row.Values[e.ColumnIndex];
        }

        /// <summary>
        /// Also called directly, with a null sender, after row changes. lastPageNumber ends as the
        /// last page enumerated from the set.
        /// </summary>
        private void GridData_Scroll(object sender, ScrollEventArgs e)
        {
            this.lastScrollNewValue = e.NewValue;
            var pageNumbers = GetPagesToCheck(e);
            if (pageNumbers != null && pageNumbers.Count > 0)
            {
                foreach (var pageNumber in pageNumbers)
                {
                    this.lastPageNumber = pageNumber;
                    this.recordsCache.AddPageToQuery(pageNumber);
                }
            }
        }

        /// <summary>
        /// Applies an edited cell value. The value is converted by GetColumnValue and sent to the
        /// server with the record's Index and the column name. An error text is shown and leaves
        /// the cached value as it was. Only on success does the cache take the new value.
        /// </summary>
        private async void GridData_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var row = this.recordsCache.GetRecordByGridRowNumber(e.RowIndex);
            if (row == null)
                return;

            var column = this.gridData.Columns[e.ColumnIndex];
            var sColumn = (StiAppsColumnEx)column.Tag;
            var newValue = this.GetColumnValue(e);
            if (row.Values[e.ColumnIndex] == newValue)
                return;

            var error = await this.dataSource.UpdateRecordAsync(this.dataSource.CloudTableKey, this.recordsCache.SignalRConnectionId, row.Index, sColumn.ColumnName, newValue);
            if (error != null)
            {
                StiMessageBox.Show(this, error, "Error");
                return;
            }

            this.recordsCache.UpdateValue(row, e.ColumnIndex, newValue);
        }

        /// <summary>
        /// After the user drags a column, every column's current DisplayIndex is written into
        /// ColumnDetails by name, walking the columns in display order, and the grid is repainted.
        /// </summary>
        private void GridData_ColumnReorder(object sender, StiAppsColumnReorderEventArgs e)
        {
            var orderedColumns = this.gridData.Columns.Cast<DataGridViewColumn>().OrderBy(x => x.DisplayIndex);
            foreach (DataGridViewColumn column in orderedColumns)
            {
                this.recordsCache.ColumnDetails.SetDisplayIndex(column.Name, column.DisplayIndex);
            }

            this.gridData.Invalidate();
        }

        /// <summary>
        /// Stores the width divided by the scale factor together with the display index. For
        /// example, 150 px at factor 1.5 is stored as 100.
        /// </summary>
        private void GridData_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            var sColumn = (StiAppsColumnEx)e.Column.Tag;
            this.recordsCache.ColumnDetails.SetValue(sColumn.ColumnName, (int)(e.Column.Width / StiScale.Factor), e.Column.DisplayIndex);
        }

        #endregion Events

        /// <summary>
        /// This handler and the ones below are async void adapters that await the matching
        /// task-returning operation for a grid command or toolbar button.
        /// </summary>
        private async void GridData_InsertRowAbove(object sender, EventArgs e)
        {
            await this.InsertRowAboveAsync();
        }

        private async void GridData_InsertRowBelow(object sender, EventArgs e)
        {
            await this.InsertRowBelowAsync();
        }

        private async void GridData_DeleteSelectedRows(object sender, EventArgs e)
        {
            await this.RemoveRowsAsync();
        }

        private async void GridData_MoveSelectedRowDown(object sender, EventArgs e)
        {
            await this.MoveSelectedRowDownAsync();
        }

        private async void GridData_MoveSelectedRowUp(object sender, EventArgs e)
        {
            await this.MoveSelectedRowUpAsync();
        }

        private async void ButtonRemoveRows_Click(object sender, EventArgs e)
        {
            await this.RemoveRowsAsync();
        }

        /// <summary>
        /// Appends a row at the end when nothing is selected. Otherwise it inserts above the
        /// topmost selected row.
        /// </summary>
        private async void ButtonNewRow_Click(object sender, EventArgs e)
        {
            var selectedRows = this.gridData.GetSelectedRows();
            if (selectedRows.Count == 0)
            {               
                await this.AddRowAsync();
            }
            else
            {
                await this.InsertRowAboveAsync();
            }
        }

        /// <summary>
        /// Opens a modal dialog with the current sort roles and all columns, owned by the owner
        /// form. Only OK passes the chosen columns to SetSort. The button caption is kept current
        /// by RecordsCache_SortChanged.
        /// </summary>
        private void ButtonSortedBy_Click(object sender, EventArgs e)
        {
            using (var form = new StiFiltersAppDataForm(this.recordsCache.SortRoles, this.recordsCache.GetAllColumns()) { Owner = this.ownerForm })
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.recordsCache.SetSort(form.ResultColumns);
                }
            }
        }

        /// <summary>
        /// Builds the grid from the cache's columns. The handler detaches itself first, so a later
        /// InitColumns cannot rebuild the grid or subscribe the grid handlers below a second time.
        /// Each column's Tag holds its apps column description, which CellValueNeeded,
        /// CellValuePushed and CellValidating rely on.
        /// </summary>
        private void RecordsCache_InitColumns(List<StiAppsColumnEx> columns)
        {
            this.recordsCache.InitColumns -= this.RecordsCache_InitColumns;

            this.gridData.VirtualMode = true;
            this.gridData.Columns.Clear();
            this.gridData.CacheColumnDetails.Clear();

            // Keyed by DisplayIndex, so display indexes must be distinct, because Dictionary.Add
            // throws on a duplicate key.
            var orderedColumns = new Dictionary<int, DataGridViewColumn>();

            foreach (var column in columns)
            {
                var textCol = ConvertToGridColumn(column.Column.Type);
                textCol.Resizable = DataGridViewTriState.True;
                textCol.HeaderText = column.Column.Name;
                textCol.Name = column.Column.Name;
                textCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                textCol.Tag = column;
                textCol.Width = column.ColumnWidth;
                this.gridData.Columns.Add(textCol);

                column.Icon = Report.App.StiAppColumnTypeHelper.ConvertToIcon(column.Column.Type);

                this.gridData.CacheColumnDetails.Add(column.DisplayIndex, column);
                orderedColumns.Add(column.DisplayIndex, textCol);
            }

            // Display indexes are assigned in ascending order. Moving a column to position k
            // shifts only the columns at k and after it, so the positions already assigned below k
            // stay in place.
            var orderedByDIsplayIndex = orderedColumns.OrderBy(x => x.Key);
            foreach (var kl in orderedByDIsplayIndex)
            {
                kl.Value.DisplayIndex = kl.Key;
            }

            this.gridData.ColumnReorder += this.GridData_ColumnReorder;
            this.gridData.CellValueNeeded += this.GridData_CellValueNeeded;
            this.gridData.CellValuePushed += this.GridData_CellValuePushed;
            this.gridData.Scroll += this.GridData_Scroll;
            this.gridData.ColumnWidthChanged += this.GridData_ColumnWidthChanged;
            this.gridData.CellValidating += this.GridData_CellValidating;
            this.gridData.SelectionChanged += this.GridData_SelectionChanged;
            this.gridData.EscapeDown += this.GridData_EscapeDown;

            this.gridData.Enabled = true;
            this.labelRecords.Text = "";
            // Virtual mode needs RowCount set explicitly, and it comes from the cache's total.
            // Queuing page 0 makes the cache fetch the first 50 rows.
            this.gridData.RowCount = (int)this.recordsCache.TotalCount;
            this.recordsCache.AddPageToQuery(0);
            this.buttonRefresh.Enabled = true;
            this.buttonNewRow.Enabled = true;
            this.buttonRemoveRows.Enabled = true;
        }

        /// <summary>
        /// Updates the record count label and resizes the virtual grid to the new total, which adds
        /// or removes rows at the end.
        /// </summary>
        private void RecordsCache_TotalChanged(object sender, EventArgs e)
        {
            this.labelRecords.Text = $"{this.recordsCache.TotalCount} records";
            this.gridData.RowCount = (int)this.recordsCache.TotalCount;
        }

        /// <summary>
        /// This event may arrive off the UI thread, so the label change is marshalled through
        /// Invoke when required. Any exception, such as Invoke failing on a disposed control, is
        /// swallowed.
        /// </summary>
        private void RecordsCache_HideLabelFetchingData(object sender, EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(() => this.labelFetchingData.Visible = false);
                }
                else
                {
                    this.labelFetchingData.Visible = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same marshalling and exception handling as RecordsCache_HideLabelFetchingData, but it
        /// shows the label.
        /// </summary>
        private void RecordsCache_ShowLabelFetchingData(object sender, EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(() => this.labelFetchingData.Visible = true);
                }
                else
                {
                    this.labelFetchingData.Visible = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Repainting makes the grid request visible cell values again, so newly fetched pages
        /// appear.
        /// </summary>
        private void RecordsCache_InvalidateData(object sender, EventArgs e)
        {
            this.gridData.Invalidate();
        }

        /// <summary>
        /// Answers the cache with the last queued page unless another handler has already set
        /// Handled.
        /// </summary>
        private void RecordsCache_GetCurrentPage(object sender, StiGetCurrentPageAppsEventArgs e)
        {
            if (e.Handled)
                return;

            e.CurrentPage = this.lastPageNumber;
            e.Handled = true;
        }

        /// <summary>
        /// Names not present in the grid are ignored. Otherwise the dictionary entry is removed
        /// before the grid column.
        /// </summary>
        private void RecordsCache_ColumnDeleted(string columnName)
        {
            var column = this.gridData.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Name == columnName);
            if (column == null)
                return;

            this.DeleteColumnFromDictionary(columnName);
            this.gridData.Columns.Remove(column);
        }

        /// <summary>
        /// The icon is assigned before the existence check. A column name already in the grid is
        /// then skipped, so a repeated event adds nothing to the dictionary or the grid.
        /// </summary>
        private void RecordsCache_ColumnCreated(StiAppsColumnEx column)
        {
            if (column.Icon == null)
                column.Icon = Report.App.StiAppColumnTypeHelper.ConvertToIcon(column.ColumnType);

            var exist = this.gridData.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Name == column.ColumnName);
            if (exist != null)
                return;            

            this.AddColumnToDictionary(column.Column);

            var textCol = ConvertToGridColumn(column.ColumnType);
            textCol.Resizable = DataGridViewTriState.True;
            textCol.HeaderText = column.ColumnName;
            textCol.Name = column.ColumnName;
            textCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            textCol.Tag = column;

            var gridColumnSize = this.recordsCache.ColumnDetails.GetSize(column.ColumnName);
            // GetSize returns -1 when no width is stored for the name, and the measured header
            // width is used instead.
            textCol.Width = gridColumnSize != -1 ? gridColumnSize : this.CalculateHeaderTextWidth(column.ColumnName);
            this.gridData.Columns.Add(textCol);

            // The column is added at the end of the collection and then moved to its display
            // position. Because that shifts other columns, every column's DisplayIndex is written
            // back into ColumnDetails and CacheColumnDetails is rebuilt.
            textCol.DisplayIndex = column.DisplayIndex;
            
            this.gridData.CacheColumnDetails.Clear();
            foreach (DataGridViewColumn col in this.gridData.Columns)
            {
                this.recordsCache.ColumnDetails.SetDisplayIndex(col.Name, col.DisplayIndex);
                this.gridData.CacheColumnDetails.Add(col.DisplayIndex, (StiAppsColumnEx)col.Tag);
            }
        }

        /// <summary>
        /// Renames the grid column found under the old name and swaps in the new column
        /// description. When the type changes, the grid column is replaced with one of the new kind
        /// at the same collection index, width and display position. The collection index matters
        /// because CellValueNeeded reads row values by that index.
        /// </summary>
        private void RecordsCache_ColumnUpdated(string columnName, StiAppsColumnEx newColumn, bool typeChanged)
        {
            var gridColumn = this.gridData.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Name == columnName);
            if (gridColumn == null)
                return;

            newColumn.Icon = Report.App.StiAppColumnTypeHelper.ConvertToIcon(newColumn.ColumnType);

            this.EditColumnToDictionary(columnName, newColumn.Column);

            var index = this.gridData.Columns.IndexOf(gridColumn);
            // The old Tag is captured before it is overwritten, because its DisplayIndex is the
            // key of the CacheColumnDetails entry that has to be replaced.
            var currentColumn = (StiAppsColumnEx)gridColumn.Tag;
            
            gridColumn.Name = newColumn.ColumnName;
            gridColumn.HeaderText = newColumn.ColumnName;
            gridColumn.Tag = newColumn;

            if (typeChanged)
            {
                var textCol = ConvertToGridColumn(newColumn.ColumnType);
                textCol.Resizable = DataGridViewTriState.True;
                textCol.HeaderText = newColumn.ColumnName;
                textCol.Name = newColumn.ColumnName;
                textCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                textCol.Tag = newColumn;
                textCol.Width = gridColumn.Width;
                // The display position is read before RemoveAt and restored after Insert, so the
                // replaced column shows where the old one did.
                var displayIndex = gridColumn.DisplayIndex;
                this.gridData.Columns.RemoveAt(index);
                this.gridData.Columns.Insert(index, textCol);

                this.gridData.CacheColumnDetails[currentColumn.DisplayIndex] = newColumn;

                textCol.DisplayIndex = displayIndex;
            }
        }

        /// <summary>
        /// columnIndex is the collection index of the column the new one goes to the left of. The
        /// new column is added at the end but given that column's DisplayIndex, which pushes the
        /// neighbor one place right. For example, inserting left of display position 2 puts the new
        /// column at 2 and the old one at 3. The display indexes in ColumnDetails and
        /// CacheColumnDetails are then rebuilt.
        /// </summary>
        private void RecordsCache_ColumnInsertedToTheLeft(StiAppsColumnEx column, int columnIndex)
        {            
            if (column.Icon == null)
                column.Icon = Report.App.StiAppColumnTypeHelper.ConvertToIcon(column.ColumnType);

            this.AddColumnToDictionary(column.Column);

            this.gridData.BeginEdit(false);

            var currentColumn = this.gridData.Columns[columnIndex];
            var textCol = ConvertToGridColumn(column.ColumnType);
            textCol.Resizable = DataGridViewTriState.True;
            textCol.HeaderText = column.ColumnName;
            textCol.Name = column.ColumnName;
            textCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            textCol.Tag = column;

            var gridColumnSize = this.recordsCache.ColumnDetails.GetSize(column.ColumnName);
            textCol.Width = gridColumnSize != -1 ? gridColumnSize : this.CalculateHeaderTextWidth(column.ColumnName);
            this.gridData.Columns.Add(textCol);

            column.DisplayIndex = currentColumn.DisplayIndex;
            textCol.DisplayIndex = currentColumn.DisplayIndex;             
            this.gridData.CacheColumnDetails.Clear();
            
            foreach (DataGridViewColumn col in this.gridData.Columns)
            {
                this.recordsCache.ColumnDetails.SetDisplayIndex(col.Name, col.DisplayIndex);
                this.gridData.CacheColumnDetails.Add(col.DisplayIndex, (StiAppsColumnEx)col.Tag);
            }

            this.gridData.EndEdit();
        }

        /// <summary>
        /// The new column takes the neighbor's DisplayIndex + 1. Adding it first raises the column
        /// count, so that value is always a valid display position. For example, to the right of
        /// position 2, the new column goes to 3 and the former column at 3 moves to 4. The cached
        /// rows get a default value for the column before the grid column appears.
        /// </summary>
        private void RecordsCache_ColumnInsertedToTheRight(StiAppsColumnEx column, int columnIndex)
        {
            this.AddColumnToDictionary(column.Column);

            if (column.Icon == null)
                column.Icon = Report.App.StiAppColumnTypeHelper.ConvertToIcon(column.ColumnType);

            var currentColumn = this.gridData.Columns[columnIndex];
            var textCol = ConvertToGridColumn(column.ColumnType);
            textCol.Resizable = DataGridViewTriState.True;
            textCol.HeaderText = column.ColumnName;
            textCol.Name = column.ColumnName;
            textCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            textCol.Tag = column;

            var gridColumnSize = this.recordsCache.ColumnDetails.GetSize(column.ColumnName);
            textCol.Width = gridColumnSize != -1 ? gridColumnSize : this.CalculateHeaderTextWidth(column.ColumnName);

            this.recordsCache.InsertNewDefaultValueInRows(column);
            this.gridData.Columns.Add(textCol);

            column.DisplayIndex = currentColumn.DisplayIndex + 1;
            textCol.DisplayIndex = currentColumn.DisplayIndex + 1;
            
            this.gridData.CacheColumnDetails.Clear();
            foreach (DataGridViewColumn col in this.gridData.Columns)
            {
                this.recordsCache.ColumnDetails.SetDisplayIndex(col.Name, col.DisplayIndex);
                this.gridData.CacheColumnDetails.Add(col.DisplayIndex, (StiAppsColumnEx)col.Tag);
            }

            this.gridData.Invalidate();
        }

        /// <summary>
        /// Sets the toolbar caption from the sort role count: none gives "Sort", one gives "Sorted
        /// by 1 column", and three gives "Sorted by 3 columns".
        /// </summary>
        private void RecordsCache_SortChanged()
        {
            var sortColumns = this.recordsCache.SortRoles;
            if (sortColumns == null || sortColumns.Count == 0)
            {
                this.buttonSortedBy.Text = "Sort";
            }
            else if (sortColumns.Count == 1)
            {
                this.buttonSortedBy.Text = "Sorted by 1 column";
            }
            else
            {
                this.buttonSortedBy.Text = $"Sorted by {sortColumns.Count} columns";
            }
        }
    }
}
