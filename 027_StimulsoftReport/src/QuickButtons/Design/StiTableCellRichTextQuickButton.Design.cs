/*
 * Builds and shows the quick-button popup menu for a rich text table cell, and binds the cell to a
 * data column or changes its cell type from it. OnClick stores the designer and the cell in
 * fields, refills the designer's shared quick-button menu, and the click handlers later act on
 * those fields. The cell keeps its column path bare, so the code adds braces when it hands the
 * current value to the field list and strips them again when it stores a picked field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiTableCellRichTextQuickButton : StiQuickButton
    {
        #region Fields
        /// <summary>
        /// Set by an `as` cast in OnClick; a component of another type leaves it null and the next
        /// dereference throws.
        /// </summary>
        private StiTableCellRichText richTextComponent;
        private string componentContent;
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
                return StiLocalization.Get("Components", "StiRichText");
            }
        }
        #endregion

        private void OnSetField(object sender, EventArgs e)
        {
            try
            {
                StiButtonItemX buttonItem = sender as StiButtonItemX;
                var designerCtrl = this.richTextComponent.Report.Designer;
                // The undo step comes before the change, so undo returns the cell to its previous
                // column.
                if (designerCtrl != null) designerCtrl.UndoRedoSave(StiLocalization.Get("Components", "StiRichText"), true);

                var path = GetColumnPathFromNode(buttonItem.Tag as TreeNode);

                // The braces added by GetColumnPathFromNode are cut off here: for "{Orders.Name}",
                // of length 13, Substring(1, 11) gives "Orders.Name".
                this.richTextComponent.DataColumn = path.Substring(1, path.Length - 2);

                ((StiDesignerControl)designerCtrl.DesignerControl).TextAliasesHash.Clear();
                designerCtrl.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
        {
            // This override has no try block, so any exception while the menu is built propagates
            // to the caller.
            this.designer = designer;

            var buttonItem = ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
            buttonItem.SubItems.Clear();

            this.richTextComponent = component as StiTableCellRichText;
            // The stored bare path is wrapped in braces, the same "{path}" shape that the text
            // cell button stores in its Text, before it is passed to the field-list builder.
            this.componentContent = "{" + this.richTextComponent.DataColumn + "}";

            // Conversion items appear only outside the page designer and list every cell type
            // except RichText; no clear-contents item is offered for this cell.
            if (!designer.Report.IsPageDesigner)
            {
                var childItemText = new StiButtonItemX
                {
                    BeginGroup = false,
                    Text = Loc.Get("MainMenu", "menuConvertToText"),
                    Tag = StiTablceCellType.Text,
                    Image = StiReportImages.Components.Text()
                };
                childItemText.Click += new EventHandler(ConvertToButton_Click);
                buttonItem.SubItems.Add(childItemText);

                var childItemImage = new StiButtonItemX
                {
                    BeginGroup = false,
                    Text = Loc.Get("MainMenu", "menuConvertToImage"),
                    Tag = StiTablceCellType.Image,
                    Image = StiReportImages.Components.Image()
                };
                childItemImage.Click += new EventHandler(ConvertToButton_Click);
                buttonItem.SubItems.Add(childItemImage);

                var childItemCheckBox = new StiButtonItemX
                {
                    BeginGroup = false,
                    Text = Loc.Get("MainMenu", "menuConvertToCheckBox"),
                    Tag = StiTablceCellType.CheckBox,
                    Image = StiReportImages.Components.CheckBox()
                };
                childItemCheckBox.Click += new EventHandler(ConvertToButton_Click);
                buttonItem.SubItems.Add(childItemCheckBox);
            }

            var dataBand = component.GetDataBand();
            // The field list is added only when the cell's data band exists and has a data source.
            if (dataBand != null && dataBand.DataSource != null)
                StiQuickButtonHelper.BuildDataSource(
                    buttonItem,
                    dataBand, 
                    this.componentContent,
                    new StiSetFieldDelegate(this.OnSetField));

            buttonItem.PopupMenu(control.PointToScreen(pos));
        }

        private void ConvertToButton_Click(object sender, EventArgs e)
        {
            this.designer.UndoRedoSave("ChangeCellType", true);
            this.richTextComponent.CellType = (StiTablceCellType)((StiButtonItemX)sender).Tag;

            this.designer.Refresh();
        }

        #region Methods
        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            // The two flags passed after the node change how the path is built; the result is
            // wrapped in braces here and unwrapped again in OnSetField.
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode, true, false) + "}";
        }
        #endregion
    }
}
