/*
 * Supplies a property-grid drop-down for picking a data column from a tree, and returns the pick
 * as a string. EditValue fills the tree according to the edited object. A hierarchical band gets
 * only the non-calculated columns of its own data source or business object. Other objects get the
 * report dictionary, built through DataBuilder, and includeCalcColumn records whether calculated
 * columns are shown. EditValue then preselects the node matching the current dot-separated value,
 * attaches lazy expansion and double-click closing, and blocks in DropDownControl until the
 * drop-down closes. The node selected at that point decides the result: the old value, an empty
 * string, a bare column name or a full column path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components.Design
{
    public class StiDataColumnEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Set by EditValue and read whenever a node is expanded, so that children built later
        /// include calculated columns exactly when the initial tree did.
        /// </summary>
        private bool includeCalcColumn = false;
        /// <summary>
        /// One builder both fills the tree in EditValue and expands its nodes afterwards, in
        /// BeforeExpand and in SelectDataSourceNode.
        /// </summary>
        protected StiDataBuilder DataBuilder { get; set; } = new StiDataBuilder();
        /// <summary>
        /// Service and TreeView are replaced at the start of each EditValue call and read by the
        /// event handlers, so they only matter while a drop-down is open.
        /// </summary>
        protected StiTreeView TreeView { get; set; }

        protected IWindowsFormsEditorService Service { get; set; }
        #endregion

        /// <summary>
        /// Draws the preview shown beside a value in the property grid and draws nothing for a null
        /// value. At the base scale it centers the data-column image in the bounds. At other scales
        /// it draws a gray outlined strip with a horizontal line through its middle.
        /// </summary>
        public static void PaintDataColumnMarker(PaintValueEventArgs e)
        {
            if (e.Value == null) return;
            var rect = e.Bounds;
            var g = e.Graphics;

            StiDrawing.FillRectangle(g, StiUX.ItemBackground, rect);

            if (StiScaleUI.Id == SystemScaleID.x1)
            {
                int imageWidth = StiDataImages.ImageWidth;
                int imageHeight = StiDataImages.ImageHeight;

                // Centering example: bounds 20 wide at X 0 and an image 16 wide give x = 0 + (20 -
                // 16) / 2 = 2.
                int x = rect.X + (rect.Width - imageWidth) / 2;
                int y = rect.Y + (rect.Height - imageHeight) / 2;
                
                Rectangle imageRect = new Rectangle(x, y, imageWidth, imageHeight);

                g.DrawImage(StiDataImages.Get("DataColumn"), imageRect);
            }
            else
            {
                // The strip is inset by 2 pixels on each side, is StiScaleUI.I5 tall, and is
                // centered vertically in the original bounds.
                rect = new Rectangle(rect.X + 2, rect.Y + (rect.Height - StiScaleUI.I5) / 2, rect.Width - 4, StiScaleUI.I5);
                
                StiDrawing.FillRectangle(g, StiUX.ItemBackground, rect);
                
                // DrawRectangle strokes one pixel past Width and Height, so without this shrink
                // the right and bottom edges would fall outside the filled strip.
                rect.Width--;
                rect.Height--;
                g.DrawRectangle(Pens.Gray, rect);
                g.DrawLine(Pens.Gray, rect.X + StiScaleUI.I2, rect.Y + rect.Height / 2, rect.Right - StiScaleUI.I2, rect.Y + rect.Height / 2);
            }
        }

        #region Events
        /// <summary>
        /// Closes the drop-down when the selection is the none entry or a data column, which lets
        /// the pending DropDownControl call in EditValue return. A double-click on any other node,
        /// such as a data source or relation, leaves the drop-down open so that it can be expanded.
        /// The method is virtual so that a subclass can also record a result before closing.
        /// </summary>
        protected virtual void TreeView_DoubleClick(Object sender, EventArgs e)
        {
            if (TreeView.SelectedNode == null)
            {
                Service.CloseDropDown();
            }

            // The none entry is recognized only by its localized text, the same comparison
            // EditValue uses to return an empty string.
            if (TreeView.SelectedNode.Text == Loc.GetEnum("DialogResultNone"))
            {
                Service.CloseDropDown();
            }

            if (TreeView.SelectedNode.Tag is StiDataColumn)
            {
                Service.CloseDropDown();
            }
        }

        /// <summary>
        /// Builds a node's children only when it is about to expand, so the tree is not built all
        /// at once. Untagged nodes and nodes that are not TreeNodeEx are left as they are.
        /// </summary>
        protected void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNodeEx currentNode = e.Node as TreeNodeEx;          
            if (currentNode != null && e.Node.Tag != null)
            {
                DataBuilder.ExpandedNode(currentNode, includeCalcColumn);
            }
        }
        #endregion

        #region UITypeEditor methods
        public override void PaintValue(PaintValueEventArgs e)
        {
            PaintDataColumnMarker(e);
        }

        /// <summary>
        /// Returning true makes the grid call PaintValue for each value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// A drop-down is offered only when there is an edited instance. Without one, the base
        /// style applies, which offers no editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Walks the tree one path segment at a time, comparing strs[index] with each node's name;
        /// a relation node is compared by NameInSource instead of its text. The first match ends
        /// the search at this level, and if nothing matches, nothing is selected. Example: for
        /// "Orders.Customers.Name", a match on Orders expands that node, builds its children and
        /// recurses with index 1 into them.
        /// </summary>
        protected void SelectDataSourceNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            var value = strs[index];
            foreach (TreeNode node in nodes)
            {
                var text = node.Text;
                if (node.Tag is StiDataRelation)
                    text = (node.Tag as StiDataRelation).NameInSource;

                // Only the node side passes through CorrectName; the path segment is compared as
                // stored.
                text = StiNameValidator.CorrectName(text, false);
                if (text == value)
                {
                    // A leaf or the path's last segment is selected; a matched node with children
                    // is expanded, its children built, and the search continues with the next segment.
                    if (node.Nodes.Count == 0 || index + 1 >= strs.Length)
                        view.SelectedNode = node;
                    else
                    {
                        // EditValue calls this before it attaches the BeforeExpand handler, so
                        // expanding here raises no build. The children are therefore built
                        // directly.
                        if (!node.IsExpanded)
                        {
                            node.Expand();

                            TreeNodeEx currentNode = node as TreeNodeEx;
                            if (currentNode != null && node.Tag != null)
                            {
                                DataBuilder.ExpandedNode(currentNode, includeCalcColumn);
                            }
                        }
                        SelectDataSourceNode(strs, index + 1, node.Nodes, view);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Depth-first search for a non-category variable whose Name equals str. After each
        /// recursive call, a non-null SelectedNode ends the search, so the first match in tree
        /// order wins.
        /// </summary>
        protected void SelectVariableNode(string str, TreeNodeCollection nodes, TreeView view)
        {
            foreach (TreeNode node in nodes)
            {
                var variable = node.Tag as StiVariable;
                if (variable != null && !variable.IsCategory && variable.Name == str)
                {
                    view.SelectedNode = node;
                    return;
                }

                if (node.Nodes.Count > 0)
                {
                    SelectVariableNode(str, node.Nodes, view);
                    if (view.SelectedNode != null) return;
                }
            }
        }

        /// <summary>
        /// Returns null, not the old value, when the context, instance or provider is missing.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            TreeView = StiDataTreeViewBuilder.CreateDataTreeView(Service, true);

            // A hierarchical band lists the columns of its data source, or otherwise those of its
            // business object, as flat top-level nodes, leaving out calculated columns.
            StiHierarchicalBand heararchicalBand = context.Instance as StiHierarchicalBand;
            if (heararchicalBand != null && !heararchicalBand.IsDataSourceEmpty)
            {
                foreach (StiDataColumn column in heararchicalBand.DataSource.Columns)
                {
                    if (!(column is StiCalcDataColumn))
                    {
                        var node = new TreeNode(column.Name)
                        {
                            SelectedImageKey = "DataColumn",
                            ImageKey = "DataColumn",
                        };
                        node.Tag = column;
                        TreeView.Nodes.Add(node);
                    }
                }
            }
            else if (heararchicalBand != null && !heararchicalBand.IsBusinessObjectEmpty)
            {
                foreach (StiDataColumn column in heararchicalBand.BusinessObject.Columns)
                {
                    if (!(column is StiCalcDataColumn))
                    {
                        var node = new TreeNode(column.Name)
                        {
                            SelectedImageKey = "DataColumn",
                            ImageKey = "DataColumn",
                        };
                        node.Tag = column;
                        TreeView.Nodes.Add(node);
                    }
                }
            }
            else if (context.Instance is StiSeriesInteraction interaction)
            {
                DataBuilder.Build(TreeView.Nodes, (interaction.GetReport() as StiReport).Dictionary, true, true, false);
                includeCalcColumn = true;
            }
            else if (context.Instance is StiComponent component)
            {
                DataBuilder.Build(TreeView.Nodes, component.Report.Dictionary, true, false, false);
                includeCalcColumn = false;
            }
            else if (context.Instance is StiDataBindingsCollection collection)
            {
                DataBuilder.Build(TreeView.Nodes, (collection.Control as StiComponent).Report.Dictionary, true, true, false);
                includeCalcColumn = true;
            }
            else if (context.Instance is IStiSeriesParent parent)
            {
                DataBuilder.Build(TreeView.Nodes, parent.Parent.Report.Dictionary, true, true, false);
                includeCalcColumn = true;
            }

            // A null value becomes a single empty segment. Example: "Products.Name" splits into
            // "Products" and "Name".
            var strs = ((string)value ?? string.Empty).Split('.');
            SelectDataSourceNode(strs, 0, TreeView.Nodes, TreeView);

            if (TreeView.SelectedNode == null)
            {
                // Falls back to the first root node so the drop-down opens with a selection.
                TreeView.SelectedNode = TreeView.Nodes[0];
            }

            // Attached only after preselection; see SelectDataSourceNode.
            TreeView.BeforeExpand += TreeView_BeforeExpand;
            TreeView.DoubleClick += TreeView_DoubleClick;

            // Blocks until the drop-down closes; the selection made in the meantime is read below.
            Service.DropDownControl(TreeView);

            TreeView.ImageList = null;

            if (TreeView.SelectedNode == null) 
                return value;

            if (TreeView.SelectedNode.Text == Loc.GetEnum("DialogResultNone")) //Clear value:
                return string.Empty;


            // A selected node without a column tag keeps the old value.
            StiDataColumn dataColumn = TreeView.SelectedNode.Tag as StiDataColumn;
            if (dataColumn == null)
                return value;

            // A band's columns are top-level nodes, so only the bare name is returned. Other
            // columns get their full path from the node chain.
            if (context.Instance is StiHierarchicalBand)
                return dataColumn.Name;

            return StiDataBuilder.GetColumnPathFromNode(TreeView.SelectedNode, true, false);
        }
        #endregion
    }
}
