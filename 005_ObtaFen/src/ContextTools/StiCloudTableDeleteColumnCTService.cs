/*
 * Provides the Delete Column entry of the Table submenu. It stores the designer and table and
 * enables the entry only when the table has more than one column. On click it removes, in one undo
 * step, every column from the leftmost to the rightmost selected cell, then hands the removed
 * components to the designer to update.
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
    public sealed class StiCloudTableDeleteColumnCTService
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

            StiMenuItem itemDeleteColumn = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuDeleteColumn").Replace("&", "_")
            };
            itemDeleteColumn.IsEnabled = table.ColumnCount > 1;
            itemDeleteColumn.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.DeleteColumn());

            itemDeleteColumn.Click += ButtonDeleteColumn_Click;

            return itemDeleteColumn;
        }

        #endregion

        #region Event Delegates
        private void ButtonDeleteColumn_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteColumn"), true);

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            var list = new Stack<int>();

            for (int index = 0; index < comps.Count; index++)
            {
                StiComponent item = comps[index];
                int position = table.Components.IndexOf(item);
                // Cells are stored row by row, so position minus the row's start gives the column;
                // with 3 columns, positions 4 and 8 give columns 1 and 2, and columns 1 to 2 are
                // deleted.
                int row = (int)(position / table.ColumnCount);

                list.Push(position - (row * table.ColumnCount));
            }


            // Needs at least one selected cell, since Stack.Pop throws on an empty stack; the
            // order of popping does not matter for min and max.
            int maxIndex = list.Pop();
            int minIndex = maxIndex;

            while (list.Count > 0)
            {
                int i = list.Pop();
                if (maxIndex < i) maxIndex = i;
                if (minIndex > i) minIndex = i;
            }

            // Every column between min and max is removed, including columns with no selected
            // cell.
            var listDeletedComp = table.DeleteColumns(minIndex, maxIndex);

            // Only a non-null result is passed to the designer and triggers a refresh.
            if (listDeletedComp != null)
            {
                designer.ComponentsToUpdate = listDeletedComp;
                designer.Refresh();
            }
        }
        #endregion
    }
}
