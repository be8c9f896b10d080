/*
 * Adds a "Table" submenu to the designer's context menu when every selected component is a table
 * cell and the first one belongs to a StiTable. CreateMenuItem scans the selection once to learn
 * whether any cell is merged and which cell types occur. It then hands the shared btTable item,
 * the table and the merge flag to the join, column and row services, each of which appends its own
 * items. It finishes with four convert items whose Tag carries the target cell type. Convert_Click
 * reads that Tag and applies it to every selected cell, relying on Designer having been set here.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.Table;

namespace Stimulsoft.Report.Design.ContextTools
{
	public class StiTableCTService : StiCTService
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
                return 90;
            }
        }
        #endregion

        #region Methods.override
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Looks up the registered instance in StiDesignerOptions.ContextMenu by exact runtime
        /// type; returns null when none is registered.
        /// </summary>
        public static StiTableCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.
                FirstOrDefault(c => c.GetType() == typeof(StiTableCTService)) as StiTableCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            // No table menu is built when Report.IsPageDesigner is set.
            if (designer.Report.IsPageDesigner) return;

            StiComponentsCollection selectedComponents = designer.SelectedComponentsOnPage;

			if (selectedComponents == null || selectedComponents.Count == 0) 
                return;

            // Becomes true if any selected cell is merged; it is passed on as the join item's
            // checked state.
            bool isMerge = false;
            // Distinct cell types of the selection; a mixed selection such as two Text cells and
            // one Image cell yields [Text, Image], so both convert items come up checked.
            List<StiTablceCellType> cellTypeList = new List<StiTablceCellType>();

            // Any selected component that is not a table cell ends the method, so mixing cells
            // with other components shows no table menu.
            for (int index = 0; index < selectedComponents.Count; index++)
            {
                IStiTableCell selectedCell = selectedComponents[index] as IStiTableCell;

                if (selectedCell != null)
                {
                    if (selectedCell.Merged)
                        isMerge = true;

                    if (!cellTypeList.Contains(selectedCell.CellType))
                        cellTypeList.Add(selectedCell.CellType);
                }
                else
                    return;
            }

            // Only the first selected component's parent is checked; that table is the one every
            // sub-service below works on.
            if (!(designer.SelectedComponentsOnPage[0].Parent is StiTable))
                return;

            // Designer is set only once the menu will really be built; Convert_Click reads it.
            this.Designer = designer;
			var parent = (StiTable)designer.SelectedComponentsOnPage[0].Parent;
			
			var btTable = new StiButtonItemX();
			btTable.Text = StiLocalization.Get("MainMenu", "menuTable");
			btTable.Image = StiReportDesignImages.Actions.EditTable();
						
			//Cells
            var tableCellJoinService = new StiTableCellJoinCTService();
            // The sub-services are fresh instances, not the registered ones returned by
            // GetService; each stores designer and parent in its own fields for its click handler.
            tableCellJoinService.CreateMenuItem(designer, btTable, parent, isMerge);

            //Columns
            var tableInsertColumnToLeftService = new StiTableInsertColumnToLeftCTService();
            tableInsertColumnToLeftService.CreateMenuItem(designer, btTable, parent);

            var tableInsertColumnToRightService = new StiTableInsertColumnToRightCTService();
            tableInsertColumnToRightService.CreateMenuItem(designer, btTable, parent);

            var tableDeleteColumnService = new StiTableDeleteColumnCTService();
            tableDeleteColumnService.CreateMenuItem(designer, btTable, parent);

            var tableSelectColumnService = new StiTableSelectColumnCTService();
            tableSelectColumnService.CreateMenuItem(designer, btTable, parent);

            //Rows
            var tableInsertRowToAboveService = new StiTableInsertRowAboveCTService();
            tableInsertRowToAboveService.CreateMenuItem(designer, btTable, parent);

            var tableInsertRowToBelowService = new StiTableInsertRowBelowCTService();
            tableInsertRowToBelowService.CreateMenuItem(designer, btTable, parent);

            var tableDeleteRowService = new StiTableDeleteRowCTService();
            tableDeleteRowService.CreateMenuItem(designer, btTable, parent);

            var tableSelectRowService = new StiTableSelectRowCTService();
            tableSelectRowService.CreateMenuItem(designer, btTable, parent);

            //Convert
			var btConvertToText = new StiButtonItemX();
			btConvertToText.BeginGroup = true;
			btConvertToText.Image = StiReportImages.Components.Text();
			btConvertToText.Text = StiLocalization.Get("MainMenu", "menuConvertToText");
			// The Tag carries the cell type this item converts to; Convert_Click casts it back, so
			// every convert item needs one.
			btConvertToText.Tag = StiTablceCellType.Text;
            if (cellTypeList.Contains(StiTablceCellType.Text))
                btConvertToText.Checked = true;

			btConvertToText.Click += Convert_Click;
			btTable.SubItems.Add(btConvertToText);
	
			StiButtonItemX btConvertToImage = new StiButtonItemX();
			btConvertToImage.Image = StiReportImages.Components.Image();
			btConvertToImage.Text = StiLocalization.Get("MainMenu", "menuConvertToImage");
			btConvertToImage.Tag = StiTablceCellType.Image;
            if (cellTypeList.Contains(StiTablceCellType.Image))
                btConvertToImage.Checked = true;
			
			btConvertToImage.Click += Convert_Click;
			btTable.SubItems.Add(btConvertToImage);

            StiButtonItemX btConvertToCheckBox = new StiButtonItemX();
            btConvertToCheckBox.Image = StiReportImages.Components.CheckBox();
            btConvertToCheckBox.Text = StiLocalization.Get("MainMenu", "menuConvertToCheckBox");
            btConvertToCheckBox.Tag = StiTablceCellType.CheckBox;
            if (cellTypeList.Contains(StiTablceCellType.CheckBox))
                btConvertToCheckBox.Checked = true;
			
			btConvertToCheckBox.Click += Convert_Click;
			btTable.SubItems.Add(btConvertToCheckBox);

            StiButtonItemX btConvertToRichText = new StiButtonItemX
            {
                Tag = StiTablceCellType.RichText,
                Text = StiLocalization.Get("MainMenu", "MenuConvertToRichText"),
                Image = StiReportImages.Components.RichText()
            };
            if (cellTypeList.Contains(StiTablceCellType.RichText))
                btConvertToRichText.Checked = true;

            btConvertToRichText.Click += Convert_Click;
            btTable.SubItems.Add(btConvertToRichText);

            designer.cmDesigner.SubItems.Add(btTable);
        }

		private void Convert_Click(object sender, EventArgs e)
		{
			// The undo point is recorded before any cell type changes.
			Designer.UndoRedoSave("ChangeCellType", true);
			StiTablceCellType cellType = (StiTablceCellType)((StiButtonItemX)sender).Tag;
			StiComponentsCollection components = Designer.SelectedComponentsOnPage;

			// Reads the selection at click time, not the one scanned when the menu was built;
			// components that are not table cells are skipped.
			for (int index = 0; index < components.Count; index++)
			{
				IStiTableCell cell = components[index] as IStiTableCell;
				if (cell != null)
					cell.CellType = cellType;
			}
			Designer.Refresh();
		}
		#endregion
	}
}
