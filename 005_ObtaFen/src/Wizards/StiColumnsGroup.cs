/*
 * The control copies a tree of selected columns into its own tree of check boxes and keeps each
 * column's checked state across rebuilds. Assigning a non-null tree to SelectedColumns runs Build.
 * Build first collects the Tags of the checked nodes in the current tree, then clears that tree.
 * It then recreates the nodes from the source tree, checks again those whose Tag was collected,
 * and expands the top level.
 */
namespace ObtaFen.Wizards
{
    #region StiColumnsGroup
    /// <summary>
    /// Interaction logic for StiColumnsGroup.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiColumnsGroup : System.Windows.Controls.UserControl
    {
        #region Fields
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView selectedColumns;
        #endregion

        #region Properties.Not Browsable
        /// <summary>
        /// Sets or sets a value indicates that the wizard should create Master-Detail relation between data sources.
        /// </summary>
        public bool IsMasterDetailWizard { get; set; }

        /// <summary>
        /// Gets or sets a TreeView, where selected columns are placed.
        /// </summary>
        public Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView SelectedColumns
        {
            get
            {
                return this.selectedColumns;
            }
            set
            {
                this.selectedColumns = value;
                // Assigning null only stores it; no rebuild happens and the old nodes stay.
                if (value != null) this.Build();
            }
        }
        #endregion

        #region Support Methods
        private void Build()
        {
            // Used as a set of Tags; storing each Tag as its own value lets the lookup in
            // BuildNodes test for non-null.
            var strs = new System.Collections.Hashtable();
            this.BuildStrs(strs, this.treeViewColumnsGroup.Items);

            // The checked Tags must be gathered before this clear, because clearing discards the
            // only record of them.
            this.treeViewColumnsGroup.Items.Clear();
            this.BuildNodes(strs, this.SelectedColumns.Items, this.treeViewColumnsGroup.Items);

            // Only top-level nodes are expanded; deeper levels are left as created.
            for (int index = 0; index < this.treeViewColumnsGroup.Items.Count; index++)
            {
                var node = this.treeViewColumnsGroup.Items[index] as Stimulsoft.Controls.Wpf.ControlsV3.NodeTreeViewItem;
                node.IsExpanded = true;
            }
        }

        private void BuildStrs(System.Collections.Hashtable strs, System.Windows.Controls.ItemCollection nodes)
        {
            foreach (System.Windows.Controls.TreeViewItem treeNode in nodes)
            {
                // Items that are not NodeTreeViewItem are skipped together with their whole
                // subtree.
                var node = treeNode as Stimulsoft.Controls.Wpf.ControlsV3.NodeTreeViewItem;
                if (node != null)
                {
                    if (node.IsChecked) strs[node.Tag] = node.Tag;
                    if (node.Items.Count > 0) this.BuildStrs(strs, node.Items);
                }
            }
        }

        private void BuildNodes(System.Collections.Hashtable strs, System.Windows.Controls.ItemCollection nodes, System.Windows.Controls.ItemCollection destNodes)
        {
            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem treeNode in nodes)
            {
                var node = Stimulsoft.Controls.Wpf.ControlsV3.NodeTreeViewItem.GetCheckedNodeTreeViewItem(this.GetTextFromTreeViewItem(treeNode), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ColumnsOrder());
                node.Tag = treeNode.Tag;
                destNodes.Add(node);

                // Matching is by Tag equality: a node tagged with the same object as a node
                // checked before the rebuild comes back checked.
                if (strs[treeNode.Tag] != null) node.IsChecked = true;
                if (treeNode.Items.Count > 0) this.BuildNodes(strs, treeNode.Items, node.Items);
            }
        }

        private string GetTextFromTreeViewItem(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
        {
            if (item == null) return null;
            var panel = item.Header as System.Windows.Controls.StackPanel;
            if (panel == null) return null;
            // The header must be a StackPanel whose second child is a TextBlock; any other header
            // shape yields null text.
            var text = panel.Children[1] as System.Windows.Controls.TextBlock;
            if (text == null) return null;
            return text.Text;
        }
        #endregion

        public StiColumnsGroup()
        {
            this.InitializeComponent();
            // In the designer the constructor stops here, so the right-button selection handling
            // is not attached.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnsGroup);
        }
    }
    #endregion
}
