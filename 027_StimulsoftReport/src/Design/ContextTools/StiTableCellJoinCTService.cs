/*
 * Adds the "Join cells" item to the table submenu and toggles joining for the selected cells. The
 * CreateMenuItem overload called by StiTableCTService records Designer, the table and whether the
 * item starts checked. JoinCells_Click reads that state to either join or unjoin. Joining maps
 * each selected cell's flat index in the table's component list to a column and row and sets Join
 * on one cell.
 */
using System;
using System.Linq;
using System.Windows.Forms;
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
	public class StiTableCellJoinCTService : StiCTService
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

        #region Fields
        /// <summary>
        /// Copy of the join flag shown as the item's checked state; the click handler uses it to
        /// pick joining or unjoining.
        /// </summary>
        private bool itemChecked = false;
		private StiTable table;
		#endregion

        #region Methods.override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiTableCellJoinCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.
                FirstOrDefault(c => c.GetType() == typeof(StiTableCellJoinCTService)) as StiTableCellJoinCTService;
        }

        /// <summary>
        /// Empty; the item is built only through the overload below.
        /// </summary>
        public override void CreateMenuItem(StiDesignerControl designer)
		{
		}
        #endregion

		#region Methods
        public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent, bool join)
		{
            this.Designer = designer;
			this.table = parent;
            
			StiButtonItemX btJoinCells = new StiButtonItemX();			
			btJoinCells.BeginGroup = true;
			btJoinCells.Text = StiLocalization.Get("MainMenu", "menuJoinCells");
			btJoinCells.Image = StiReportDesignImages.Actions.JoinCells();

            // A lone cell that is not itself joined has nothing to join, so the item is disabled
            // and gets no click handler; a lone joined cell keeps it enabled.
            if (designer.SelectedComponentsOnPage.Count == 1 && !((IStiTableCell)designer.SelectedComponentsOnPage[0]).Join)
            {
                btJoinCells.Enabled = false;
            }
            else
            {
                btJoinCells.Enabled = true;
                btJoinCells.Checked = this.itemChecked = join;
                btJoinCells.Click += JoinCells_Click;
            }
            
			menuItem.SubItems.Add(btJoinCells);
		}


        private void CreateJoin()
        {
            StiComponentsCollection components = this.Designer.SelectedComponentsOnPage;

            //Transform indexes to table coordinates
            int[] indexesX = new int[components.Count];
            int[] indexesY = new int[components.Count];

		    for (int index = 0; index < components.Count; index++)
            {
                // Cells are stored row by row, so with ColumnCount 4 the flat index 9 gives row 9
                // / 4 = 2 and column 9 - 2 * 4 = 1.
                int i = this.table.Components.IndexOf(components[index]);
                indexesY[index] = i / this.table.ColumnCount;
                indexesX[index] = i - (indexesY[index] * this.table.ColumnCount);
            }

            //Find the greatest column and row, then join cells
            int indexX = indexesX[0];
            int indexY = indexesY[0];
		    for (int index = 1; index < indexesX.Length; index++)
            {
                if (indexX < indexesX[index]) indexX = indexesX[index];
                if (indexY < indexesY[index]) indexY = indexesY[index];
            }

            // Picks the largest column and largest row found, e.g. cells 0, 1, 3 and 4 of a
            // 3-column table give column 1, row 1, index 4.
            IStiTableCell firstCell = this.table.Components[indexY * this.table.ColumnCount + indexX] as IStiTableCell;
            firstCell.Join = true;
        }
        #endregion

		#region Handlers
		private void JoinCells_Click(object sender, EventArgs e)
		{
			Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuJoinCells"), true);

			if (!this.itemChecked)
			{
                CreateJoin();
			}
			else
			{
				// Unjoining walks SelectedObjects, not SelectedComponentsOnPage, and clears Join
				// on every table cell there.
				foreach (object component in Designer.SelectedObjects)
				{
					if (component is IStiTableCell)
					{
						IStiTableCell cell = (IStiTableCell)component;
						cell.Join = false;						
					}
				}
			}

			Designer.Refresh();
			// The table reference is dropped after each click; the next CreateMenuItem call sets
			// it again.
			this.table = null;
		}
		#endregion
	}
}
