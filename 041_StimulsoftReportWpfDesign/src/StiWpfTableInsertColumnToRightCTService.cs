/*
 * Provides the insert-column-to-right command of the table submenu; the item is always enabled. On
 * click, the handler finds the column of each selected cell, keeps the rightmost one, and asks the
 * stored table to insert a column to its right. It then refreshes the designer. Unlike the left
 * insert, joined cells contribute only their own position.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableInsertColumnToRightCTService : StiWpfCTService
    {
        /// <summary>
        /// Table captured when the item is built; the click handler inserts into it.
        /// </summary>
        private StiTable table;

        public override StiPageType PageType => StiPageType.Dashboard;

        public override string GroupCategory => "object";

        public override int Position => 37;

        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfTableInsertColumnToRightCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableInsertColumnToRightCTService)) as StiWpfTableInsertColumnToRightCTService;
        }

        /// <summary>
        /// Builds nothing from the designer alone; the overload that takes the table makes the
        /// item.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            return null;
        }

        public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;

            var mi = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertColumnToRight").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertColumnToRight().ToImage()
            };

            mi.Click += miInsertColumnToRight_Click;

            return mi;
        }

        private void miInsertColumnToRight_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToRight"));

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            Stack<int> cells = new Stack<int>();
            for (int index = 0; index < comps.Count; index++)
            {
                int posFrom = ((StiContainer)table).Components.IndexOf(comps[index]);
                // Column from the row-major index: with 5 columns, indices 7 and 13 give columns 2
                // and 3.
                int line = posFrom / table.ColumnCount;
                cells.Push(posFrom - line * table.ColumnCount);
            }
            // Keeps the maximum, so for those two cells the new column goes right of column 3; Pop
            // needs at least one selected component.
            int fromPos = cells.Pop();
            while (cells.Count > 0)
            {
                int index = cells.Pop();
                if (fromPos < index) fromPos = index;
            }

            table.InsertColumnToRight(fromPos);
            designer.Refresh();
        }
    }
}
