/*
 * Builds a context-menu item that inserts a table row above the selected cells. CreateMenuItem
 * stores the designer and the table in fields and wires up the click handler, which reads both
 * later. The handler records an undo step and turns each selected cell into its row number. It
 * keeps the smallest row, asks the table to insert a row above it, and then redraws the designer.
 * CreateMenuItem must run before any click, because the handler relies on the stored fields.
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
    /// Contains methods for the contextual service for inserting 
    /// row above the table component.
    /// </summary>
    public sealed class StiCloudTableInsertRowAboveCTService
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
            // Kept for the click handler; calling CreateMenuItem again on the same instance
            // replaces both.
            this.designer = designer;
            this.table = parent;

            // The localized text marks its access key with '&', but WPF menus use '_', so the
            // character is swapped before the text becomes the header.
            var menuButton = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertRowAbove").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertRowAbove().ToDesignerImage()
            };
            menuButton.Click += ButtonInsertRowAbove_Click;
            return menuButton;
        }

        /// <summary>
        /// Handles the 'Click' event of the menu button for inserting row above.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void ButtonInsertRowAbove_Click(object sender, RoutedEventArgs e)
        {
            // The undo snapshot is taken before the table changes, so an undo brings back the
            // layout from before the insert.
            this.designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowAbove"), true);
            var selectedComps = designer.SelectedComponentsOnPage;
            var stack = new Stack<int>();
            for (int i = 0; i < selectedComps.Count; i++)
            {
                var component = selectedComps[i];
                // Every selected component is cast to IStiTableCell, so the selection must hold
                // only table cells. A joined cell is located through its first joined component,
                // whose position gives the row where the merged cell starts.
                if (((IStiTableCell)component).Join)
                {
                    int index = table.Components.IndexOf(((IStiTableCell)component).GetJoinComponentByIndex(0));
                    // Components is laid out row by row, so integer division by ColumnCount gives
                    // the row. With 4 columns, index 9 lands in row 9 / 4 = 2.
                    stack.Push(index / table.ColumnCount);
                }
                else
                {
                    int index = table.Components.IndexOf(component);
                    stack.Push(index / table.ColumnCount);
                }
            }
            // Pop throws on an empty stack, so at least one cell must be selected. The loop keeps
            // the smallest row so the new row goes above the topmost selection; for example, rows
            // 3, 1 and 2 give 1.
            int rowIndex = stack.Pop();
            while (stack.Count > 0)
            {
                int curRowIndex = stack.Pop();
                if (rowIndex > curRowIndex)
                {
                    rowIndex = curRowIndex;
                }
            }
            table.InsertRowAbove(rowIndex);
            this.designer.Refresh();
        }
        #endregion
    }
}
