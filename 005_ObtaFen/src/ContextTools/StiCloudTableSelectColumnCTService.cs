/*
 * Builds a context-menu item that grows the current selection to whole table columns.
 * CreateMenuItem keeps the designer and the table in fields and hooks up the click handler. The
 * handler turns each selected cell into its column number and finds the leftmost and rightmost of
 * these. It then selects every cell in that column range across all rows and redraws. No undo step
 * is recorded here, because only the selection changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using Stimulsoft.Report.Components.Table;
using System.Linq;

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// Contains methods for the contextual service for selecting
    /// column of the table component.
    /// </summary>
    public sealed class StiCloudTableSelectColumnCTService
    {
        #region Fields
        /// <summary>
        /// Stimulsoft.Report.Wpf.StiDesignerControl.
        /// </summary>
        private StiDesignerControl designer;

        /// <summary>
        /// StiTable component.
        /// </summary>
        private StiTable table;
        #endregion

        #region Methods
        /// <summary>
        /// Creates a cloud menu item.
        /// </summary>
        /// <param name="designer">Stimulsoft.Report.Wpf.StiDesignerControl.</param>
        /// <param name="parent">StiTable component.</param>
        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent)
        {
            // Kept for the click handler, which needs both; a new call replaces them.
            this.designer = designer;
            this.table = parent;

            // '&' becomes '_' so the WPF menu shows the localized access key.
            var menuButton = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuSelectColumn").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.SelectColumn().ToDesignerImage()
            };
            menuButton.Click += ButtonSelectColumn_Click;
            return menuButton;
        }

        /// <summary>
        /// Handles the 'Click' event of the menu button for selecting column.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void ButtonSelectColumn_Click(object sender, RoutedEventArgs e)
        {
            var selectedComps = designer.SelectedComponentsOnPage;
            var stack = new Stack<int>();
            for (int i = 0; i < selectedComps.Count; i++)
            {
                int index = table.Components.IndexOf(selectedComps[i]);
                int column = index / table.ColumnCount;
                // index minus row times ColumnCount is the remainder, which is the column. With 4
                // columns, index 10 is row 2, so its column is 10 - 8 = 2.
                stack.Push(index - (column * table.ColumnCount));
            }
            // Pop throws if nothing is selected. After the loop, colIndex holds the rightmost
            // column and startColIndex the leftmost.
            int colIndex = stack.Pop();
            int startColIndex = colIndex;
            while (stack.Count > 0)
            {
                int curColIndex = stack.Pop();
                if (colIndex < curColIndex) colIndex = curColIndex;
                if (startColIndex > curColIndex) startColIndex = curColIndex;
            }

            // Walks the inclusive range startColIndex..colIndex in every row, taking the cell at
            // row * ColumnCount + col. With 4 columns, 3 rows and columns 1 to 2, cells 1, 2, 5,
            // 6, 9 and 10 are selected.
            for (int row = 0; row < table.RowCount; row++)
            {
                for (int col = startColIndex; col < colIndex + 1; col++)
                {
                    table.Components[row * table.ColumnCount + col].Select();
                }
            }
            // Redraws the designer so the widened selection appears.
            this.designer.Refresh();
        }
        #endregion
    }
}
