/*
 * Fills a designer context menu with the columns a component can bind to, taken either from a data
 * source tree or from a business object hierarchy. The entry that matches the component's current
 * content is checked. Relations and child business objects are filled lazily. Each gets a
 * placeholder subitem whose Tag carries everything needed later, plus an ExpandChange handler that
 * detaches itself and replaces the placeholder with real items the first time the submenu opens.
 * Clicking a column item invokes the delegate the caller passed in. That item's Tag holds either
 * the TreeNode or a dotted path string, for the caller to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public static class StiQuickButtonHelper
    {
        #region Properties
        /// <summary>
        /// One static builder serves every call and the later lazy-expand handlers.
        /// </summary>
        private static StiDataBuilder dataBuilder = new StiDataBuilder();

        private static System.Drawing.Image DataRelationImage
        {
            get
            {
                return StiReportImages.Dictionary.DataRelation();
            }
        }

		public static System.Drawing.Image TextFormatImage
		{
			get
			{
                return StiReportDesignImages.Actions.TextFormat();
			}
		}

        public static System.Drawing.Image ClearContentImage
        {
            get
            {
                return StiReportDesignImages.Editor.ClearContent();
            }
        }
        #endregion Properties

        #region Methods
        public static void BuildDataSource(ButtonItem contextMenu, StiDataBand dataBand, string componentContent, StiSetFieldDelegate onSetField)
        {
            var rootNode = new TreeNodeEx();

            dataBuilder.BuildDataSource(dataBand.DataSource, ref rootNode, true, false);
            // Called before rootNode.Nodes is read; Item_ExpandChange makes the same call to
            // populate a node before refilling its submenu.
            dataBuilder.ExpandedNode(rootNode, true);

            var i = 0;
            foreach (TreeNode columnNode in rootNode.Nodes)
            {
                // BeginGroup on the first item separates these columns from items already in the
                // menu.
                var item = new StiButtonItemX
                {
			        BeginGroup = i == 0,
			        Text = columnNode.Text,
			        Image = StiReportImages.Dictionary.DataColumn()
		        };

                // The handler receives the item itself and reads the TreeNode stored in Tag.
                item.Click += onSetField.Invoke;
                item.Tag = columnNode;
                contextMenu.SubItems.Add(item);

                // A node with children is shown as a relation; a leaf gets its column's type
                // image.
                if (columnNode.Nodes.Count > 0)
                    item.Image = DataRelationImage;

                else
                {
                    var column = columnNode.Tag as StiDataColumn;
                    item.Image = StiDataImages.GetImageFromColumn(column);
                }

                // Only leaves can be checked, by comparing the braced path with componentContent,
                // for example "{Orders.Date}"; relations are descended into instead.
                if (columnNode.Nodes.Count > 0)
                    FillMenuItems(columnNode, item, componentContent, onSetField);
                
                else if (GetColumnPathFromNode(columnNode) == componentContent)
                    item.Checked = true;

                i++;
            }
        }

        public static void BuildBusinessObject(ButtonItem contextMenu, StiDataBand dataBand, string componentContent, StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField)
        {
            // Starts from the topmost business object, so the whole hierarchy is listed rather
            // than only the band's own object.
            StiBusinessObject bo = dataBand.BusinessObject.GetTopParentBusinessObject();

            // Every path built below starts with the top object's name, for example "Root.Name".
            string prefix = bo.Name;

            var i = 0;
            foreach (StiBusinessObject businessObject in bo.BusinessObjects)
            {
                // Child objects with neither columns nor children are skipped and do not advance
                // i.
                if (businessObject.Columns.Count > 0 || businessObject.BusinessObjects.Count > 0)
                {
                    ButtonItem item = new StiButtonItemX();
                    item.BeginGroup = i == 0;
                    item.Text = businessObject.ToString();
                    item.Image = StiReportImages.Dictionary.BusinessObject();
                    item.Tag = businessObject;
                    contextMenu.SubItems.Add(item);

                    if (bo.BusinessObjects.Count > 0 || bo.Columns.Count > 0)
                    {
                        // The placeholder makes the item open a submenu; its Tag packs the path
                        // prefix, the object and the delegate that BusinessItem_ExpandChange
                        // unpacks in that order.
                        ButtonItem tagItem = new StiButtonItemX();
                        tagItem.Tag = new object[] { prefix + "." + businessObject.Name, businessObject, OnSetBusinessObjectField };
                        item.SubItems.Add(tagItem);

                        item.ExpandChange += BusinessItem_ExpandChange;
                    }
                    i++;
                }
            }

            foreach (StiDataColumn column in bo.Columns)
            {
                ButtonItem item = new StiButtonItemX();
                item.BeginGroup = i == 0;
                item.Text = column.ToString();
                item.Image = StiReportImages.Dictionary.DataColumn();
                // The Tag is the dotted path passed to the delegate, for example "Root.Name".
                item.Tag = prefix + "." + column.Name;
                item.Click += OnSetBusinessObjectField.Invoke;
                contextMenu.SubItems.Add(item);
                i++;
            }
        }

        /// <summary>
        /// Builds one level of a business object's menu under item, using textToSet as the dotted
        /// prefix; deeper levels again get placeholders and are built on expand.
        /// </summary>
        private static void FillMenuItems(StiBusinessObject businessObject, BaseItem item, string textToSet, StiSetBusinessObjectFieldDelegate onSetBusinessObjectField)
        {
            var i = 0;
            foreach (StiBusinessObject childBusinessObject in businessObject.BusinessObjects)
            {
                if (childBusinessObject.Columns.Count > 0 || childBusinessObject.BusinessObjects.Count > 0)
                {
                    var childItem = new StiButtonItemX
                    {
	                    BeginGroup = i  == 0,
                        Text = childBusinessObject.ToString(),
                        Image = StiReportImages.Dictionary.BusinessObject(),
                        Tag = childBusinessObject
                    };
                    item.SubItems.Add(childItem);

                    if (childBusinessObject.BusinessObjects.Count > 0 || childBusinessObject.Columns.Count > 0)
                    {
                        var tagItem = new StiButtonItemX();
                        tagItem.Tag = new object[] { textToSet + "." + childBusinessObject.Name, childBusinessObject, onSetBusinessObjectField };
                        childItem.SubItems.Add(tagItem);

                        childItem.ExpandChange += BusinessItem_ExpandChange;
                    }
                    i++;
                }
            }

            foreach (StiDataColumn column in businessObject.Columns)
            {
                var columnItem = new StiButtonItemX
                {
	                BeginGroup = i == 0,
                    Text = column.ToString(),
                    Image = StiReportImages.Dictionary.DataColumn(),
                    Tag = textToSet + "." + column.Name
                };

                columnItem.Click += onSetBusinessObjectField.Invoke;
                item.SubItems.Add(columnItem);
                i++;
            }
        }

        private static void FillMenuItems(TreeNode node, BaseItem item, string componentContent, StiSetFieldDelegate onSetField)
        {            
            // A single "Loading" child means the builder has not yet expanded this node. In that
            // case a placeholder is added and filling waits until the submenu opens.
            if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
            {
                var loadingItem = new StiButtonItemX();
                // Only the content and the delegate travel in the placeholder; Item_ExpandChange
                // takes the TreeNode from the parent item's Tag.
                loadingItem.Tag = new object[] { componentContent, onSetField };
                loadingItem.Text = "Loading";
                item.SubItems.Add(loadingItem);

                item.ExpandChange += Item_ExpandChange;
                return;
            }

            var i = 0;
            foreach (TreeNode childNode in node.Nodes)
            {
                var childItem = new StiButtonItemX
                {
                    Text = childNode.Text,
                    Tag = childNode
                };

                childItem.Click += onSetField.Invoke;
                item.SubItems.Add(childItem);

                if (childNode.Nodes.Count > 0)
                    childItem.Image = DataRelationImage;

                else
                {
                    var column = childNode.Tag as StiDataColumn;
                    if (column != null)
                        childItem.Image = StiDataImages.GetImageFromColumn(column);
                }

                // item.SubItems[i] is the childItem just added, because every caller passes an
                // item with no subitems, so index i matches the loop.
                if (childNode.Nodes.Count > 0)
                    FillMenuItems(childNode, item.SubItems[i], componentContent, onSetField);

                else if (GetColumnPathFromNode(childNode) == componentContent)
                    SetChecked(item.SubItems[i]);

                i++;
            }
        }

        private static string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }

        /// <summary>
        /// Checks the item and bolds each ancestor while the parent is a StiButtonItemX, so the
        /// route to the current column stands out in nested submenus.
        /// </summary>
        private static void SetChecked(BaseItem item)
        {
            ((StiButtonItemX)item).Checked = true;

            while (item.Parent is StiButtonItemX)
            {
                item = item.Parent;
                ((StiButtonItemX)item).FontBold = true;
            }
        }

        private static void BusinessItem_ExpandChange(object sender, EventArgs e)
        {
            var item = sender as BaseItem;
            // Detached first so the fill happens only on the first expand.
            item.ExpandChange -= BusinessItem_ExpandChange;

            // Leaves the submenu as it is unless it still holds exactly the one tagged
            // placeholder.
            if (item.SubItems.Count != 1 || item.SubItems[0].Tag == null) return;
            var data = item.SubItems[0].Tag as object[];
            var prefix = (string)data[0];
            var bo = data[1] as StiBusinessObject;
            var OnSetBusinessObjectField = data[2] as StiSetBusinessObjectFieldDelegate;

            // Removes the placeholder, then builds one real level from the packed prefix, object
            // and delegate.
            item.SubItems.Clear();
            FillMenuItems(bo, item, prefix, OnSetBusinessObjectField);
        }

        private static void Item_ExpandChange(object sender, EventArgs e)
        {
            var item = sender as BaseItem;
            item.ExpandChange -= Item_ExpandChange;

            var node = item.Tag as TreeNodeEx;
            // Without a tagged TreeNode on the item, the placeholder stays and nothing is built.
            if (node == null || node.Tag == null) return;

            var data = item.SubItems[0].Tag as object[];
            var componentContent = (string)data[0];
            var onSetField = data[1] as StiSetFieldDelegate;

            // Expands the node through the shared builder before refilling; if it still shows only
            // "Loading", FillMenuItems adds a new placeholder and reattaches this handler.
            dataBuilder.ExpandedNode(node, true);
            
            item.SubItems.Clear();
            FillMenuItems(node, item, componentContent, onSetField);            
        }
        #endregion Methods
    }
}
