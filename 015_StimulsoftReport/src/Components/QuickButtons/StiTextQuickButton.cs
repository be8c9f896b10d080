/*
 * Builds the context menu shown when the text component's quick button is clicked. The menu has a
 * title, a text-format entry, a clear-content entry, a separator and, when the component's data
 * band has a data source, that source's columns and relations as a nested tree. OnClick stores the
 * component, its current text and a Hashtable that maps each field item to its TreeNode, and the
 * click handlers read these later. A field whose braced column path equals the current text is
 * checked. Each handler saves an undo step, changes the component and refreshes the designer.
 * Icons come from a static image list that the static constructor fills.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.QuickButtons;
using Stimulsoft.Report.Components.TextFormats.Design;
using Stimulsoft.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.QuickButtons
{
    /// <summary>
    /// The instance fields are replaced on each OnClick, so the handlers act on the component of
    /// the most recently opened menu.
    /// </summary>
    public class StiTextQuickButton : StiQuickButton 
    {
        #region Fields

        private IStiText textComponent; 
        /// <summary>
        /// Maps each field MenuItem to the TreeNode it was built from; OnSetField looks the clicked
        /// sender up here.
        /// </summary>
        private Hashtable items;
        /// <summary>
        /// The component's text when the menu opened, compared with braced column paths to decide
        /// which field item is checked.
        /// </summary>
        private string componentContent;
        private Stimulsoft.Controls.StiMenuProvider menuProvider;

        /// <summary>
        /// Shared icon list whose indexes 0 to 4 are fixed by the static constructor and used by
        /// the SetImageIndex calls.
        /// </summary>
        static private ImageList ilText;
        static private Image image;
        static private Image selectedImage;
        #endregion
        #region Methods.Properties

        public override Image Image
        {
            get
            {
                return image;
            }
        }

        public override Image SelectedImage
        {
            get
            {
                return selectedImage;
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
        #region Methods
        /// <summary>
        /// Sets the text to the clicked field's braced column path, so a node whose path is P gives
        /// the expression "{P}".
        /// </summary>
        private void OnSetField(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Design.StiDesigner designer = ((StiComponent)textComponent).Report.Designer;
            if (designer != null) designer.UndoRedoSave(StiLocalization.Get("Components", "StiText"));          
            textComponent.Text = (Stimulsoft.Report.StiExpression)this.GetColumnPathFromNode((TreeNode)this.items[sender]);
            designer.Refresh();
        }

        /// <summary>
        /// The undo step is saved before the dialog opens, so it is recorded even if the dialog is
        /// cancelled; the dialog is owned by the designer and disposed after closing.
        /// </summary>
        private void OnSetTextFormat(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Design.StiDesigner designer = ((StiComponent)textComponent).Report.Designer;
            if (designer != null) designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"));          
            using (StiTextFormatEditorForm dialog = new StiTextFormatEditorForm(textComponent as IStiTextFormat))
            {
                if (designer != null) designer.AddOwnedForm(dialog);
                dialog.ShowDialog();			
            }
            designer.Refresh();
        }

        /// <summary>
        /// Replaces the text with an empty expression after saving an undo step under the
        /// clear-contents label.
        /// </summary>
        private void OnClearContent(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Design.StiDesigner designer = ((StiComponent)textComponent).Report.Designer;
            if (designer != null) designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"));                      
            textComponent.Text = (Stimulsoft.Report.StiExpression)string.Empty;
            designer.Refresh();
        }

        /// <summary>
        /// Adds one item under item for each child node, recursing into nodes that have children; i
        /// follows the index of the item just added, because the new parent item starts with no
        /// children.
        /// </summary>
        private void FillMenuItems(TreeNode node, MenuItem item, Stimulsoft.Controls.StiMenuProvider menuProvider)
        {
            int i = 0;
            foreach (TreeNode subNode in node.Nodes)
            {
                item.MenuItems.Add(subNode.Text, new EventHandler(OnSetField));
                Stimulsoft.Controls.StiMenuProvider.AddMenuProviderToMenuItem(item.MenuItems[i], menuProvider);
                menuProvider.SetImageList(item.MenuItems[i], ilText);
                // Icon 3 marks nodes with children, such as relations, and icon 1 marks leaves
                // tagged with a StiDataColumn; other leaves get no icon.
                if (subNode.Nodes.Count > 0) menuProvider.SetImageIndex(item.MenuItems[i], 3);
				else
				{
					StiDataColumn dataColumn = subNode.Tag as StiDataColumn;
					if (dataColumn != null) menuProvider.SetImageIndex(item.MenuItems[i], 1);
				}                    
                if (subNode.Nodes.Count > 0) this.FillMenuItems(subNode, item.MenuItems[i], menuProvider);
                else if (this.GetColumnPathFromNode(subNode) == componentContent) this.SetChecked(item.MenuItems[i]);
                this.items.Add(item.MenuItems[i], subNode);
                i++;
            }
        }
        
        /// <summary>
        /// Wraps the path in braces so it has the same form as the expressions assigned in
        /// OnSetField and stored in componentContent.
        /// </summary>
        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }
        
        /// <summary>
        /// Checks the item, then walks up through parent MenuItems and marks each one as
        /// DefaultItem, which highlights the path to the current field; the loop stops at the
        /// ContextMenu, which is not a MenuItem.
        /// </summary>
        private void SetChecked(MenuItem item)
        {
            item.Checked = true;
            while (item.Parent is MenuItem)
            {
                item = (MenuItem)item.Parent;
                item.DefaultItem = true;
            }
        }

        public override void OnClick(Control control, Point pos, StiComponent component, Stimulsoft.Report.Design.StiDesigner designer)
        {
            menuProvider = new Stimulsoft.Controls.StiMenuProvider();

            ContextMenu contextMenu = new ContextMenu();
            this.textComponent = component as IStiText;
            this.items = new Hashtable();
            // The expression is read as a string so it can be compared with the braced column
            // paths.
            this.componentContent = (string)this.textComponent.Text;
            // The title sits at index 0, followed by format at 1, clear at 2 and the separator at
            // 3; the index-based calls below rely on these positions.
            contextMenu.MenuItems.Add("--" + component.ToString() + "--");            

            contextMenu.MenuItems.Add(StiLocalization.Get("FormFormatEditor", "TextFormat"), new EventHandler(OnSetTextFormat));
            menuProvider.SetImageList(contextMenu.MenuItems[1], ilText);
            menuProvider.SetImageIndex(contextMenu.MenuItems[1], 0);

            contextMenu.MenuItems.Add(StiLocalization.Get("MainMenu", "menuEditClearContents"), new EventHandler(this.OnClearContent));
            menuProvider.SetImageList(contextMenu.MenuItems[2], ilText);
            menuProvider.SetImageIndex(contextMenu.MenuItems[2], 4);

            contextMenu.MenuItems.Add("-");

            StiDataBand dataBand = component.GetDataBand();
            // Field entries are built only when the component belongs to a data band that has a
            // data source.
            if (dataBand != null && dataBand.DataSource != null)
            {
                TreeNode treeNode = new TreeNode();
                StiDataBuilder builder = new StiDataBuilder();
                builder.BuildDataSource(dataBand.DataSource, ref treeNode, true);

                // Field items start at index 4, right after the four fixed entries.
                int i = 4;
                foreach (TreeNode treeNode1 in treeNode.Nodes)
                {
                    contextMenu.MenuItems.Add(treeNode1.Text, new EventHandler(this.OnSetField));
                    this.items.Add(contextMenu.MenuItems[i], treeNode1);
                    menuProvider.SetImageList(contextMenu.MenuItems[i], ilText);
                    if (treeNode1.Nodes.Count > 0) menuProvider.SetImageIndex(contextMenu.MenuItems[i], 3);
                    else
                    {
                        StiDataColumn dataColumn = treeNode1.Tag as StiDataColumn;
                        if (dataColumn != null) menuProvider.SetImageIndex(contextMenu.MenuItems[i], 1);
                    }                    
                    if (treeNode1.Nodes.Count > 0) this.FillMenuItems(treeNode1, contextMenu.MenuItems[i], menuProvider);
                    else if (this.GetColumnPathFromNode(treeNode1) == componentContent) contextMenu.MenuItems[i].Checked = true;
                    i++;
                }
            }
            AddMenuClose(contextMenu);
            // The four fixed entries fill indexes 0 to 3, so when the menu ends with exactly six
            // entries this removes the first entry added after them.
            if (contextMenu.MenuItems.Count == 6) contextMenu.MenuItems.RemoveAt(4);

            Stimulsoft.Controls.StiMenuProvider.AddMenuProviderToMenu(contextMenu, menuProvider);
            contextMenu.Show(control, pos);
        }
        #endregion
        #region StiTextQuickButton
        /// <summary>
        /// Runs once per type; on the web or without full trust it returns early, leaving the
        /// images and the list null, so Image and SelectedImage return null.
        /// </summary>
        static StiTextQuickButton()
        {
            if (StiConfig.IsWeb || !StiOptions.Engine.FullTrust) return;
            image = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.Text.gif");
            selectedImage = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.Text_Selected.gif");

            ilText = new ImageList();
            ilText.ColorDepth = ColorDepth.Depth24Bit;
            ilText.ImageSize = new Size(16, 16);
            // The trailing comments give the index that each image gets, which the SetImageIndex
            // calls depend on.
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.TextFormats.Properties.bmp")); //0
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Dictionary.DataColumn.bmp"));  //1
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Dictionary.DataColumnFail.bmp")); //2
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Dictionary.DataRelation.bmp"));  //3
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.ClearContent.gif"));  //4
        }
        #endregion
    }
}
