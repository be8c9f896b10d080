/*
 * Provides the Insert Column To Left entry of the Table submenu. It stores the designer and table;
 * on click it collects the column of each selected cell, widening join cells to the column of
 * their first joined component. It then inserts one column before the smallest of these columns,
 * inside one undo step.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudTableInsertColumnToLeftCTService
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

            StiMenuItem itemInsertColumnToLeft = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertColumnToLeft").Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.InsertColumnToLeft())
            };

            itemInsertColumnToLeft.Click += ButtonInsertColumnToLeft_Click;

            return itemInsertColumnToLeft;
        }

        #endregion

        #region Event Delegates
        private void ButtonInsertColumnToLeft_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToLeft"), true);

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            var list = new Stack<int>();

            for (int index = 0; index < comps.Count; index++)
            {
                StiComponent item = comps[index];
                // For a join cell, both its own column and the column of its first joined
                // component are collected; for example, a join cell in column 3 whose first joined
                // component sits in column 1 adds 3 and 1, so the insert lands at column 1.
                if (((IStiTableCell)item).Join)
                {
                    int position = table.Components.IndexOf(item);
                    // Integer division gives the row, and position minus the row's start gives the
                    // column; with 4 columns, position 6 is row 1, column 2.
                    int row = (int)(position / table.ColumnCount);

                    list.Push(position - (row * table.ColumnCount));

                    position = table.Components.IndexOf(((IStiTableCell)item).GetJoinComponentByIndex(0));
                    row = (int)(position / table.ColumnCount);

                    list.Push(position - (row * table.ColumnCount));
                }
                else
                {
                    int position = table.Components.IndexOf(item);
                    int row = (int)(position / table.ColumnCount);

                    list.Push(position - (row * table.ColumnCount));
                }
            }


            // Only the smallest column is needed; at least one selected cell is required, since
            // Stack.Pop throws on an empty stack.
            int minIndex = list.Pop();

            while (list.Count > 0)
            {
                int i = list.Pop();
                if (minIndex > i) minIndex = i;
            }

            // The new column goes before the leftmost collected column, so existing columns from
            // there on move one place right.
            table.InsertColumnToLeft(minIndex);

            designer.Refresh();
        }
        #endregion
    }
}
