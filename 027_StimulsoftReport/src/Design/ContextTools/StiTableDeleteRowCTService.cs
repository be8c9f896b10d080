/*
 * Adds the "Delete row" item to the table submenu and, on click, removes the rows spanned by the
 * selected cells. The handler derives each selected cell's row from its flat index and takes the
 * smallest and largest row. When that range lies inside the header or footer rows, it shrinks the
 * header or footer row count. It then calls StiTable.DeleteRows with the same bounds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.ContextTools
{
	public class StiTableDeleteRowCTService : StiCTService
	{
        #region Properties.override
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Dictionary;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "object";
            }
        }

        public override int Position
        {
            get
            {
                return 98;
            }
        }
        #endregion

        #region Methods.override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiTableDeleteRowCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.
                FirstOrDefault(c => c.GetType() == typeof(StiTableDeleteRowCTService)) as StiTableDeleteRowCTService;
        }

        /// <summary>
        /// Empty; the item is built only through the overload that receives the parent item and
        /// table.
        /// </summary>
        public override void CreateMenuItem(StiDesignerControl designer)
		{
		}
        #endregion

		#region Fields
		private StiTable table;
		#endregion

		#region Methods
        public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent)
		{
			this.Designer = designer;
			table = parent;
			
			StiButtonItemX btDeleteRow = new StiButtonItemX();
			btDeleteRow.Text = StiLocalization.Get("MainMenu", "menuDeleteRow");
			btDeleteRow.Image = StiReportDesignImages.Actions.DeleteRow();
			// Disabled when the table has only one row.
			btDeleteRow.Enabled = this.table.RowCount > 1;

			btDeleteRow.Click += DeleteRow_Click;

			menuItem.SubItems.Add(btDeleteRow);
		}
		#endregion
		
		#region Handlers
		private void DeleteRow_Click(object sender, EventArgs e)
		{
			Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteRow"), true);
			StiComponentsCollection components = Designer.SelectedComponentsOnPage;

            var stack = new Stack<int>();

			for (int index = 0; index < components.Count; index++)
			{
				int i = this.table.Components.IndexOf(components[index]);
                // The row is the flat index divided by ColumnCount, e.g. index 13 in a 4-column
                // table is row 3.
                stack.Push(i / this.table.ColumnCount);
			}

			// Same min/max scan as for columns: rows 4, 2 and 3 give indexMin 2 and indexMax 4.
			int indexMax = stack.Pop();
            int indexMin = indexMax;
            while (stack.Count > 0)
            {
                int i = stack.Pop();
                if (indexMax < i)
                    indexMax = i;
                if (indexMin > i)
                    indexMin = i;
            }

            // If the deleted range lies in the header rows, the header count shrinks by the number
            // of header rows removed. For example, with 3 header rows, deleting rows 0–1 leaves 1 header
            // row. This condition also accepts indexMax equal to HeaderRowsCount, one row past the
            // header.
            if (table.HeaderRowsCount > 0
                && indexMin <= table.HeaderRowsCount - 1
                && indexMax <= table.HeaderRowsCount)
            {
                table.HeaderRowsCount -= Math.Min(indexMax, table.HeaderRowsCount - 1) - indexMin + 1;
            }
            else if (table.FooterRowsCount > 0
                    && indexMin >= table.RowCount - table.FooterRowsCount
                    && indexMax < table.RowCount)
            {
                // Footer rows are the last FooterRowsCount rows; with RowCount 10 and 2 footer
                // rows, deleting rows 8 to 9 subtracts 2 and leaves none. Only reached when the
                // header branch did not apply.
                table.FooterRowsCount -= indexMax - indexMin + 1;
            }

            // Header and footer counts are adjusted first, while RowCount still reflects the table
            // before deletion, which the footer test depends on.
            this.table.DeleteRows(indexMin, indexMax);
			Designer.Refresh();
		}
		#endregion
	}
}
