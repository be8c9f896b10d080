/*
 * Provides the Delete Row entry of the Table submenu. It stores the designer and table and enables
 * the entry only when the table has more than one row. On click it finds the span from the topmost
 * to the bottommost selected row, shrinks the header or footer row count when the span lies in
 * those rows, and deletes the span in one undo step.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Collections.Generic;
using System.Windows;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudTableDeleteRowCTService
    {
        #region Fields
        private StiDesignerControl designer;
        private StiTable table;
        #endregion

        #region Methods
        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            table = parent;

            StiMenuItem itemDeleteRow = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuDeleteRow").Replace("&", "_")
            };
            itemDeleteRow.IsEnabled = table.RowCount > 1;
            itemDeleteRow.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.DeleteRow());

            itemDeleteRow.Click += ButtonDeleteRow_Click;

            return itemDeleteRow;
        }

        #endregion

        #region Event Delegates
        private void ButtonDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteRow"), true);

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            var list = new Stack<int>();

            for (int index = 0; index < comps.Count; index++)
            {
                StiComponent item = comps[index];
                int position = table.Components.IndexOf(item);
                // Integer division of the position gives the row; with 4 columns, position 9 is
                // row 2.
                int row = (int)(position / table.ColumnCount);

                list.Push(row);
            }


            // Needs at least one selected cell, since Stack.Pop throws on an empty stack.
            int maxIndex = list.Pop();
            int minIndex = maxIndex;

            while (list.Count > 0)
            {
                int i = list.Pop();
                if (maxIndex < i) maxIndex = i;
                if (minIndex > i) minIndex = i;
            }

            // A span that starts in the header rows and ends no more than one row past them
            // shrinks the header count by the header rows inside it; for example, with 2 header
            // rows, deleting rows 1 to 2 subtracts (2 < 2 ? 2 : 1) - 1 + 1 = 1. Otherwise a span
            // lying wholly in the footer rows shrinks the footer count by its length; with 5 rows
            // and 2 footer rows, deleting rows 3 to 4 subtracts 2.
            if (table.HeaderRowsCount > 0 && minIndex <= table.HeaderRowsCount - 1 && maxIndex <= table.HeaderRowsCount)
                table.HeaderRowsCount -= (maxIndex < table.HeaderRowsCount ? maxIndex : table.HeaderRowsCount - 1) - minIndex + 1;
            else if (table.FooterRowsCount > 0 && minIndex >= table.RowCount - table.FooterRowsCount && maxIndex < table.RowCount)
                table.FooterRowsCount -= maxIndex - minIndex + 1;

            // The counts are adjusted before the rows are removed, while RowCount still includes
            // them.
            var listDeletedComp = table.DeleteRows(minIndex, maxIndex);

            if (listDeletedComp != null)
            {
                designer.ComponentsToUpdate = listDeletedComp;
                designer.Refresh();
            }
        }
        #endregion
    }
}
