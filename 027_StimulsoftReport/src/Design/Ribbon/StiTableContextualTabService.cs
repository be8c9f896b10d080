/*
 * Builds the designer's ribbon tab for a table and runs its commands on the table tied to the
 * current selection. CreateTab finds that table, either the selected table or the parent of a
 * selected cell, and stores it and the designer in fields. It then adds the three ribbon bars of a
 * new StiTableRibbonUserControl to the page, localizes their texts and wires the button clicks;
 * ShowTab finds the table again later. Each click handler saves an undo snapshot before it changes
 * anything. The row and column commands turn the selected cells of the table into a row or column
 * range, relying on the cells being stored row by row in table.Components.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace Stimulsoft.Report.Design.Ribbon
{
    // The table's built-in style (not the report's table style Stimulsoft.Report.StiTableStyle, which this namespace
    // would find first).
    using StiTableStyle = Stimulsoft.Report.Components.Table.StiTableStyle;

    /// <summary>
    /// One instance keeps the table and designer from its CreateTab call and shares them with every
    /// click handler it wires.
    /// </summary>
    public class StiTableContextualTabService : StiContextualTabService
    {
        #region Fields
        /// <summary>
        /// The table the tab's commands act on; set by CreateTab, replaced by ShowTab and read by
        /// every click handler.
        /// </summary>
        private StiTable table;
        /// <summary>
        /// Set only by CreateTab after a table was found, so ShowTab and the handlers depend on
        /// CreateTab having returned true first.
        /// </summary>
        private StiDesignerControl designer;
        #endregion

        #region Properties
        public override string ServiceName => "Table Contextual Tab";
        #endregion

        #region Methods
        public override Type[] GetSupportedTypes()
        {
            // Reports table components, through IStiTableComponent, as the only type this service
            // handles.
            return new Type[] { typeof(IStiTableComponent) };
        }

        /// <summary>
        /// Returns false without building anything when there is no designer or selection, or when
        /// no table can be found.
        /// </summary>
        public override bool CreateTab(StiDesignerControl designer, RibbonControl ribbonControl, int tabPosition)
        {
            if (designer == null || designer.SelectedObject == null) return false;

            // A selected table is used directly; for a selected cell the table is its parent, and
            // the cast to StiComponent is what makes Parent readable.
            if (designer.SelectedObject is StiTable)
                this.table = designer.SelectedObject as StiTable;

            else if (designer.SelectedObject is IStiTableCell)
                this.table = ((StiComponent)designer.SelectedObject).Parent as StiTable;

            // Without a table the method returns before creating the page or storing the designer.
            if (this.table == null) return false;

            this.designer = designer;

            string caption = StiLocalization.GetValue("Components", "StiTable");
            // The same localized table caption is passed three times to the base CreateTab,
            // together with a tab group colour given as a number cast to the enum.
            RibbonPanel page = CreateTab(designer, ribbonControl, tabPosition, caption, caption, caption, (eRibbonTabGroupColor)3);
            // Tag links the page back to this service instance.
            page.Tag = this;
            
            // The user control serves as a holder of prebuilt ribbon bars; its three bars are
            // added to the page, and the buttons inside them get the handlers wired below.
            var userControl = new StiTableRibbonUserControl();

            page.Controls.Add(userControl.ribbonBarTable);
            page.Controls.Add(userControl.ribbonBarRowsColumns);
            page.Controls.Add(userControl.ribbonBarTableStyles);

            // Texts and handlers are set through the same userControl instance whose bars now sit
            // in the page.
            Localize(userControl);
            InitializeEvents(userControl);

            return true;
        }

        /// <summary>
        /// Finds the table from the current selection again when the tab is shown; any selection
        /// that is not a table is treated as a component whose parent is the table.
        /// </summary>
        public override void ShowTab()
        {
            if (designer.SelectedObject is StiTable)
                this.table = designer.SelectedObject as StiTable;

            else
                this.table = ((StiComponent)designer.SelectedObject).Parent as StiTable;
        }
        #endregion

        #region Events
        /// <summary>
        /// Binds each command button to its handler; biButton0 clears the style, and the 36 buttons
        /// in the four numbered groups share biButton_Click, which reads the style from each
        /// button's Tag.
        /// </summary>
        private void InitializeEvents(StiTableRibbonUserControl userControl)
        {
            userControl.biDeleteTable.Click += this.biDeleteTable_Click;
            userControl.biDeleteColumns.Click += this.biDeleteColumns_Click;
            userControl.biDeleteRows.Click += this.biDeleteRows_Click;
            userControl.biInsertAbove.Click += this.biInsertAbove_Click;
            userControl.biInsertBelow.Click += this.biInsertBelow_Click;
            userControl.biInsertLeft.Click += this.biInsertLeft_Click;
            userControl.biInsertRight.Click += this.biInsertRight_Click;
            userControl.biSelectColumn.Click += this.biSelectColumn_Click;
            userControl.biSelectRow.Click += this.biSelectRow_Click;
            userControl.biSelectTable.Click += this.biSelectTable_Click;
            userControl.biDistributeColumns.Click += this.biDistributeColumns_Click;
            userControl.biDistributeRows.Click += this.biDistributeRows_Click;

            userControl.biButton0.Click += new System.EventHandler(this.biButton0_Click);

            userControl.biButton1_1.Click += this.biButton_Click;
            userControl.biButton1_2.Click += this.biButton_Click;
            userControl.biButton1_3.Click += this.biButton_Click;
            userControl.biButton1_4.Click += this.biButton_Click;
            userControl.biButton1_5.Click += this.biButton_Click;
            userControl.biButton1_6.Click += this.biButton_Click;
            userControl.biButton1_7.Click += this.biButton_Click;
            userControl.biButton1_8.Click += this.biButton_Click;
            userControl.biButton1_9.Click += this.biButton_Click;

            userControl.biButton3_1.Click += this.biButton_Click;
            userControl.biButton3_2.Click += this.biButton_Click;
            userControl.biButton3_3.Click += this.biButton_Click;
            userControl.biButton3_4.Click += this.biButton_Click;
            userControl.biButton3_5.Click += this.biButton_Click;
            userControl.biButton3_6.Click += this.biButton_Click;
            userControl.biButton3_7.Click += this.biButton_Click;
            userControl.biButton3_8.Click += this.biButton_Click;
            userControl.biButton3_9.Click += this.biButton_Click;

            userControl.biButton4_1.Click += this.biButton_Click;
            userControl.biButton4_2.Click += this.biButton_Click;
            userControl.biButton4_3.Click += this.biButton_Click;
            userControl.biButton4_4.Click += this.biButton_Click;
            userControl.biButton4_5.Click += this.biButton_Click;
            userControl.biButton4_6.Click += this.biButton_Click;
            userControl.biButton4_7.Click += this.biButton_Click;
            userControl.biButton4_8.Click += this.biButton_Click;
            userControl.biButton4_9.Click += this.biButton_Click;

            userControl.biButton5_1.Click += this.biButton_Click;
            userControl.biButton5_2.Click += this.biButton_Click;
            userControl.biButton5_3.Click += this.biButton_Click;
            userControl.biButton5_4.Click += this.biButton_Click;
            userControl.biButton5_5.Click += this.biButton_Click;
            userControl.biButton5_6.Click += this.biButton_Click;
            userControl.biButton5_7.Click += this.biButton_Click;
            userControl.biButton5_8.Click += this.biButton_Click;
            userControl.biButton5_9.Click += this.biButton_Click;
        }

        private void biButton0_Click(object sender, EventArgs e)
        {
            // The snapshot comes first so undo restores the previous style; ApplyStyleNone is
            // called in addition to setting TableStyle, and this handler does not call
            // designer.Refresh.
            designer.UndoRedoSave("ChangeStyle", true);
            this.table.TableStyle = StiTableStyle.None;
            this.table.ApplyStyleNone();
        }

        private void biButton_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave("ChangeStyle", true);
            // The clicked button's Tag holds the StiTableStyle value to apply; a Tag of any other
            // type makes this unboxing cast throw InvalidCastException.
            this.table.TableStyle = (StiTableStyle)((ButtonItem)sender).Tag;
            designer.Refresh();
        }

        private void biDistributeRows_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave("DistributeRows", true);

            // The table does the distribution itself; the handler only brackets it with the undo
            // snapshot and a refresh.
            this.table.DistributeRows();

            designer.Refresh();
        }

        private void biDistributeColumns_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave("DistributeColumns", true);

            // Same pattern as DistributeRows: snapshot, let the table resize its columns, refresh.
            this.table.DistributeColumns();

            designer.Refresh();
        }

        private void biSelectTable_Click(object sender, EventArgs e)
        {
            // Selecting is recorded as an undo step under the name SelectTable, like the row and
            // column selections below.
            designer.UndoRedoSave("SelectTable", true);

            this.table.SelectAll();

            designer.Refresh();
        }

        private void biSelectRow_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave("SelectRow", true);

            // Keeps only selected objects that are cells of this table; cells of other tables and
            // other components on the page are ignored.
            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            // Cells are stored row by row in table.Components, so integer division of a cell's
            // index by ColumnCount gives its row: with 4 columns, index 9 is in row 2.
            Stack<int> rows = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                int i = table.Components.IndexOf(compsForSelect[index]);
                rows.Push(i / table.ColumnCount);
            }
            // With no selected cell of this table the handler leaves here, after the undo snapshot
            // was already saved and without a refresh.
            if (rows.Count == 0) return;
            // Only the minimum and maximum are used, so the order in which the stack pops does not
            // matter.
            int maxRow = rows.Pop();
            int minRow = maxRow;
            while (rows.Count > 0)
            {
                int r = rows.Pop();
                if (maxRow < r) maxRow = r;
                if (minRow > r) minRow = r;
            }

            // num starts at the first cell of minRow and walks consecutive indices, so rows 1 to 2
            // of a 3-column table select indices 3 through 8; nothing here clears other
            // selections.
            int num = minRow * table.ColumnCount;
            for (int indexRow = minRow; indexRow < maxRow + 1; indexRow++)
            {
                for (int indexColumn = 0; indexColumn < table.ColumnCount; indexColumn++)
                {
                    table.Components[num].Select();
                    num++;
                }
            }

            designer.Refresh();
        }

        private void biSelectColumn_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave("SelectColumn", true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            // A cell's column is its index minus the start of its row, that is index modulo
            // ColumnCount: with 4 columns, index 9 gives row 2 and column 9 - 8 = 1.
            Stack<int> columns = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                int i = table.Components.IndexOf(compsForSelect[index]);
                int row = i / table.ColumnCount;
                columns.Push(i - row * table.ColumnCount);
            }
            if (columns.Count == 0) return;
            int maxColumn = columns.Pop();
            int minColumn = maxColumn;
            while (columns.Count > 0)
            {
                int c = columns.Pop();
                if (maxColumn < c) maxColumn = c;
                if (minColumn > c) minColumn = c;
            }

            // Selects every row across the columns from minColumn to maxColumn inclusive; each
            // cell's index is row * ColumnCount + column.
            for (int indexRow = 0; indexRow < table.RowCount; indexRow++)
            {
                for (int indexColumn = minColumn; indexColumn < maxColumn + 1; indexColumn++)
                {
                    table.Components[indexRow * table.ColumnCount + indexColumn].Select();
                }
            }
            designer.Refresh();
        }

        private void biInsertRight_Click(object sender, EventArgs e)
        {
            // The undo step is named with the localized menu text instead of a fixed key, as in
            // the other insert and delete handlers.
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToRight"), true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            Stack<int> columns = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                int i = table.Components.IndexOf(compsForSelect[index]);
                int row = i / table.ColumnCount;
                columns.Push(i - row * table.ColumnCount);
            }
            if (columns.Count == 0) return;
            // Only the rightmost selected column matters, so selecting cells in columns 0 and 2
            // inserts the new column after column 2.
            int maxColumn = columns.Pop();
            while (columns.Count > 0)
            {
                int c = columns.Pop();
                if (maxColumn < c) maxColumn = c;
            }

            table.InsertColumnToRight(maxColumn);
            
            designer.Refresh();
        }

        private void biInsertLeft_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToLeft"), true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            Stack<int> columns = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                StiComponent comp = compsForSelect[index];

                // For a joined cell the column of its join component 0 is pushed as well. A merged
                // cell in column 3 whose component 0 lies in column 1 therefore gives minColumn 1.
                if (((IStiTableCell)comp).Join)
                {
                    int i = table.Components.IndexOf(comp);
                    int row = i / table.ColumnCount;
                    columns.Push(i - row * table.ColumnCount);

                    i = table.Components.IndexOf(((IStiTableCell)comp).GetJoinComponentByIndex(0));
                    row = i / table.ColumnCount;
                    columns.Push(i - row * table.ColumnCount);
                }
                else
                {
                    int i = table.Components.IndexOf(comp);
                    int row = i / table.ColumnCount;
                    columns.Push(i - row * table.ColumnCount);
                }
            }
            if (columns.Count == 0) return;
            int minColumn = columns.Pop();
            while (columns.Count > 0)
            {
                int c = columns.Pop();
                if (minColumn > c) minColumn = c;
            }

            // The new column goes to the left of the leftmost column found above.
            table.InsertColumnToLeft(minColumn);
            
            designer.Refresh();
        }

        private void biInsertBelow_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowBelow"), true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            Stack<int> rows = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                StiComponent comp = compsForSelect[index];

                int i = table.Components.IndexOf(comp);
                // Rows here come straight from each selected cell's own index; joined cells get no
                // special handling as they do in biInsertAbove_Click.
                rows.Push(i / table.ColumnCount);
            }
            if (rows.Count == 0) return;
            int maxRow = rows.Pop();
            while (rows.Count > 0)
            {
                int r = rows.Pop();
                if (maxRow < r) maxRow = r;
            }

            // InsertRowBelow receives the index just past the lowest selected row: cells in rows 1
            // and 2 give 3.
            table.InsertRowBelow(maxRow + 1);
            
            designer.Refresh();
        }

        private void biInsertAbove_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowAbove"), true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            Stack<int> rows = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                StiComponent comp = compsForSelect[index];

                // For a joined cell only the row of its join component 0 is used, not the row of
                // the cell itself.
                if (((IStiTableCell)comp).Join)
                {
                    int i = table.Components.IndexOf(((IStiTableCell)comp).GetJoinComponentByIndex(0));
                    rows.Push(i / table.ColumnCount);
                }
                else
                {
                    int i = table.Components.IndexOf(comp);
                    rows.Push(i / table.ColumnCount);
                }
            }
            if (rows.Count == 0) return;
            int minRow = rows.Pop();
            while (rows.Count > 0)
            {
                int r = rows.Pop();
                if (minRow > r) minRow = r;
            }

            // The new row goes above the topmost row found.
            table.InsertRowAbove(minRow);
            
            designer.Refresh();
        }

        private void biDeleteRows_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteRow"), true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            Stack<int> rows = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                int i = table.Components.IndexOf(compsForSelect[index]);
                rows.Push(i / table.ColumnCount);
            }
            // Min and max span a whole range, so rows between selected rows are deleted too: cells
            // in rows 0 and 2 delete rows 0 through 2.
            if (rows.Count == 0) return;
            int maxRow = rows.Pop();
            int minRow = maxRow;
            while (rows.Count > 0)
            {
                int r = rows.Pop();
                if (maxRow < r) maxRow = r;
                if (minRow > r) minRow = r;
            }

            table.DeleteRows(minRow, maxRow);
            
            designer.Refresh();
        }

        private void biDeleteColumns_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteColumn"), true);

            StiComponentsCollection compsForSelect = new StiComponentsCollection();
            foreach (StiComponent obj in designer.SelectedComponentsOnPage)
            {
                if ((obj is IStiTableCell) && (table.Components.Contains(obj)))
                    compsForSelect.Add(obj);
            }
            Stack<int> columns = new Stack<int>();
            for (int index = 0; index < compsForSelect.Count; index++)
            {
                int i = table.Components.IndexOf(compsForSelect[index]);
                int row = i / table.ColumnCount;
                columns.Push(i - row * table.ColumnCount);
            }
            if (columns.Count == 0) return;
            int maxColumn = columns.Pop();
            int minColumn = maxColumn;
            while (columns.Count > 0)
            {
                int c = columns.Pop();
                if (maxColumn < c) maxColumn = c;
                if (minColumn > c) minColumn = c;
            }

            // Deletes columns minColumn through maxColumn inclusive, including any unselected
            // columns that lie between them.
            table.DeleteColumns(minColumn, maxColumn);
            
            designer.Refresh();
        }

        private void biDeleteTable_Click(object sender, EventArgs e)
        {
            designer.UndoRedoSave("DeleteTable", true);

            // Removes the table from its page's component collection; the table field still refers
            // to the removed table afterwards.
            this.table.Page.Components.Remove(table);

            designer.Refresh();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the texts of the ribbon bars and their items from localization keys; CreateTab
        /// calls it once, before the handlers are wired.
        /// </summary>
        private void Localize(StiTableRibbonUserControl userControl)
        {
            userControl.ribbonBarTable.Text = StiLocalization.Get("TableRibbon", "ribbonBarTable");

            userControl.biSelect.Text = StiLocalization.Get("TableRibbon", "Select");
            userControl.biSelectColumn.Text = StiLocalization.Get("TableRibbon", "SelectColumn");
            userControl.biSelectRow.Text = StiLocalization.Get("TableRibbon", "SelectRow");
            userControl.biSelectTable.Text = StiLocalization.Get("TableRibbon", "SelectTable");

            userControl.biDistributeRows.Text = StiLocalization.Get("TableRibbon", "DistributeRows");
            userControl.biDistributeColumns.Text = StiLocalization.Get("TableRibbon", "DistributeColumns");

            userControl.ribbonBarRowsColumns.Text = StiLocalization.Get("TableRibbon", "ribbonBarRowsColumns");

            userControl.biDelete.Text = StiLocalization.Get("TableRibbon", "Delete");
            userControl.biDeleteColumns.Text = StiLocalization.Get("TableRibbon", "DeleteColumns");
            userControl.biDeleteRows.Text = StiLocalization.Get("TableRibbon", "DeleteRows");
            userControl.biDeleteTable.Text = StiLocalization.Get("TableRibbon", "DeleteTable");

            userControl.biInsertAbove.Text = StiLocalization.Get("TableRibbon", "InsertAbove");
            userControl.biInsertBelow.Text = StiLocalization.Get("TableRibbon", "InsertBelow");
            userControl.biInsertLeft.Text = StiLocalization.Get("TableRibbon", "InsertLeft");
            userControl.biInsertRight.Text = StiLocalization.Get("TableRibbon", "InsertRight");

            userControl.ribbonBarTableStyles.Text = StiLocalization.Get("TableRibbon", "ribbonBarTableStyles");

            userControl.liPlainTables.Text = StiLocalization.Get("TableRibbon", "PlainTables");
            userControl.liBuiltIn.Text = StiLocalization.Get("TableRibbon", "BuiltIn");

            // The style-clearing button takes its caption from the Chart section's LabelsNone
            // entry.
            userControl.biButton0.Text = StiLocalization.Get("Chart", "LabelsNone");
        }
        #endregion
    }
}
