/*
 * Offers a quick-button context menu that binds a rich text component to a data column from its
 * enclosing data band's data source. OnClick builds a tree of that data source with
 * StiDataBuilder, turns the top-level nodes into menu items and recurses through FillMenuItems for
 * nested nodes, recording each menu item's tree node in a hashtable. Choosing an item runs
 * OnSetField, which looks the node up, turns it into a column path and stores it in DataColumn.
 * The component, its current column in braces and the hashtable live in fields, so they reflect
 * the most recent OnClick.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Security;

using System.Collections;
using System.Collections.Generic;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

using Stimulsoft.Controls;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
#endregion

namespace Stimulsoft.Report.Components.QuickButtons
{
    public class StiRichTextQuickButton : StiQuickButton
    {
        #region Handlers
        /// <summary>
        /// Saves an undo step before changing DataColumn so that undo brings back the previous
        /// binding. The braced path is unwrapped by Substring: "{Orders.Id}" has length 11, so
        /// Substring(1, 9) gives "Orders.Id". The sender must be a menu item registered in items by
        /// the last OnClick.
        /// </summary>
        private void OnSetField(object sender, System.EventArgs e)
        {
            StiDesigner designer = textComponent.Report.Designer;
            if (designer != null) designer.UndoRedoSave(StiLocalization.Get("Components", "StiText"));
            string columnPath = GetColumnPathFromNode((TreeNode)items[sender]);
            textComponent.DataColumn = columnPath.Substring(1, columnPath.Length - 2);
            if (designer != null) designer.Refresh();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds one submenu item under item for each child node. index addresses the item just
        /// added, because each new MenuItem starts with an empty collection and Add appends at its
        /// end.
        /// </summary>
        private void FillMenuItems(TreeNode node, MenuItem item, StiMenuProvider menuProvider)
        {
            int index = 0;
            foreach (TreeNode childNode in node.Nodes)
            {
                item.MenuItems.Add(childNode.Text, new EventHandler(OnSetField));
                StiMenuProvider.AddMenuProviderToMenuItem(item.MenuItems[index], menuProvider);
                menuProvider.SetImageList(item.MenuItems[index], ilText);
                if (childNode.Nodes.Count > 0)
                    menuProvider.SetImageIndex(item.MenuItems[index], 2);
                else
                {
                    StiDataColumn column = childNode.Tag as StiDataColumn;
                    if (column != null) menuProvider.SetImageIndex(item.MenuItems[index], 0);
                }
                // Nodes with children recurse one level deeper. A leaf whose braced path equals
                // componentContent is checked, and its ancestors are marked as default.
                if (childNode.Nodes.Count > 0) FillMenuItems(childNode, item.MenuItems[index], menuProvider);
                else if (GetColumnPathFromNode(childNode) == componentContent) SetChecked(item.MenuItems[index]);
                items.Add(item.MenuItems[index], childNode);
                index++;
            }
        }

        /// <summary>
        /// Wraps the builder's column path in braces so it can be compared with componentContent,
        /// which OnClick builds the same way.
        /// </summary>
        private string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }

        /// <summary>
        /// Checks the bound column's item, then walks up through each parent MenuItem and sets
        /// DefaultItem so the path to the selection shows in bold. The loop ends at the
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

        /// <summary>
        /// Rebuilds the menu state on every click: a fresh menu provider and item table, the
        /// component as StiRichText, and its current column in braces.
        /// </summary>
        public override void OnClick(Control control, Point pos, StiComponent component, StiDesigner designer)
        {
            menuProvider = new StiMenuProvider();
            ContextMenu menu = new ContextMenu();

            this.textComponent = component as StiRichText;

            items = new Hashtable();
            this.componentContent = "{" + this.textComponent.DataColumn + "}";

            // The header item at position 0 has no handler and no entry in items, which is why the
            // loop below starts its index at 1.
            menu.MenuItems.Add("--" + component.ToString() + "--");
            
            StiDataBand dataBand = component.GetDataBand();
            // Without a data band or a data source, only the header and the close entries are
            // shown.
            if ((dataBand != null) && (dataBand.DataSource != null))
            {
                TreeNode root = new TreeNode();
                StiDataBuilder builder = new StiDataBuilder();
                builder.BuildDataSource(dataBand.DataSource, ref root, true);

                int index = 1;
                foreach (TreeNode childNode in root.Nodes)
                {
                    menu.MenuItems.Add(childNode.Text, new EventHandler(OnSetField));
                    items.Add(menu.MenuItems[index], childNode);
                    menuProvider.SetImageList(menu.MenuItems[index], ilText);
                    if (childNode.Nodes.Count > 0)
                        menuProvider.SetImageIndex(menu.MenuItems[index], 2);
                    else
                    {
                        StiDataColumn column = childNode.Tag as StiDataColumn;
                        if (column != null) menuProvider.SetImageIndex(menu.MenuItems[index], 0);
                    }

                    // A matching top-level item is checked directly, since it has no parent
                    // MenuItem to mark as default.
                    if (childNode.Nodes.Count > 0) FillMenuItems(childNode, menu.MenuItems[index], menuProvider);
                    else if (GetColumnPathFromNode(childNode) == this.componentContent) menu.MenuItems[index].Checked = true;

                    index++;
                }
            }

            AddMenuClose(menu);
            StiMenuProvider.AddMenuProviderToMenu(menu, menuProvider);
            menu.Show(control, pos);
        }
        #endregion

        #region Fields
        private StiRichText textComponent;
        private Hashtable items;
        private string componentContent;
        private StiMenuProvider menuProvider;
        /// <summary>
        /// Shared by every instance and filled by the static constructor: index 0 is the data
        /// column image, 1 the failed data column image and 2 the data relation image.
        /// </summary>
        private static ImageList ilText;
        private static Image image;
        private static Image selectedImage;
        #endregion

        #region Properties.override
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiRichText");
            }
        }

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
        #endregion

        #region Constructors
        static StiRichTextQuickButton()
        {
            // In web mode or without full trust, the images and the image list are not created and
            // stay null.
            if (StiConfig.IsWeb || !StiOptions.Engine.FullTrust) return;

            image = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.Field.gif");
            selectedImage = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.Field_Selected.gif");
            ilText = new ImageList();
            ilText.ColorDepth = ColorDepth.Depth24Bit;
            ilText.ImageSize = new Size(16, 16);
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Dictionary.DataColumn.bmp"));
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Dictionary.DataColumnFail.bmp"));
            ilText.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Dictionary.DataRelation.bmp"));
        }
        #endregion
    }
}
