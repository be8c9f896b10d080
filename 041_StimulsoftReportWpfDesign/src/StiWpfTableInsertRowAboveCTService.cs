/*
 * Provides the insert-row-above command of the table submenu; the item is always enabled. On
 * click, the handler maps each selected cell to a row. For joined cells it uses the row of the
 * first joined component. It keeps the topmost row and inserts a new row above it before
 * refreshing the designer.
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
    public class StiWpfTableInsertRowAboveCTService : StiWpfCTService
    {
        /// <summary>
        /// Table captured when the item is built; the click handler inserts into it.
        /// </summary>
        private StiTable table;

        public override StiPageType PageType => StiPageType.Dashboard;

        public override string GroupCategory => "object";

        public override int Position => 38;

        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfTableInsertRowAboveCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableInsertRowAboveCTService)) as StiWpfTableInsertRowAboveCTService;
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

            StiMenuItem mi = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuInsertRowAbove").Replace("&", "_"), 
                Icon = StiDesignerWpfImages.Actions.InsertRowAbove().ToImage()
            };

            mi.Click += miInsertRowAbove_Click;

            return mi;
        }

        private void miInsertRowAbove_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowAbove"));

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            Stack<int> cells = new Stack<int>();
            for (int index = 0; index < comps.Count; index++)
            {
                var comp = comps[index];
                // Casts every selected component to IStiTableCell, so a non-cell in the selection
                // throws here.
                if (((IStiTableCell)comp).Join)
                {
                    // For a joined cell only the first joined component's row is used, not the row
                    // of the cell itself.
                    int posFrom = ((StiContainer)table).Components.IndexOf(((IStiTableCell)comp).GetJoinComponentByIndex(0));
                    // Row by integer division of the row-major index: with 3 columns, index 7 is
                    // row 2.
                    cells.Push(posFrom / table.ColumnCount);
                }
                else
                {
                    int posFrom = ((StiContainer)table).Components.IndexOf(comp);
                    cells.Push(posFrom / table.ColumnCount);
                }
            }
            // The smallest row wins; Pop throws on an empty selection.
            int fromPos = cells.Pop();
            while (cells.Count > 0)
            {
                int index = cells.Pop();
                if (fromPos > index) fromPos = index;
            }

            // With selected rows 4 and 2, the new row is placed above row 2.
            table.InsertRowAbove(fromPos);
            designer.Refresh();
        }
    }
}
