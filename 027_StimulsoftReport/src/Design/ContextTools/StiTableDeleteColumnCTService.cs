/*
 * Adds the "Delete column" item to the table submenu and, on click, removes the columns spanned by
 * the selected cells. The click handler turns each selected cell's flat index into a column index
 * and takes the smallest and largest. It passes both to StiTable.DeleteColumns, using the table
 * recorded when the menu was built.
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
	public class StiTableDeleteColumnCTService : StiCTService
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
                return 94;
            }
        }
        #endregion

        #region Methods.override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiTableDeleteColumnCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.
                FirstOrDefault(c => c.GetType() == typeof(StiTableDeleteColumnCTService)) as StiTableDeleteColumnCTService;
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
			this.table = parent;
			
			StiButtonItemX btDeleteColumn = new StiButtonItemX();
			btDeleteColumn.Text = StiLocalization.Get("MainMenu" , "menuDeleteColumn");
			btDeleteColumn.Image = StiReportDesignImages.Actions.DeleteColumn();
			// Disabled when the table has a single column, so the last column cannot be removed
			// from here.
			btDeleteColumn.Enabled = this.table.ColumnCount > 1;

			btDeleteColumn.Click += DeleteColumn_Click;

			menuItem.SubItems.Add(btDeleteColumn);
		}
		#endregion

		#region Handlers
		private void DeleteColumn_Click(object sender, EventArgs e)
		{
			// The undo point is recorded before the table changes.
			Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteColumn"), true);
			StiComponentsCollection components = Designer.SelectedComponentsOnPage;
            var stack = new Stack<int>();
			for (int index = 0; index < components.Count; index++)
			{
				
                int i = this.table.Components.IndexOf(components[index]);
				int y = i / this.table.ColumnCount;
                // The column index is what remains after removing whole rows: with ColumnCount 5,
                // flat index 12 gives row 2 and column 2.
                stack.Push(i - y * this.table.ColumnCount);
			}

            // Pop needs at least one entry; StiTableCTService builds the menu only for a non-empty
            // selection. Selecting columns 3, 1 and 2 yields indexMin 1 and indexMax 3.
            int indexMax = stack.Pop();
            int indexMin = indexMax;
		    while (stack.Count > 0)
            {
                int i = stack.Pop();
                if(indexMax < i)
                    indexMax = i;
                if(indexMin > i)
                    indexMin = i;
            }

		    this.table.DeleteColumns(indexMin, indexMax);
			Designer.Refresh();
		}
		#endregion
	}
}
