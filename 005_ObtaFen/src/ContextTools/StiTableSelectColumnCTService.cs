/*
 * Adds a select-column context-menu entry that widens the current selection to whole table
 * columns. The click handler uses the designer and table stored by CreateMenuItem and finds the
 * leftmost and rightmost columns among the selected cells. It calls Select on every cell of each
 * row inside that column range, then refreshes the designer. The table's layout is not changed,
 * and no undo point is saved.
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.ContextTools
{
    public sealed class StiTableSelectColumnCTService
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
                Header = StiLocalization.Get("MainMenu", "menuSelectColumn").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.SelectColumn().ToImage()
            };
            menuItem.Click += ButtonSelectColumn_Click;

            return menuItem;
        }

        private void ButtonSelectColumn_Click(object sender, RoutedEventArgs e)
        {
            var components = this.designer.SelectedComponentsOnPage;
            var columnsStack = new Stack<int>();
            for (var index = 0; index < components.Count; index++)
            {
                // Despite its name, rowIndex holds the cell's flat index; subtracting the whole
                // rows before it leaves the column.
                var rowIndex = this.table.Components.IndexOf(components[index]);
                var actualRowIndex = rowIndex / this.table.ColumnCount;
                columnsStack.Push(rowIndex - (actualRowIndex * this.table.ColumnCount));
            }

            // startColumn ends up as the largest column and endColumn as the smallest; Pop throws
            // when nothing is selected.
            int startColumn = columnsStack.Pop();
            int endColumn = startColumn;
            while (columnsStack.Count > 0)
            {
                var index = columnsStack.Pop();
                if (startColumn < index)
                    startColumn = index;
                if (endColumn > index)
                    endColumn = index;
            }

            for (var indexRow = 0; indexRow < this.table.RowCount; indexRow++)
            {
                // The range is inclusive at both ends: with 4 columns and 3 rows, selecting
                // columns 1 to 2 selects cells 1, 2, 5, 6, 9 and 10.
                for (var indexColumn = endColumn; indexColumn < startColumn + 1; indexColumn++)
                {
                    this.table.Components[(indexRow * this.table.ColumnCount) + indexColumn].Select();
                }
            }

            this.designer.Refresh();
        }
        #endregion
    }
}
