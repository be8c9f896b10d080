/*
 * Builds and shows the quick-button popup menu for an image table cell, and applies whatever the
 * user picks from it. OnClick must run first: it stores the designer and the cell in fields,
 * clears the designer's shared quick-button menu and refills it, and the click handlers later read
 * those same fields. The menu offers clearing the bound column, converting the cell to another
 * cell type outside the page designer, and, when the cell's data band has a data source, a list of
 * fields. Each change records an undo step before it edits the cell and ends by refreshing the
 * designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.QuickButtons.Design
{
	/// <summary>
	/// Quick button for StiTableCellImage cells; each click on it rebinds the instance to the
	/// clicked cell, so one instance serves whichever cell was clicked last.
	/// </summary>
	public class StiTableCellImageQuickButton : StiQuickButton
	{
		#region Fields
		/// <summary>
		/// Set in OnClick by an `as` cast, so it is null if the button is used on a component of
		/// another type, and the handlers then fail inside their try blocks.
		/// </summary>
		private StiTableCellImage imageComponent;
        /// <summary>
        /// The cell's DataColumn as it was when the menu opened; it is passed to the data-source
        /// builder and never written back.
        /// </summary>
        private string componentContent;
        /// <summary>
        /// Kept from OnClick because ConvertToButton_Click has no other way to reach the designer.
        /// </summary>
        private IStiDesignerBase designer;
		#endregion

        #region Properties
        public override Image Image
        {
            get
            {
                return StiReportDesignImages.QuickButtons.Field();
            }
        }

        public override Image SelectedImage
        {
            get
            {
                return StiReportDesignImages.QuickButtons.Field_Selected();
            }
        }

        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiImage");
            }
        }
        #endregion

        private void OnSetField(object sender, EventArgs e)
        {
            try
            {
                StiButtonItemX buttonItem = sender as StiButtonItemX;
                var designerCtrl = this.imageComponent.Report.Designer;
                // The undo step is saved before DataColumn changes, so undoing restores the
                // binding the cell had before the click.
                if (designerCtrl != null) designerCtrl.UndoRedoSave(StiLocalization.Get("Components", "StiImage"), true);

                // The picked field's tree node travels in the menu item's Tag; its path is stored
                // bare, without the braces the text cell button adds.
                this.imageComponent.DataColumn = GetColumnPathFromNode(buttonItem.Tag as TreeNode);

                ((StiDesignerControl)designerCtrl.DesignerControl).TextAliasesHash.Clear();
                // The designer's text-alias cache is emptied after the binding changes, and the
                // refresh then repaints the cell.
                designerCtrl.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }


        private void ClearContentsButton_Click(object sender, EventArgs e)
        {
            try
            {
                var designerCtrl = this.imageComponent.Report.Designer;
                // The undo label is the localized menu caption, so the undo entry reads the same
                // as the menu item the user clicked.
                if (designerCtrl != null) designerCtrl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);

                // An empty string, not null, marks the image cell as unbound.
                this.imageComponent.DataColumn = string.Empty;

                ((StiDesignerControl)designerCtrl.DesignerControl).TextAliasesHash.Clear();
                designerCtrl.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        
        #region Methods
        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            // The single-argument overload is used here; the rich text button calls it with two
            // extra flags.
            return StiDataBuilder.GetColumnPathFromNode(treeNode);
        }
        #endregion

        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
		{
            try
            {
                this.designer = designer;

                // cmQuickButtons belongs to the designer control and is reused by every quick
                // button, so its items are cleared before this button adds its own.
                var buttonItem = ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
                buttonItem.SubItems.Clear();

                this.imageComponent = component as StiTableCellImage;
                // Read right after the cast, so a component that is not an image cell throws here
                // and the error goes to StiExceptionProvider.
                this.componentContent = this.imageComponent.DataColumn;

                var item = new StiButtonItemX
                {
                    Text = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                    Image = StiQuickButtonHelper.ClearContentImage
                };
                item.Click += new EventHandler(ClearContentsButton_Click);
                buttonItem.SubItems.Add(item);

                // Conversion items appear only outside the page designer; the list leaves out
                // Image because the cell already has that type.
                if (!designer.Report.IsPageDesigner)
                {
                    // BeginGroup puts a separator between the clear item and the conversion group;
                    // each Tag holds the target cell type that ConvertToButton_Click reads back.
                    StiButtonItemX childItemText = new StiButtonItemX
                    {
                        BeginGroup = true,
                        Text = Loc.Get("MainMenu", "menuConvertToText"),
                        Tag = StiTablceCellType.Text,
                        Image = StiReportImages.Components.Text()
                    };
                    childItemText.Click += new EventHandler(ConvertToButton_Click);
                    buttonItem.SubItems.Add(childItemText);

                    StiButtonItemX childItemCheckBox = new StiButtonItemX
                    {
                        BeginGroup = false,
                        Text = Loc.Get("MainMenu", "menuConvertToCheckBox"),
                        Tag = StiTablceCellType.CheckBox,
                        Image = StiReportImages.Components.CheckBox()
                    };
                    childItemCheckBox.Click += new EventHandler(ConvertToButton_Click);
                    buttonItem.SubItems.Add(childItemCheckBox);

                    StiButtonItemX childItemRichText = new StiButtonItemX
                    {
                        BeginGroup = false,
                        Text = Loc.Get("MainMenu", "MenuConvertToRichText"),
                        Tag = StiTablceCellType.RichText,
                        Image = StiReportImages.Components.RichText()
                    };
                    childItemRichText.Click += new EventHandler(ConvertToButton_Click);
                    buttonItem.SubItems.Add(childItemRichText);
                }

                // The field list is added only when the cell sits in a data band with a data
                // source; otherwise the menu holds just the items above.
                var dataBand = component.GetDataBand();
                if (dataBand != null && dataBand.DataSource != null)
                    StiQuickButtonHelper.BuildDataSource(
                        buttonItem,
                        dataBand,
                        this.componentContent,
                        new StiSetFieldDelegate(this.OnSetField));

                // pos is relative to the clicked control, so it is converted to screen coordinates
                // before the popup opens.
                buttonItem.PopupMenu(control.PointToScreen(pos));
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
		}

        private void ConvertToButton_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one records its undo step under a fixed, unlocalized
            // label and runs outside a try block.
            this.designer.UndoRedoSave("ChangeCellType", true);
            // The sender is always one of the conversion items built in OnClick, so its Tag
            // unboxes to the chosen StiTablceCellType.
            this.imageComponent.CellType = (StiTablceCellType)((StiButtonItemX)sender).Tag;

            this.designer.Refresh();
        }
	}
}
