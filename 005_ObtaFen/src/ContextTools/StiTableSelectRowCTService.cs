/*
 * Adds a select-row context-menu entry that widens the current selection to whole table rows.
 * Using the designer and table saved by CreateMenuItem, the click handler turns each selected cell
 * into a row number and finds the top and bottom rows. It selects every cell of the rows between
 * them and then refreshes the designer, without saving an undo point.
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
    public sealed class StiTableSelectRowCTService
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
                Header = StiLocalization.Get("MainMenu", "menuSelectRow").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.SelectRow().ToImage()
            };
            menuItem.Click += ButtonSelectRow_Click;

            return menuItem;
        }

        private void ButtonSelectRow_Click(object sender, RoutedEventArgs e)
        {
            var components = this.designer.SelectedComponentsOnPage;
            var rowsStack = new Stack<int>();
            for (var index = 0; index < components.Count; index++)
            {
                var rowIndex = this.table.Components.IndexOf(components[index]);
                // The flat index divided by ColumnCount is the row: with 3 columns, index 5 is row
                // 1.
                rowsStack.Push(rowIndex / this.table.ColumnCount);
            }

            // startRow collects the largest row and endRow the smallest; an empty selection makes
            // Pop throw.
            int startRow = rowsStack.Pop();
            int endRow = startRow;
            while (rowsStack.Count > 0)
            {
                var index = rowsStack.Pop();
                if (startRow < index)
                    startRow = index;
                if (endRow > index)
                    endRow = index;
            }

            // Cells are stored row by row, so the rows from endRow to startRow form one contiguous
            // run of Components, and a single counter walks it: with 3 columns and rows 1 to 2,
            // indices 3 through 8 are selected.
            int sourceIndex = endRow * this.table.ColumnCount;
            for (var indexRow = endRow; indexRow < startRow + 1; indexRow++)
            {
                for (var indexColumn = 0; indexColumn < this.table.ColumnCount; indexColumn++)
                {
                    this.table.Components[sourceIndex].Select();
                    sourceIndex++;
                }
            }

            this.designer.Refresh();
        }
        #endregion
    }
}
