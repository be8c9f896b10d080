/*
 * Builds a context-menu item that grows the current selection to whole table rows. CreateMenuItem
 * stores the designer and the table and attaches the click handler that uses them. On click, each
 * selected cell is reduced to its row number, and the topmost and bottom-most rows are found.
 * Every cell of each row in that range is then selected, and the designer redraws. The handler
 * changes only the selection and saves no undo step.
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
    /// table component row.
    /// </summary>
    public sealed class StiCloudTableSelectRowCTService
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
            // Both are read later by the click handler and replaced on every call.
            this.designer = designer;
            this.table = parent;

            // The localized '&' access-key marker is turned into WPF's '_'.
            var menuButton = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuSelectRow").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.SelectRow().ToDesignerImage()
            };
            menuButton.Click += ButtonSelectRow_Click;
            return menuButton;
        }

        /// <summary>
        /// Handles the 'Click' event of the menu button for selecting table component row.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void ButtonSelectRow_Click(object sender, RoutedEventArgs e)
        {
            var selectedComps = designer.SelectedComponentsOnPage;
            var stack = new Stack<int>();
            for (int i = 0; i < selectedComps.Count; i++)
            {
                int index = table.Components.IndexOf(selectedComps[i]);
                // The row comes from integer division by ColumnCount: with 3 columns, index 7 is
                // in row 2.
                stack.Push(index / table.ColumnCount);
            }
            // Pop fails on an empty selection. The loop leaves rowIndex as the bottom row and
            // startRowIndex as the top row.
            int rowIndex = stack.Pop();
            int startRowIndex = rowIndex;
            while (stack.Count > 0)
            {
                int curRowIndex = stack.Pop();
                if (rowIndex < curRowIndex) rowIndex = curRowIndex;
                if (startRowIndex > curRowIndex) startRowIndex = curRowIndex;
            }

            // Whole rows sit next to each other in the row-major list, so one counter that starts
            // at the first cell of the top row walks through every cell of rows
            // startRowIndex..rowIndex. With 3 columns and rows 1 to 2, it selects indices 3
            // through 8.
            int index1 = startRowIndex * table.ColumnCount;
            for (int row = startRowIndex; row < rowIndex + 1; row++)
            {
                for (int col = 0; col < table.ColumnCount; col++)
                {
                    table.Components[index1].Select();
                    ++index1;
                }
            }
            // Redraws so the selected rows show.
            this.designer.Refresh();
        }
        #endregion
    }
}
