/*
 * Adds an insert-row-above context-menu entry for a table; clicking it inserts a row above the
 * topmost row that the selection reaches. The click handler reads the designer and table that
 * CreateMenuItem stored and records an undo point. It then turns each selected cell into a row
 * number and passes the smallest to InsertRowAbove before refreshing the designer.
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
    public sealed class StiTableInsertRowAboveCTService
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
                Header = StiLocalization.Get("MainMenu", "menuInsertRowAbove").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertRowAbove().ToImage()
            };
            menuItem.Click += ButtonInsertRowAbove_Click;

            return menuItem;
        }

        private void ButtonInsertRowAbove_Click(object sender, RoutedEventArgs e)
        {
            this.designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowAbove"), true);

            var components = this.designer.SelectedComponentsOnPage;
            var rowsStack = new Stack<int>();
            for (var index = 0; index < components.Count; index++)
            {
                var component = components[index];

                // For a joined cell, the row comes from its first joined component rather than
                // from the cell itself.
                if ((component as IStiTableCell)?.Join == true)
                {
                    var componentIndex = this.table.Components.IndexOf(((IStiTableCell)component).GetJoinComponentByIndex(0));
                    // The row is the flat index divided by ColumnCount with integer division: with
                    // 3 columns, index 7 gives row 2.
                    rowsStack.Push(componentIndex / this.table.ColumnCount);
                }
                else
                {
                    var componentIndex = this.table.Components.IndexOf(component);
                    rowsStack.Push(componentIndex / this.table.ColumnCount);
                }
            }

            // An empty selection makes Pop throw InvalidOperationException; otherwise the smallest
            // row wins, so rows 2, 0 and 1 give 0.
            var rowIndex = rowsStack.Pop();
            while (rowsStack.Count > 0)
            {
                var index = rowsStack.Pop();
                if (rowIndex > index)
                    rowIndex = index;
            }

            this.table.InsertRowAbove(rowIndex);

            this.designer.Refresh();
        }

        #endregion
    }
}
