/*
 * Provides the delete-row command of the table submenu, enabled only while the table has more than
 * one row. On click, the handler turns each selected cell into its row index and takes the lowest
 * and highest of them. It shrinks the header or footer row count by the rows of that span it
 * covers. Then it deletes the span and refreshes the components the table returns.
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
    public class StiWpfTableDeleteRowCTService : StiWpfCTService
    {
        #region Fields
        /// <summary>
        /// Table the item was built for; set by CreateMenuItem and read by the click handler.
        /// </summary>
        private StiTable table;
        #endregion

        #region Properties
        public override StiPageType PageType => StiPageType.Dashboard;

        public override string GroupCategory => "object";

        public override int Position => 41;
        #endregion

        public override Type GetInterfaceType()
        {
            return null;
        }

        #region Methods.static
        public static StiWpfTableDeleteRowCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableDeleteRowCTService)) as StiWpfTableDeleteRowCTService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds no item from the designer alone; the overload taking the table makes the entry.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            return null;
        }

        public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;
            
            // Disabled at a single row, so the last row cannot be deleted.
            StiMenuItem mi = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuDeleteRow").Replace("&", "_"),
                IsEnabled = table.RowCount > 1, 
                Icon = StiDesignerWpfImages.Actions.DeleteRow().ToImage()
            };
            mi.Click += miDeleteRow_Click;

            return mi;
        }

        private void miDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteRow"));

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            Stack<int> cells = new Stack<int>();
            for (int index = 0; index < comps.Count; index++)
            {
                int posFrom = ((StiContainer)table).Components.IndexOf(comps[index]);
                // Cells are stored row by row, so integer division gives the row: with 3 columns,
                // index 7 is row 2.
                cells.Push(posFrom / table.ColumnCount);
            }
            // The first popped row seeds both bounds; Pop throws on an empty stack, so something
            // must be selected.
            int backPos = cells.Pop();
            int fromPos = backPos;
            while (cells.Count > 0)
            {
                int index = cells.Pop();
                if (backPos < index) backPos = index;
                if (fromPos > index) fromPos = index;
            }
            // Header and footer counts are adjusted before DeleteRows, while RowCount still has
            // its old value. With 2 header rows, deleting rows 1 to 2 lowers the count by Min(2,
            // 1) - 1 + 1 = 1, and deleting rows 0 to 1 lowers it by 2.
            if (table.HeaderRowsCount > 0 && fromPos <= (table.HeaderRowsCount - 1) && backPos <= table.HeaderRowsCount)
            {
                table.HeaderRowsCount -= (Math.Min(backPos, table.HeaderRowsCount - 1) - fromPos + 1);
            }
            else if (table.FooterRowsCount > 0 && fromPos >= table.RowCount - table.FooterRowsCount && backPos < table.RowCount)
            {
                // Reached only when no header change was made and the span starts inside the
                // footer: with 6 rows and 2 footer rows, deleting row 5 leaves 1 footer row.
                table.FooterRowsCount -= (backPos - fromPos + 1);
            }
            // The whole span from fromPos to backPos is passed, including rows in between that had
            // no selected cell.
            var deletedComps = table.DeleteRows(fromPos, backPos);
            if (deletedComps != null)
            {
                designer.ComponentsToUpdate = deletedComps;
                designer.Refresh();
            }
        }
        #endregion
    }
}
