/*
 * Builds and shows the quick-button popup menu for a text table cell and applies the chosen action
 * to that cell. OnClick stores the designer and the cell in fields, clears the designer's shared
 * quick-button menu and fills it with text-format, clear-contents, conversion and, when a data
 * source is present, field items; the handlers then act on the stored cell. Binding a field writes
 * a braced column path into the cell's Text and marks the text as a data column. Each edit records
 * an undo step first and finishes with a designer refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.TextFormats.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Design;
using SystemColor = System.Drawing.Color;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiTableCellTextQuickButton : StiQuickButton
    {
        #region Fields
        /// <summary>
        /// Typed as the base StiTableCell, so the Text, Type and CellType members used here come
        /// from that class; it is set by an `as` cast in OnClick.
        /// </summary>
        private StiTableCell textComponent;
        /// <summary>
        /// The cell's Text when the menu opened, passed to the field-list builder.
        /// </summary>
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
                return StiLocalization.Get("Components", "StiText");
            }
        }
        #endregion

        private void OnSetField(object sender, EventArgs e)
        {
            try
            {
                StiButtonItemX buttonItem = sender as StiButtonItemX;
                var designerCtrl = this.textComponent.Report.Designer;
                // The undo step is taken before Text and Type change, so one undo reverts both.
                if (designerCtrl != null) designerCtrl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

                // The path is stored wrapped in braces, for example "{Orders.Name}", and Type is
                // then switched to DataColumn so the cell is treated as a column binding.
                this.textComponent.Text = GetColumnPathFromNode(buttonItem.Tag as TreeNode);
                this.textComponent.Type = StiSystemTextType.DataColumn;

                ((StiDesignerControl)designerCtrl.DesignerControl).TextAliasesHash.Clear();
                designerCtrl.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void TextFormatButton_Click(object sender, EventArgs e)
        {
            try
            {
                var designerCtrl = this.textComponent.Report.Designer;
                // The undo step is saved before the dialog opens, whatever the user then does in
                // it.
                if (designerCtrl != null) designerCtrl.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

                // The editor gets the cell itself and, when a designer exists, its control;
                // otherwise the null-conditional cast passes null.
                using (StiTextFormatEditorForm form = new StiTextFormatEditorForm(this.textComponent,
                    designerCtrl?.DesignerControl as StiDesignerControl))
                {
                    // Making the dialog an owned form of the designer is done only when a designer
                    // is present.
                    if (designerCtrl != null) designerCtrl.AddOwnedForm(form);
                    // The dialog's result is not checked, and the using block disposes the form
                    // once it closes.
                    form.ShowDialog();
                }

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
                var designerCtrl = this.textComponent.Report.Designer;
                if (designerCtrl != null) designerCtrl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);

                // Clearing sets Text to an empty string and leaves Type as it was.
                this.textComponent.Text = string.Empty;

                ((StiDesignerControl)designerCtrl.DesignerControl).TextAliasesHash.Clear();
                designerCtrl.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        
        #region Methods
        
        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
        {
            try
            {
                this.designer = designer;

                // The menu is shared with the other quick buttons, so it is emptied before this
                // button's items are added.
                var buttonItem = ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
                buttonItem.SubItems.Clear();

                this.textComponent = component as StiTableCell;
                // Text is converted with an explicit cast, and the value taken is the one the cell
                // held before any menu action.
                this.componentContent = (string)this.textComponent.Text;

                // The text-format and clear-contents items come first and are shown in every
                // designer mode.
                var item = new StiButtonItemX
                {
                    Text = StiLocalization.Get("FormFormatEditor", "TextFormat"),
                    Image = StiQuickButtonHelper.TextFormatImage
                };
                item.Click += new EventHandler(TextFormatButton_Click);
                buttonItem.SubItems.Add(item);

                var item2 = new StiButtonItemX
                {
                    Text = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                    Image = StiQuickButtonHelper.ClearContentImage
                };
                item2.Click += new EventHandler(ClearContentsButton_Click);
                buttonItem.SubItems.Add(item2);

                // Conversion items appear only outside the page designer; Text is not offered
                // because the cell already is one.
                if (!designer.Report.IsPageDesigner)
                {
                    // BeginGroup starts a separate group for the conversion items, and the Tag
                    // carries the target cell type read back in ConvertToButton_Click.
                    var childItemImage = new StiButtonItemX
                    {
                        BeginGroup = true,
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

                    var childItemRichText = new StiButtonItemX
                    {
                        BeginGroup = false,
                        Text = Loc.Get("MainMenu", "MenuConvertToRichText"),
                        Tag = StiTablceCellType.RichText,
                        Image = StiReportImages.Components.RichText()                        
                    };
                    childItemRichText.Click += new EventHandler(ConvertToButton_Click);
                    buttonItem.SubItems.Add(childItemRichText);
                }

                var dataBand = component.GetDataBand();
                // Without a data band or a data source, no field items are added and the menu
                // keeps only the items built above.
                if (dataBand != null && dataBand.DataSource != null)
                {
                    StiQuickButtonHelper.BuildDataSource(
                        buttonItem, 
                        dataBand,
                        this.componentContent,
                        new StiSetFieldDelegate(this.OnSetField));
                }

                // The click point is relative to the control, so it is mapped to screen
                // coordinates for the popup.
                buttonItem.PopupMenu(control.PointToScreen(pos));
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
		}

        private void ConvertToButton_Click(object sender, EventArgs e)
        {
            this.designer.UndoRedoSave("ChangeCellType", true);
            // The cast back from Tag holds because only the conversion items built in OnClick are
            // wired to this handler.
            this.textComponent.CellType = (StiTablceCellType)((StiButtonItemX)sender).Tag;

            this.designer.Refresh();
        }

        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            // Only the cell gets braces around the path; the image cell button stores the path as
            // it comes.
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }
        #endregion
    }
}
