/*
 * Adds an insert-column-to-the-left entry to a table's context menu; clicking it inserts one
 * column left of the leftmost column that the current selection touches. CreateMenuItem must run
 * first, because it stores the designer and table in fields that the click handler reads. The
 * handler saves an undo point and maps each selected cell's position in the table's flat,
 * row-major Components list to a column number. It then takes the smallest column, inserts there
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.ContextTools
{
    public sealed class StiTableInsertColumnToLeftCTService
    {
        #region Methods

        /// <summary>
        /// Every CreateMenuItem call overwrites both fields, so an instance acts only on the table
        /// it was last built for.
        /// </summary>
        private StiDesignerControl designer;

        private StiTable table;

        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;

            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertColumnToLeft").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertColumnToLeft().ToImage()
            };
            menuItem.Click += ButtonInsertColumnToLeft_Click;

            return menuItem;
        }

        private void ButtonInsertColumnToLeft_Click(object sender, RoutedEventArgs e)
        {
            // The undo point is saved before the table changes, so undo returns to the layout
            // without the new column.
            this.designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToLeft"), true);

            var components = this.designer.SelectedComponentsOnPage;
            var columnsStack = new Stack<int>();
            for (var index = 0; index < components.Count; index++)
            {
                var component = components[index];

                if ((component as IStiTableCell)?.Join == true)
                {
                    // The column is the flat index minus the whole rows before it: with 4 columns,
                    // index 9 is row 2 and column 9 - 8 = 1.
                    var componentIndex = this.table.Components.IndexOf(component);
                    var actualRowIndex = componentIndex / this.table.ColumnCount;
                    columnsStack.Push(componentIndex - (actualRowIndex * this.table.ColumnCount));

                    // A joined cell also pushes the column of its first joined component, so the
                    // minimum below can pick that column when it lies further left.
                    componentIndex = this.table.Components.IndexOf(((IStiTableCell)component).GetJoinComponentByIndex(0));
                    actualRowIndex = componentIndex / this.table.ColumnCount;
                    columnsStack.Push(componentIndex - (actualRowIndex * this.table.ColumnCount));
                }
                else
                {
                    var componentIndex = this.table.Components.IndexOf(component);
                    var actualRowIndex = componentIndex / this.table.ColumnCount;
                    columnsStack.Push(componentIndex - (actualRowIndex * this.table.ColumnCount));
                }
            }

            // Pop throws InvalidOperationException when nothing is selected; otherwise the loop
            // keeps the smallest column, so columns 3, 1 and 2 give 1.
            var columnIndex = columnsStack.Pop();
            while (columnsStack.Count > 0)
            {
                var index = columnsStack.Pop();
                if (columnIndex > index)
                    columnIndex = index;
            }

            this.table.InsertColumnToLeft(columnIndex);

            this.designer.Refresh();
        }

        #endregion
    }
}
