/*
 * Edits the sorting settings of one StiInteraction. A check box mirrors SortingEnabled, and a tree
 * lists the columns of each data band in the component's report that has a data source or a
 * business object. The constructor copies the flag, then localizes, builds the tree and sets the
 * image. Build reselects the node that matches the stored SortingColumn path. Child nodes are
 * filled lazily through ExpandTreeNode, both when the user expands a node and while SelectNode
 * walks a path. Save writes the check box and the selected column back to the interaction; until
 * it is called the interaction is left unchanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using StiCheckBox = Stimulsoft.Controls.StiCheckBox;
using StiPanel = Stimulsoft.Controls.StiPanel;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public class StiInteractionSortControl : UserControl
    {
        private StiComponent comp;
        private StiInteraction interaction;
        private IContainer components;
        private StiPanel panelTop;
        private StiCheckBox checkBoxSortingEnabled;
        private StiHeaderPanel groupBoxSortingColumn;
        internal StiTreeView treeViewDataColumn;
        private StiPanelBox panelBoxDataColumn;
        private StiNothingControl nothingDataColumn;
        /// <summary>
        /// Shared by Build and ExpandTreeNode, so nodes created at build time are later expanded by
        /// the same builder instance.
        /// </summary>
        private Stimulsoft.Report.Dictionary.StiDataBuilder dataBuilder = new Stimulsoft.Report.Dictionary.StiDataBuilder();

        public StiInteractionSortControl(StiComponent comp, StiInteraction interaction)
        {
            this.InitializeComponent();
            // In the designer the constructor stops after layout and leaves comp and interaction
            // null, which Build and Save would dereference.
            if (DesignMode) return;

            this.comp = comp;
            this.interaction = interaction;

            this.checkBoxSortingEnabled.Checked = interaction.SortingEnabled;

            this.Localize();
            this.Build();
            this.DoScaling();
        }

        public void Localize()
        {
            this.checkBoxSortingEnabled.Text = StiLocalization.Get("PropertyMain", "SortingEnabled");

            this.nothingDataColumn.EmptyText = Base.Localization.Loc.Get("Errors", "DataNotFound");
            this.groupBoxSortingColumn.Text = StiLocalization.Get("PropertyMain", "SortingColumn");
        }

        /// <summary>
        /// Empty text for SortingColumn means no column is selected.
        /// </summary>
        public void Save()
        {
            this.interaction.SortingEnabled = this.checkBoxSortingEnabled.Checked;

            string sortingColumn = string.Empty;

            if (this.treeViewDataColumn.SelectedNode != null)
            {
                // The "No" placeholder that Build puts first clears the column. A selected node
                // whose Tag is not a StiDataColumn, such as a band root, also leaves the column
                // empty.
                if (this.treeViewDataColumn.SelectedNode.Text == StiLocalization.Get("Report", "No"))
                {
                    sortingColumn = string.Empty;
                }
                else if (this.treeViewDataColumn.SelectedNode.Tag is StiDataColumn)
                {
                    sortingColumn = Stimulsoft.Report.Dictionary.StiDataBuilder.GetDataBandColumnPathFromNode(this.treeViewDataColumn.SelectedNode, true);
                }
            }

            if (string.IsNullOrEmpty(sortingColumn))
            {
                this.interaction.SortingColumn = string.Empty;
            }
            else
            {
                this.interaction.SortingColumn = sortingColumn;
            }
        }

        internal bool IsNotEmpty
        {
            get
            {
                // True only when sorting is on and the selected node holds a StiDataColumn; a band
                // root, the "No" node or no selection gives false.
                if (this.checkBoxSortingEnabled.Checked)
                {
                    TreeNode altDataNode = this.treeViewDataColumn.SelectedNode;
                    return altDataNode?.Tag is StiDataColumn;
                }
                return false;
            }
        }

        private void DoScaling()
        {
            this.nothingDataColumn.EmptyImage = StiReportDesignImages.Actions.Dictionary(StiImageSize.Double, false);
        }

        private void Build()
        {
            this.treeViewDataColumn.ImageList = StiDataImages.Images;

            // A band with both a data source and a business object gets two root nodes, and both
            // are labelled with the band's ToString.
            StiComponentsCollection components = this.comp.Report.GetComponents();
            foreach (StiComponent component in components)
            {
                var dataBand = component as Stimulsoft.Report.Components.StiDataBand;
                if (dataBand != null && dataBand.DataSource != null)
                {
                    TreeNodeEx node = new TreeNodeEx();
                    this.dataBuilder.BuildDataSource(dataBand.DataSource, ref node, true, false);
                    node.Text = dataBand.ToString();
                    node.Tag = dataBand;
                    this.treeViewDataColumn.Nodes.Add(node);
                }
                if (dataBand != null && dataBand.BusinessObject != null)
                {
                    TreeNodeEx node = new TreeNodeEx();
                    this.dataBuilder.BuildBusinessObject(dataBand.BusinessObject, ref node, true);
                    node.Text = dataBand.ToString();
                    node.Tag = dataBand;
                    this.treeViewDataColumn.Nodes.Add(node);
                }
            }

            // The "No" node is added only when at least one band node exists. With an empty tree
            // nothing is selected and the empty-state control is shown instead.
            if (this.treeViewDataColumn.Nodes.Count > 0)
            {
                var node = new TreeNode(StiLocalization.Get("Report", "No"))
                {
                    ImageKey = "Close",
                    SelectedImageKey = "Close"
                };
                this.treeViewDataColumn.Nodes.Insert(0, node);

                string sortingColumn = this.interaction.SortingColumn;

                // Stored paths may be wrapped in braces. "{A.B.C}" becomes "A.B.C" and splits into
                // A, B and C, and each segment is matched one tree level deeper.
                if (sortingColumn.StartsWith("{"))
                {
                    sortingColumn = sortingColumn.Remove(0, 1);
                }
                if (sortingColumn.EndsWith("}"))
                {
                    sortingColumn = sortingColumn.Remove(sortingColumn.Length - 1, 1);
                }
                var strs = sortingColumn.Split('.');
                this.SelectNode(strs, 0, this.treeViewDataColumn.Nodes, this.treeViewDataColumn);
                // If the stored path matches nothing, including an empty path, the "No" node at
                // index 0 is selected.
                if (this.treeViewDataColumn.SelectedNode == null)
                {
                    this.treeViewDataColumn.SelectedNode = this.treeViewDataColumn.Nodes[0];
                }
                this.treeViewDataColumn.Focus();
            }
            this.nothingDataColumn.Visible = this.treeViewDataColumn.Nodes.Count == 0;
        }

        /// <summary>
        /// Matches one path segment per tree level against the node text, or against NameInSource
        /// for relation nodes, after passing it through CorrectName. Only the first match on a
        /// level is followed; siblings are never retried. Only a leaf reached at the last segment
        /// gets selected. For A, B, C, a leaf matched at B returns false. A node with children
        /// matched at C recurses with index 3 and returns false.
        /// </summary>
        private bool SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            if (strs.Length <= index) 
                return false;

            string name = strs[index];
            foreach (TreeNode node in nodes)
            {
                string text = (node.Tag is StiDataRelation)
                    ? ((StiDataRelation)node.Tag).NameInSource 
                    : node.Text;

                text = StiNameValidator.CorrectName(text, this.comp?.Report, false);

                if (text == name)
                {
                    if (node.Nodes.Count == 0)
                    {
                        if (strs.Length - 1 != index)
                            return false;
                        
                        view.SelectedNode = node;
                        return true;
                    }
                    else
                    {
                        // A single "Loading" child marks children that are not built yet, so they
                        // are expanded before the recursion searches them.
                        if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
                        {
                            this.ExpandTreeNode(node);
                            node.Expand();
                        }
                        return this.SelectNode(strs, index + 1, node.Nodes, view);
                    }
                }
            }
            return false;
        }

        private void ExpandTreeNode(TreeNode node)
        {
            var treeNodeEx = node as TreeNodeEx;
            // Only TreeNodeEx nodes with a Tag can be expanded; plain nodes such as "No" are
            // ignored.
            if (treeNodeEx == null || node.Tag == null) return;

            if (node.Tag is StiDataBand dataBandNode)
            {
                // A band root passes its data source to the builder, or its business object when
                // the data source is null.
                var dataSourceBusinessObject = (object)dataBandNode.DataSource ?? dataBandNode.BusinessObject;
                this.dataBuilder.ExpandedNode(treeNodeEx, true, dataSourceBusinessObject);
            }
            else
            {
                this.dataBuilder.ExpandedNode(treeNodeEx, true);
            }
        }

        private void TreeViewDataColumn_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            this.ExpandTreeNode(e.Node);
        }

        private void TreeViewDataColumn_SizeChanged(object sender, EventArgs e)
        {
            // Centers the empty-state control over the tree. For example, a tree width of 731 and
            // a control width of 388 give Left = (731 - 388) / 2 = 171.
            this.nothingDataColumn.Left = (this.treeViewDataColumn.Width - this.nothingDataColumn.Width) / 2;
            this.nothingDataColumn.Top = (this.treeViewDataColumn.Height - this.nothingDataColumn.Height) / 2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the check-box panel at the top and fills the header panel with the column tree,
        /// then wires the tree's BeforeExpand and SizeChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new StiPanel();
            this.checkBoxSortingEnabled = new StiCheckBox();
            this.groupBoxSortingColumn = new StiHeaderPanel();
            this.panelBoxDataColumn = new StiPanelBox();
            this.nothingDataColumn = new StiNothingControl();
            this.treeViewDataColumn = new StiTreeView();
            this.panelTop.SuspendLayout();
            this.groupBoxSortingColumn.SuspendLayout();
            this.panelBoxDataColumn.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.checkBoxSortingEnabled);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new Padding(6);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(800, 93);
            this.panelTop.TabIndex = 6;
            // 
            // checkBoxSortingEnabled
            // 
            this.checkBoxSortingEnabled.Location = new System.Drawing.Point(24, 24);
            this.checkBoxSortingEnabled.Margin = new Padding(6);
            this.checkBoxSortingEnabled.Name = "checkBoxSortingEnabled";
            this.checkBoxSortingEnabled.Size = new System.Drawing.Size(586, 48);
            this.checkBoxSortingEnabled.TabIndex = 0;
            this.checkBoxSortingEnabled.Text = "Sorting Enabled";
            // 
            // groupBoxSortingColumn
            // 
            this.groupBoxSortingColumn.Controls.Add(this.panelBoxDataColumn);
            this.groupBoxSortingColumn.Dock = DockStyle.Fill;
            this.groupBoxSortingColumn.Location = new System.Drawing.Point(0, 93);
            this.groupBoxSortingColumn.Margin = new Padding(6);
            this.groupBoxSortingColumn.Name = "groupBoxSortingColumn";
            this.groupBoxSortingColumn.Size = new System.Drawing.Size(800, 676);
            this.groupBoxSortingColumn.TabIndex = 7;
            this.groupBoxSortingColumn.TabStop = false;
            this.groupBoxSortingColumn.Text = "Sorting Column";
            // 
            // panelBoxDataColumn
            // 
            this.panelBoxDataColumn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelBoxDataColumn.Controls.Add(this.nothingDataColumn);
            this.panelBoxDataColumn.Controls.Add(this.treeViewDataColumn);
            this.panelBoxDataColumn.Location = new System.Drawing.Point(24, 77);
            this.panelBoxDataColumn.Name = "panelBoxDataColumn";
            this.panelBoxDataColumn.Padding = new Padding(12);
            this.panelBoxDataColumn.Size = new System.Drawing.Size(755, 572);
            this.panelBoxDataColumn.TabIndex = 3;
            // 
            // nothingDataColumn
            // 
            this.nothingDataColumn.BackFill = StiFill.Window;
            this.nothingDataColumn.Location = new System.Drawing.Point(198, 192);
            this.nothingDataColumn.Margin = new Padding(6);
            this.nothingDataColumn.Name = "nothingDataColumn";
            this.nothingDataColumn.Size = new System.Drawing.Size(388, 189);
            this.nothingDataColumn.TabIndex = 2;
            // 
            // treeViewDataColumn
            // 
            this.treeViewDataColumn.BorderStyle = BorderStyle.None;
            this.treeViewDataColumn.Dock = DockStyle.Fill;
            this.treeViewDataColumn.Location = new System.Drawing.Point(12, 12);
            this.treeViewDataColumn.Margin = new Padding(6);
            this.treeViewDataColumn.Name = "treeViewDataColumn";
            this.treeViewDataColumn.Size = new System.Drawing.Size(731, 548);
            this.treeViewDataColumn.TabIndex = 0;
            this.treeViewDataColumn.BeforeExpand += new TreeViewCancelEventHandler(this.TreeViewDataColumn_BeforeExpand);
            this.treeViewDataColumn.SizeChanged += new EventHandler(this.TreeViewDataColumn_SizeChanged);
            // 
            // StiInteractionSortControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxSortingColumn);
            this.Controls.Add(this.panelTop);
            this.Margin = new Padding(6);
            this.Name = "StiInteractionSortControl";
            this.Size = new System.Drawing.Size(800, 769);
            this.panelTop.ResumeLayout(false);
            this.groupBoxSortingColumn.ResumeLayout(false);
            this.panelBoxDataColumn.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
