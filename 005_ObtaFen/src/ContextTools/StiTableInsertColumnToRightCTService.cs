/*
 * Builds the insert-column-to-the-right context-menu entry for a table; clicking it adds a column
 * after the rightmost column among the selected cells. CreateMenuItem stores the designer and
 * table that the click handler later uses. The handler then saves an undo point, changes the table
 * and refreshes the designer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using ObtaFen;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.ContextTools
{
    public sealed class StiTableInsertColumnToRightCTService
    {
        #region Methods

        private StiDesignerControl designer;

        private StiTable table;

        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;

            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertColumnToRight").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertColumnToRight().ToImage()
            };
            menuItem.Click += ButtonInsertColumnToRight_Click;

            return menuItem;
        }

        private void ButtonInsertColumnToRight_Click(object sender, RoutedEventArgs e)
        {
            this.designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToRight"), true);

            var components = this.designer.SelectedComponentsOnPage;
            var columnsStack = new Stack<int>();
            for (var index = 0; index < components.Count; index++)
            {
                // Cells sit row-major in Components, so the column is the index minus the whole
                // rows before it: with 5 columns, index 12 gives row 2 and column 2. Joined cells
                // are not expanded here.
                var rowIndex = this.table.Components.IndexOf(components[index]);
                var actualRowIndex = rowIndex / this.table.ColumnCount;
                columnsStack.Push(rowIndex - (actualRowIndex * this.table.ColumnCount));
            }

            // At least one component must be selected, because Pop on an empty stack throws; the
            // loop keeps the largest column, so columns 0, 3 and 2 give 3.
            var columnIndex = columnsStack.Pop();
            while (columnsStack.Count > 0)
            {
                var index = columnsStack.Pop();
                if (columnIndex < index)
                    columnIndex = index;
            }

            this.table.InsertColumnToRight(columnIndex);

            this.designer.Refresh();
        }

        #endregion
    }
}
