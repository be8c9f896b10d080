/*
 * Adds the "Insert column to left" item to the table submenu and, on click, inserts a column
 * before the leftmost column touched by the selection. The handler converts each selected cell's
 * flat index into a column. For a joined cell it also records the column of the component that
 * GetJoinComponentByIndex(0) returns. The smallest column found goes to
 * StiTable.InsertColumnToLeft.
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
	public class StiTableInsertColumnToLeftCTService : StiCTService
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
                return 91;
            }
        }
        #endregion

        #region Methods.override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiTableInsertColumnToLeftCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.
                FirstOrDefault(c => c.GetType() == typeof(StiTableInsertColumnToLeftCTService)) as StiTableInsertColumnToLeftCTService;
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
			
			StiButtonItemX btInsertColumnToLeft = new StiButtonItemX();
			// BeginGroup separates the column items from the join item added before them.
			btInsertColumnToLeft.BeginGroup = true;
			btInsertColumnToLeft.Text = StiLocalization.Get("MainMenu", "menuInsertColumnToLeft");
			btInsertColumnToLeft.Image = StiReportDesignImages.Actions.InsertColumnToLeft();

			btInsertColumnToLeft.Click += InsertColumnToLeft_Click;

			menuItem.SubItems.Add(btInsertColumnToLeft);
		}
		#endregion

		#region Handlers
		private void InsertColumnToLeft_Click(object sender, EventArgs e)
		{
			Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToLeft"), true);
			StiComponentsCollection components = Designer.SelectedComponentsOnPage;
            var stack = new Stack<int>();

			for (int index = 0; index < components.Count; index++)
			{
				StiComponent comp = components[index];
				// The cast assumes every selected component is a table cell, which
				// StiTableCTService checks before building the menu.
				if (((IStiTableCell)comp).Join)
				{
					int i = this.table.Components.IndexOf(comp);
					int y = i / this.table.ColumnCount;
                    stack.Push(i - y * this.table.ColumnCount);

					// For a joined cell, the column of its first joined component is pushed as
					// well, so that column can become the insertion point.
					i = this.table.Components.IndexOf(((IStiTableCell)comp).GetJoinComponentByIndex(0));
					y = i / this.table.ColumnCount;
                    stack.Push(i - y * this.table.ColumnCount);
				}
				else
				{
					int i = this.table.Components.IndexOf(comp);
					int y = i / this.table.ColumnCount;
                    stack.Push(i - y * this.table.ColumnCount);
				}
			}

			// Despite its name, indexMax keeps the smallest column: pushed columns 3, 1 and 2
			// leave 1, so the new column goes to the left of column 1.
			int indexMax = stack.Pop();
		    while (stack.Count > 0)
            {
                int i = stack.Pop();
                if (indexMax > i)
                    indexMax = i;
            }

		    this.table.InsertColumnToLeft(indexMax);
			Designer.Refresh();
		}
		#endregion
	}
}
