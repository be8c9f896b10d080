/*
 * Provides the insert-column-to-left command of the table submenu; the item is always enabled. On
 * click, the handler collects the column of every selected cell. For a joined cell it also
 * collects the column of the cell's first joined component. It then inserts a column to the left
 * of the leftmost of these columns and refreshes the designer.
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
    public class StiWpfTableInsertColumnToLeftCTService : StiWpfCTService
    {
        /// <summary>
        /// Table captured when the item is built; the click handler inserts into it.
        /// </summary>
        private StiTable table;

        public override StiPageType PageType => StiPageType.Dashboard;

        public override string GroupCategory => "object";

        public override int Position => 36;

        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfTableInsertColumnToLeftCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableInsertColumnToLeftCTService)) as StiWpfTableInsertColumnToLeftCTService;
        }

        /// <summary>
        /// Builds nothing on its own; the overload that takes the table makes the item.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            return null;
        }

        public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;
            
            StiMenuItem mi = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertColumnToLeft").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.InsertColumnToLeft().ToImage()
            };

            mi.Click += miInsertColumnToLeft_Click;
            return mi;
        }

        private void miInsertColumnToLeft_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToLeft"));

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            Stack<int> cells = new Stack<int>();

            for (int index = 0; index < comps.Count; index++)
            {
                StiComponent comp = comps[index];
                // Every selected component is cast to IStiTableCell, so a non-cell in the
                // selection at click time throws InvalidCastException here.
                if (((IStiTableCell)comp).Join)
                {
                    int posFrom = ((StiContainer)table).Components.IndexOf(comp);
                    int line = posFrom / table.ColumnCount;
                    cells.Push(posFrom - line * table.ColumnCount);

                    // A joined cell also contributes the column of its first joined component;
                    // whichever of the two is smaller can become the insert position.
                    posFrom = ((StiContainer)table).Components.IndexOf(((IStiTableCell)comp).GetJoinComponentByIndex(0));
                    line = posFrom / table.ColumnCount;
                    cells.Push(posFrom - line * table.ColumnCount);
                }
                else
                {
                    int posFrom = ((StiContainer)table).Components.IndexOf(comp);
                    int line = posFrom / table.ColumnCount;
                    cells.Push(posFrom - line * table.ColumnCount);
                }
            }
            // Only the minimum is kept; Pop throws if nothing was selected.
            int fromPos = cells.Pop();
            while (cells.Count > 0)
            {
                int index = cells.Pop();
                if (fromPos > index) fromPos = index;
            }

            // With selected cells in columns 3 and 1, the new column is inserted left of column 1.
            table.InsertColumnToLeft(fromPos);
            designer.Refresh();
        }
    }
}
