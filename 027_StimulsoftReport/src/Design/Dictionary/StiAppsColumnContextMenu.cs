/*
 * Shows a context menu under a clicked column header of an apps data grid and turns its commands
 * into column edits, inserts, sorts and deletes on the edit control's records cache. The grid's
 * click handler stores the clicked column index in the menu's Tag and opens the menu. Each item
 * handler reads that index back and closes the menu. It then calls the records cache directly, or
 * first opens a modal dialog owned by the edit control's form. Each dialog receives the data
 * source, its cloud table key and the cache's SignalR connection id. All handlers except the two
 * sort handlers catch and ignore every exception.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;

namespace Stimulsoft.Report.Design.Dictionary
{
    public sealed class StiAppsColumnContextMenu
    {
        #region Methods
        /// <summary>
        /// Copies the current dark-mode flag onto the menu. The constructor does not call it, so
        /// the owner must call it for the menu to follow the theme.
        /// </summary>
        public void DoTheming()
        {
            columnHeaderContextMenu.IsDarkMode = StiUX.IsDark;
        }

        /// <summary>
        /// Opens a new-column dialog preset with a generated column name. Only when it returns OK
        /// does the records cache insert the dialog's column to the left of columnIndex; any other
        /// result changes nothing.
        /// </summary>
        private void InsertColumnToTheLeft(int columnIndex)
        {
            var columnName = appDataControl.GenerateNewColumnName();

            var dialog = new StiNewColumnAppDataForm(appDataControl.DataSource,
                appDataControl.DataSource.CloudTableKey,
                appDataControl.RecordsCache.SignalRConnectionId,
                columnName);

            dialog.Owner = appDataControl.OwnerForm;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                appDataControl.RecordsCache.InsertColumnToTheLeft(dialog.Column, columnIndex);
            }
        }

        /// <summary>
        /// Works like InsertColumnToTheLeft, except that the cache inserts the new column to the
        /// right of columnIndex.
        /// </summary>
        private void InsertColumnToTheRight(int columnIndex)
        {
            var columnName = appDataControl.GenerateNewColumnName();

            var dialog = new StiNewColumnAppDataForm(appDataControl.DataSource,
                appDataControl.DataSource.CloudTableKey,
                appDataControl.RecordsCache.SignalRConnectionId,
                columnName);

            dialog.Owner = appDataControl.OwnerForm;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                appDataControl.RecordsCache.InsertColumnToTheRight(dialog.Column, columnIndex);
            }
        }
        #endregion

        #region Handlers
        private void ItemActionDeleteColumn_Click(object sender, EventArgs e)
        {
            try
            {
                // The index was stored by GridData_CellMouseClick. The column name is read from
                // the grid before the menu closes and the confirmation dialog opens.
                var columnIndex = (int)columnHeaderContextMenu.Tag;
                var columnName = gridData.Columns[columnIndex].Name;

                this.columnHeaderContextMenu.Close();

                using (var dialog = new StiDeleteColumnAppDataForm(appDataControl.DataSource,
                    appDataControl.DataSource.CloudTableKey,
                    appDataControl.RecordsCache.SignalRConnectionId,
                    columnName))
                {
                    dialog.Owner = appDataControl.OwnerForm;

                    // This dialog confirms with Yes rather than OK. Any other result leaves the
                    // column in place.
                    if (dialog.ShowDialog() == DialogResult.Yes)
                    {
                        appDataControl.RecordsCache.DeleteColumn(columnName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the menu only for column headers. RowIndex -1 is the header row, and ColumnIndex
        /// -1 is the row-header cell, which is skipped. The mouse button is not checked, so any
        /// button opens the menu.
        /// </summary>
        private void GridData_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                    return;

                if (e.ColumnIndex == -1)
                    return;

                // With cutOverflow false, the full header rectangle is returned. The point one
                // pixel below its bottom-left corner, converted to screen coordinates, places the
                // menu just under the header; a header at X 120 with Bottom 22 gives client point
                // (120, 23).
                var headerRect = gridData.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                var screenPoint = gridData.PointToScreen(new Point(headerRect.X, headerRect.Bottom + 1));
                
                // Tag must be set before Show, because every item handler casts it back to int.
                columnHeaderContextMenu.Tag = e.ColumnIndex;
                columnHeaderContextMenu.Show(screenPoint);
            }
            catch
            {
            }
        }

        private void ItemActionEditColumn_Click(object sender, EventArgs e)
        {
            try
            {
                // The index is read from Tag before Close, while the menu still holds the value
                // set by the header click.
                var columnIndex = (int)columnHeaderContextMenu.Tag;
                this.columnHeaderContextMenu.Close();

                var gridColumn = gridData.Columns[columnIndex];

                // The grid column's Tag is expected to hold a StiAppsColumnEx. Any other value
                // makes the cast throw, and the catch then ends the handler without a message.
                var columnData = (StiAppsColumnEx)gridColumn.Tag;
                var columnName = columnData.ColumnName;
                var columnType = columnData.ColumnType;
                var columnDisplayIndex = gridColumn.DisplayIndex;

                using (var dialog = new StiEditColumnAppDataForm(appDataControl.DataSource,
                    appDataControl.DataSource.CloudTableKey,
                    appDataControl.RecordsCache.SignalRConnectionId,
                    columnData.Column))
                {
                    dialog.Owner = appDataControl.OwnerForm;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The name captured before the dialog opened tells the cache which
                        // existing column to replace with the column the dialog returns.
                        appDataControl.RecordsCache.UpdateColumn(columnName, dialog.Column);
                    }
                }
            }
            catch
            {
            }
        }

        private void ItemActionInsertLeftColumn_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu is closed before the modal new-column dialog opens. The index stays in
                // a local variable for the insert.
                var columnIndex = (int)columnHeaderContextMenu.Tag;
                this.columnHeaderContextMenu.Close();

                this.InsertColumnToTheLeft(columnIndex);
            }
            catch
            {
            }
        }

        private void ItemActionInsertRightColumn_Click(object sender, EventArgs e)
        {
            try
            {
                int columnIndex = (int)columnHeaderContextMenu.Tag;
                this.columnHeaderContextMenu.Close();

                this.InsertColumnToTheRight(columnIndex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sorts ascending on the grid column's Name (true means A to Z). Unlike the other
        /// handlers, this one has no try block around the cast or the cache call.
        /// </summary>
        private void ItemActionSortAZ_Click(object sender, EventArgs e)
        {
            var columnIndex = (int)columnHeaderContextMenu.Tag;
            this.columnHeaderContextMenu.Close();

            appDataControl.RecordsCache.SetSort(gridData.Columns[columnIndex].Name, true);
        }

        /// <summary>
        /// Same as the A to Z handler, but passes false so the cache sorts descending.
        /// </summary>
        private void ItemActionSortZA_Click(object sender, EventArgs e)
        {
            var columnIndex = (int)columnHeaderContextMenu.Tag;
            this.columnHeaderContextMenu.Close();

            appDataControl.RecordsCache.SetSort(gridData.Columns[columnIndex].Name, false);
        }
        #endregion

        #region Fields
        /// <summary>
        /// The grid whose column headers open the menu and whose column order the stored indices
        /// refer to.
        /// </summary>
        private StiAppsDataGrid gridData;
        /// <summary>
        /// Supplies the data source, the records cache, the owner form and new column names for all
        /// actions.
        /// </summary>
        private StiEditAppDataControl appDataControl;

        /// <summary>
        /// Besides holding the items, its Tag carries the header column index from the click
        /// handler to the item handlers.
        /// </summary>
        private StiContextMenu columnHeaderContextMenu;

        private StiContextMenuItem itemActionEditColumn;
        private StiContextMenuItem itemActionInsertLeftColumn;
        private StiContextMenuItem itemActionInsertRightColumn;
        private StiContextMenuItem itemActionSortAZ;
        private StiContextMenuItem itemActionSortZA;
        private StiContextMenuItem itemActionDeleteColumn;
        #endregion

        #region Constructors
        /// <summary>
        /// Subscribes to the grid's cell clicks and builds the menu items with localized captions.
        /// The menu order is Edit, separator, Insert Left, Insert Right, separator, Sort A to Z,
        /// Sort Z to A, separator, Delete.
        /// </summary>
        public StiAppsColumnContextMenu(StiEditAppDataControl appDataControl, StiAppsDataGrid gridData)
        {
            this.appDataControl = appDataControl;
            this.gridData = gridData;

            this.gridData.CellMouseClick += GridData_CellMouseClick;

            this.itemActionEditColumn = new StiContextMenuItem
            {
                Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit")
            };
            this.itemActionEditColumn.Click += this.ItemActionEditColumn_Click;

            // Вставить столбец слева
            this.itemActionInsertLeftColumn = new StiContextMenuItem
            {
                Text = StiLocalization.Get("TableRibbon", "InsertLeft")
            };
            this.itemActionInsertLeftColumn.Click += this.ItemActionInsertLeftColumn_Click;

            // Вставить столбец справа
            this.itemActionInsertRightColumn = new StiContextMenuItem
            {
                Text = StiLocalization.Get("TableRibbon", "InsertRight")
            };
            this.itemActionInsertRightColumn.Click += this.ItemActionInsertRightColumn_Click;

            // Сортировать от A до Z:
            this.itemActionSortAZ = new StiContextMenuItem
            {
                Text = StiLocalization.Get("Dashboard", "SortAZ")
            };
            this.itemActionSortAZ.Click += this.ItemActionSortAZ_Click;

            // Сортировать от Z до А
            this.itemActionSortZA = new StiContextMenuItem
            {
                Text = StiLocalization.Get("Dashboard", "SortZA")
            };
            this.itemActionSortZA.Click += this.ItemActionSortZA_Click;

            // Удалить столбец
            this.itemActionDeleteColumn = new StiContextMenuItem
            {
                Text = StiLocalization.Get("MainMenu", "menuDeleteColumn")
            };
            this.itemActionDeleteColumn.Click += this.ItemActionDeleteColumn_Click;

            // The menu is created after all items are wired, and the items are then added in
            // display order.
            this.columnHeaderContextMenu = new StiContextMenu();

            this.columnHeaderContextMenu.Items.Add(this.itemActionEditColumn);

            // Разделитель
            this.columnHeaderContextMenu.Items.Add(new StiSeparatorContextMenuItem());

            this.columnHeaderContextMenu.Items.Add(this.itemActionInsertLeftColumn);
            this.columnHeaderContextMenu.Items.Add(this.itemActionInsertRightColumn);

            // Разделитель
            this.columnHeaderContextMenu.Items.Add(new StiSeparatorContextMenuItem());

            this.columnHeaderContextMenu.Items.Add(this.itemActionSortAZ);
            this.columnHeaderContextMenu.Items.Add(this.itemActionSortZA);

            // Разделитель
            this.columnHeaderContextMenu.Items.Add(new StiSeparatorContextMenuItem());

            this.columnHeaderContextMenu.Items.Add(this.itemActionDeleteColumn);
        }
        #endregion
    }
}
