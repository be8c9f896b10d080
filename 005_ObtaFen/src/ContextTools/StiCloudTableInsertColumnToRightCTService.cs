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

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// Contains methods for the contextual service for inserting 
    /// column to the right of the table component.
    /// </summary>
    public sealed class StiCloudTableInsertColumnToRightCTService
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
            // The designer and table are stored for the click handler, so each created item acts
            // on the last table passed in.
            this.designer = designer;
            this.table = parent;

            var menuButton = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertColumnToRight").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertColumnToRight().ToDesignerImage()
            };
            menuButton.Click += ButtonInsertColumnToRight_Click;
            return menuButton;
        }

        /// <summary>
        /// Handles the 'Click' event of the menu button for inserting column to the right.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void ButtonInsertColumnToRight_Click(object sender, RoutedEventArgs e)
        {
            // The undo point is saved before the table changes, so one undo restores the layout
            // from before the insert.
            this.designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToRight"), true);
            var selectedComps = designer.SelectedComponentsOnPage;
            var stack = new Stack<int>();
            for (int i = 0; i < selectedComps.Count; i++)
            {
                int index = table.Components.IndexOf(selectedComps[i]);
                // Despite its name this is the row number; cells are stored row by row, so index 7
                // in a 3-column table is row 2, column 1.
                int column = index / table.ColumnCount;
                stack.Push(index - (column * table.ColumnCount));
            }
            // Pop throws on an empty stack, so at least one component must be selected when the
            // item is clicked.
            int colIndex = stack.Pop();
            while (stack.Count > 0)
            {
                int curColIndex = stack.Pop();
                if (colIndex < curColIndex)
                {
                    colIndex = curColIndex;
                }
            }
            // The new column goes to the right of the rightmost selected column; for selected
            // columns 0 and 2 it goes after column 2.
            table.InsertColumnToRight(colIndex);
            this.designer.Refresh();
        }
        #endregion
    }
}
