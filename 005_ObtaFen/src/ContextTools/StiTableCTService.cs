/*
 * Builds a Table submenu for table pages, offered only when the report is not a page designer and
 * every selected component is a table cell. CreateMenuItem scans the selection once and stores the
 * distinct cell types and a merged flag in the item's Tag. The submenu is filled from that Tag on
 * first opening. Each entry comes from a small helper class that keeps the designer and parent
 * table in fields for its click handler, which saves an undo step, changes the table and
 * refreshes. Cell positions come from the index in table.Components as row = index / ColumnCount
 * and column = index - row * ColumnCount.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using System.Windows;

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// Join Cells item. When it is checked, a click clears Join on the selected cells. Otherwise a
    /// click marks one cell, at the selection's bottom-right corner, as joined.
    /// </summary>
    public sealed class StiTableCellJoinCTService
    {
        #region Fields
        private StiDesignerControl designer;
        private StiTable table;
        /// <summary>
        /// Holds the join argument, i.e. the checked state shown. The click handler reads it to
        /// choose between joining and unjoining.
        /// </summary>
        private bool itemChecked;
        #endregion

        #region Methods
        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent, bool join)
        {
            this.designer = designer;
            this.table = parent;

            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuJoinCells"),
                Icon = StiDesignerWpfImages.Actions.JoinCells().ToImage()
            };

            // A single cell that is not joined has nothing to join with, so the item is disabled.
            // A single cell that is already joined keeps it enabled so the join can be undone. The
            // cast relies on StiTableCTService building this item only when every selected
            // component is a cell.
            if ((designer.SelectedComponentsOnPage.Count == 1) && !((IStiTableCell)designer.SelectedComponentsOnPage[0]).Join)
            {
                menuItem.IsEnabled = false;
            }
            else
            {
                menuItem.IsEnabled = true;
                // Checked state comes from the caller's merged flag, not from the cells' Join
                // property.
                menuItem.IsChecked = itemChecked = join;
                menuItem.Click += ButtonJoinCell_Click;
            }

            return menuItem;
        }

        /// <summary>
        /// Takes the largest column and the largest row over all selected cells independently and
        /// sets Join on the cell there. Example: ColumnCount 4, with selected indices 6 (row 1,
        /// column 2) and 9 (row 2, column 1). This gives row 2, column 2, so Join goes on index
        /// 2*4+2 = 10, a cell that was not itself selected.
        /// </summary>
        private void CreateJoin()
        {
            var list = designer.SelectedComponentsOnPage;
            var iListColumns = new int[list.Count];
            var iListRows = new int[list.Count];

            for (int index = 0; index < list.Count; index++)
            {
                int ind = table.Components.IndexOf(list[index]);
                // Example: ColumnCount 4 and index 9 give row 9/4 = 2 and column 9 - 8 = 1.
                iListRows[index] = ind / table.ColumnCount;
                iListColumns[index] = ind - iListRows[index] * table.ColumnCount;
            }

            int indexColumn = iListColumns[0];
            int indexRow = iListRows[0];

            for (int index = 1; index < iListColumns.Length; index++)
            {
                if (indexColumn < iListColumns[index]) indexColumn = iListColumns[index];
                if (indexRow < iListRows[index]) indexRow = iListRows[index];
            }

            var component = table.Components[indexRow * table.ColumnCount + indexColumn];
            (component as IStiTableCell).Join = true;

            designer.Refresh();
        }

        private void ButtonJoinCell_Click(object sender, RoutedEventArgs e)
        {
            // Saved before any cell changes, so one undo reverts the whole join or unjoin.
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuJoinCells"), true);

            if (!itemChecked)
            {
                CreateJoin();
            }
            else
            {
                // Reads SelectedObjects rather than SelectedComponentsOnPage. Objects that are not
                // table cells are skipped, and Invert is called only after every Join flag is
                // cleared.
                foreach (var component in designer.SelectedObjects)
                {
                    if (component is IStiTableCell)
                    {
                        var cell = (IStiTableCell)component;
                        cell.Join = false;
                    }
                }
                table.Invert();
            }

            designer.Refresh();
            // Releases the table once the action has run, while the designer reference is kept.
            this.table = null;
        }
        #endregion
    }

    public sealed class StiTableCTService : StiCTService
    {
        #region Properties override
        public override StiPageType PageType => StiPageType.Table;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Object;
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            // Null tells the caller to show no Table item, here in the page designer and below for
            // a missing or empty selection.
            if (designer.Report.IsPageDesigner) return null;

            var selectedComponents = designer.SelectedComponentsOnPage;
            if (selectedComponents == null || selectedComponents.Count == 0) return null;

            bool isMerged = false;
            var listCellTypes = new List<StiTablceCellType>();


            // A single non-cell aborts with null, so the actions below may treat every selected
            // component as a table cell. Example: cells of types Text, Text and Image give
            // listCellTypes [Text, Image]. isMerged turns true if any cell has Merged set.
            for (int index = 0; index < selectedComponents.Count; index++)
            {
                if (selectedComponents[index] is IStiTableCell)
                {
                    var cell = (IStiTableCell)selectedComponents[index];
                    if (cell.Merged) isMerged = true;
                    if (!listCellTypes.Contains(cell.CellType)) listCellTypes.Add(cell.CellType);
                }
                else return null;
            }

            // Stored only after the checks pass, for the submenu builder and the convert handler.
            this.designer = designer;

            // Tag carries the selection summary to MenuItem_SubmenuOpened, which unpacks it by
            // position: element 0 is the cell-type list and element 1 is the merged flag.
            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuTable").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.EditTable().ToImage(),
                Tag = new object[] {listCellTypes, isMerged}
            };

            menuItem.SubmenuOpened += MenuItem_SubmenuOpened;
            // Placeholder that gives the item a submenu to open. It is cleared on the first
            // opening.
            menuItem.Items.Add("Loading...");

            return menuItem;
        }

        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var menuItem = (StiMenuItem)sender;
            // Unsubscribing makes the entries build once. Later openings reuse them with the table
            // and flags captured now.
            menuItem.SubmenuOpened -= MenuItem_SubmenuOpened;

            menuItem.Items.Clear();
            var selectedComponents = designer.SelectedComponentsOnPage;
            // The selection is read again here, at opening time, and the parent of the first
            // selected cell serves as the table for every entry.
            var table = (StiTable)selectedComponents[0].Parent;

            var tag = (object[])menuItem.Tag;
            var listCellTypes = (List<StiTablceCellType>)tag[0];
            var isMerged = (bool)tag[1];

            //JoinCell
            var contextService = new StiTableCellJoinCTService();
            // The merged flag becomes the join item's checked state, so a selection containing a
            // merged cell is offered an unjoin.
            menuItem.Items.Add(contextService.CreateMenuItem(designer, table, isMerged));


            var separator1Item = new StiMenuItemSeparator();
            menuItem.Items.Add(separator1Item);

            //InsertColumnLeft
            var table1Service = new StiTableInsertColumnToLeftCTService();
            // Each helper is a fresh instance that holds its own designer and table for its click
            // handler.
            menuItem.Items.Add(table1Service.CreateMenuItem(designer, table));

            //InsertColumnRight
            var table2Service = new StiTableInsertColumnToRightCTService();
            menuItem.Items.Add(table2Service.CreateMenuItem(designer, table));

            //DeleteColumn
            var table6Service = new StiTableDeleteColumnCTService();
            menuItem.Items.Add(table6Service.CreateMenuItem(designer, table));
            //SelectColumn
            var table5Service = new StiTableSelectColumnCTService();
            menuItem.Items.Add(table5Service.CreateMenuItem(designer, table));


            var separatorItem = new StiMenuItemSeparator();
            menuItem.Items.Add(separatorItem);

            //InsertRowAbove
            var table3Service = new StiTableInsertRowAboveCTService();
            menuItem.Items.Add(table3Service.CreateMenuItem(designer, table));

            //InsertRowBelow
            var table4Service = new StiTableInsertRowBelowCTService();
            menuItem.Items.Add(table4Service.CreateMenuItem(designer, table));

            //DeleteRow
            var table7Service = new StiTableDeleteRowCTService();
            menuItem.Items.Add(table7Service.CreateMenuItem(designer, table));
            //SelectRow
            var table8Service = new StiTableSelectRowCTService();
            menuItem.Items.Add(table8Service.CreateMenuItem(designer, table));


            var separator2Item = new StiMenuItemSeparator();
            menuItem.Items.Add(separator2Item);

            //Convert
            var convertToTextItem = new StiMenuItem
            {
                Header = "Convert to Text",
                Tag = StiTablceCellType.Text,
            };
            // An entry is checked when at least one selected cell already has its type, so a mixed
            // selection shows several checked entries. The target type travels in the entry's Tag.
            if (listCellTypes.Contains(StiTablceCellType.Text))
                convertToTextItem.IsChecked = true;
            // All four convert entries share ButtonConvert_Click, which tells them apart by Tag.
            convertToTextItem.Click += ButtonConvert_Click;
            convertToTextItem.Icon = StiControlsWpfImages.Toolbox.Text().ToImage();
            menuItem.Items.Add(convertToTextItem);

            //Convert
            var convertToImageItem = new StiMenuItem
            {
                Header = "Convert to Image",
                Tag = StiTablceCellType.Image,
            };
            if (listCellTypes.Contains(StiTablceCellType.Image))
                convertToImageItem.IsChecked = true;
            convertToImageItem.Click += ButtonConvert_Click;
            convertToImageItem.Icon = StiControlsWpfImages.Toolbox.Image().ToImage();
            menuItem.Items.Add(convertToImageItem);

            //Convert
            var convertToCheckBoxItem = new StiMenuItem
            {
                Header = "Convert to CheckBox",
                Tag = StiTablceCellType.CheckBox,
            };
            if (listCellTypes.Contains(StiTablceCellType.CheckBox))
                convertToCheckBoxItem.IsChecked = true;
            convertToCheckBoxItem.Click += ButtonConvert_Click;
            convertToCheckBoxItem.Icon = StiControlsWpfImages.Toolbox.CheckBox().ToImage();
            menuItem.Items.Add(convertToCheckBoxItem);

            //Convert
            var convertToRichTextItem = new StiMenuItem
            {
                Header = "Convert to RichText",
                Tag = StiTablceCellType.RichText,
            };
            if (listCellTypes.Contains(StiTablceCellType.RichText))
                convertToRichTextItem.IsChecked = true;
            convertToRichTextItem.Click += ButtonConvert_Click;
            convertToRichTextItem.Icon = StiControlsWpfImages.Toolbox.RichText().ToImage();
            menuItem.Items.Add(convertToRichTextItem);
        }

        private void ButtonConvert_Click(object sender, RoutedEventArgs e)
        {
            // Saved before the loop so one undo restores every cell's previous type.
            designer.UndoRedoSave("ChangeCellType", true);

            var menuItem = (StiMenuItem)sender;
            var type = (StiTablceCellType)menuItem.Tag;
            var selectedComponents = designer.SelectedComponentsOnPage;
            for (int index = 0; index < selectedComponents.Count; index++)
            {
                // The pattern match skips any selected component that is not a table cell.
                if (selectedComponents[index] is IStiTableCell cell)
                    cell.CellType = type;
            }

            designer.Refresh();
        }
        #endregion
    }

    /// <summary>
    /// Delete Column item, enabled only when the table has more than one column. A click deletes
    /// every column from the leftmost to the rightmost selected one, including unselected columns
    /// between them.
    /// </summary>
    public sealed class StiTableDeleteColumnCTService
    {
        #region Fields
        private StiDesignerControl designer;
        private StiTable table;
        #endregion

        #region Methods
        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;

            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuDeleteColumn").Replace("&", "_"),
                IsEnabled = table.ColumnCount > 1,
                Icon = StiDesignerWpfImages.Actions.DeleteColumn().ToImage()
            };
            menuItem.Click += ButtonDeleteColumn_Click;

            return menuItem;
        }

        private void ButtonDeleteColumn_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteColumn"), true);

            var selectedComponents = designer.SelectedComponentsOnPage;
            // The stack only collects column numbers. Pop order does not matter because only the
            // minimum and maximum are kept.
            var columnsStack = new System.Collections.Generic.Stack<int>();

            for (int index = 0; index < selectedComponents.Count; index++)
            {
                int ind = table.Components.IndexOf(selectedComponents[index]);
                int row = ind / table.ColumnCount;
                columnsStack.Push(ind - row * table.ColumnCount);
            }

            // columnIndexSt ends as the largest column and columnIndexEn as the smallest. Example:
            // ColumnCount 3 and selected indices 1 and 5 give columns 1 and 2, so columns 1 to 2
            // are deleted.
            int columnIndexSt = columnsStack.Pop();
            int columnIndexEn = columnIndexSt;

            while (columnsStack.Count > 0)
            {
                int i = columnsStack.Pop();
                if (columnIndexSt < i) columnIndexSt = i;
                if (columnIndexEn > i) columnIndexEn = i;
            }

            // DeleteColumns receives the smallest column then the largest. A non-null result
            // becomes the designer's components to update before the refresh, and on null no
            // refresh happens here.
            var components = table.DeleteColumns(columnIndexEn, columnIndexSt);
            if (components != null)
            {
                designer.ComponentsToUpdate = components;
                designer.Refresh();
            }
        }
        #endregion
    }

    /// <summary>
    /// Delete Row item, enabled only when the table has more than one row. A click deletes every
    /// row from the topmost to the bottommost selected one, first reducing the header or footer row
    /// counts.
    /// </summary>
    public sealed class StiTableDeleteRowCTService
    {
        #region Fields
        private StiDesignerControl designer;
        private StiTable table;
        #endregion

        #region Methods
        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;

            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuDeleteRow").Replace("&", "_"),
                IsEnabled = table.RowCount > 1,
                Icon = StiDesignerWpfImages.Actions.DeleteRow().ToImage()
            };
            menuItem.Click += ButtonDeleteRow_Click;

            return menuItem;
        }

        private void ButtonDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteRow"), true);

            var selectedComponents = designer.SelectedComponentsOnPage;
            var rowsStack = new System.Collections.Generic.Stack<int>();

            for (int index = 0; index < selectedComponents.Count; index++)
            {
                int ind = table.Components.IndexOf(selectedComponents[index]);
                // Only the row matters here, so the column part of the index is not computed.
                int row = ind / table.ColumnCount;
                rowsStack.Push(row);
            }

            // rowIndexSt ends as the largest row and rowIndexEn as the smallest.
            int rowIndexSt = rowsStack.Pop();
            int rowIndexEn = rowIndexSt;

            while (rowsStack.Count > 0)
            {
                int i = rowsStack.Pop();
                if (rowIndexSt < i) rowIndexSt = i;
                if (rowIndexEn > i) rowIndexEn = i;
            }

            // When the deleted range starts inside the header rows, the header count is reduced by
            // the number of header rows deleted. Example: with 2 header rows, deleting rows 0 to 1
            // removes 2. Otherwise, a range that starts inside the footer reduces the footer count
            // the same way.
            if ((table.HeaderRowsCount > 0) && (rowIndexEn <= (table.HeaderRowsCount - 1)) && (rowIndexSt <= table.HeaderRowsCount))
            {
                // Min caps the top of the range at the last header row, so only header rows are
                // subtracted. Example: with 3 header rows, deleting rows 1 to 3 subtracts Min(3,
                // 2) - 1 + 1 = 2, leaving 1 header row.
                table.HeaderRowsCount -= System.Math.Min(rowIndexSt, table.HeaderRowsCount - 1) - rowIndexEn + 1;
            }
            else if ((table.FooterRowsCount > 0) && (rowIndexEn >= (table.RowCount - table.FooterRowsCount)) && (rowIndexSt < table.RowCount))
            {
                // Example: 10 rows with 2 footer rows, deleting rows 8 to 9, subtracts 9 - 8 + 1 =
                // 2, leaving no footer rows.
                table.FooterRowsCount -= rowIndexSt - rowIndexEn + 1;
            }

            // Counts are adjusted before DeleteRows runs, because the footer test reads RowCount
            // as it was before the deletion.
            var components = table.DeleteRows(rowIndexEn, rowIndexSt);
            if (components != null)
            {
                // Only a non-null result from DeleteRows is passed to the designer and triggers a
                // refresh.
                designer.ComponentsToUpdate = components;
                designer.Refresh();
            }
        }
        #endregion
    }
}
