/*
 * A WPF control that shows a checkable copy of the tree held in SelectedColumns. Assigning a
 * non-null tree rebuilds the copy. First it records the Tag of every checked node, then it clears
 * the copy, then it mirrors the source tree's structure and header text into new nodes. Nodes
 * whose Tag was recorded are checked again, so checks survive a rebuild even if the node has
 * moved.
 */
namespace Stimulsoft.Report.WpfDesign.Wizards
{
    using System.Collections;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Images;

    [DesignTimeVisible(false)]
	public partial class StiColumnsGroup : UserControl
	{
		#region Fields
        private bool isMasterDetailWizard = false;
        private StiTreeView selectedColumns;
        #endregion

        #region Properties
        public bool IsMasterDetailWizard
        {
            get
            {
                return this.isMasterDetailWizard;
            }
            set
            {
                this.isMasterDetailWizard = value;
            }
        }

        public StiTreeView SelectedColumns
        {
            get
            {
                return this.selectedColumns;
            }
            set
            {
                this.selectedColumns = value;
                // Assigning null stores it but leaves the current tree and its checks as they are.
                if (value != null)
                {
                    this.Build();
                }
            }
        }
        #endregion

        #region Methods
        private void Build()
        {
            // Used as a set of Tags, where key and value are the same object.
            var hash = new Hashtable();
            this.BuildStrs(hash, this.tvColumnsGroup.Items);
            // Clearing must follow BuildStrs, or the check states would be lost before they are
            // read.
            this.tvColumnsGroup.Items.Clear();
            this.BuildNodes(hash, this.SelectedColumns.Items, this.tvColumnsGroup.Items);

            // Only top-level nodes are expanded; deeper levels keep their default state.
            for (int index = 0; index < this.tvColumnsGroup.Items.Count; index++)
            {
                var node = this.tvColumnsGroup.Items[index] as NodeTreeViewItem;
                node.IsExpanded = true;
            }
        }

        private void BuildStrs(Hashtable strs, ItemCollection nodes)
        {
            // Items that are not NodeTreeViewItem are skipped along with their children.
            foreach (StiTreeViewItem item in nodes)
            {
                var node = item as NodeTreeViewItem;
                if (node != null)
                {
                    // Only a value of exactly true counts, so unchecked or null (indeterminate)
                    // states are not recorded.
                    if (node.IsChecked == true)
                    {
                        strs[node.Tag] = node.Tag;
                    }
                    if (node.Items.Count > 0)
                    {
                        // Children are searched even when their parent is unchecked.
                        this.BuildStrs(strs, node.Items);
                    }
                }
            }
        }

        private void BuildNodes(Hashtable strs, ItemCollection nodes, ItemCollection destNodes)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                var node = NodeTreeViewItem.GetCheckedNodeTreeViewItem(this.GetTextFromTreeViewItem(item), StiControlsWpfImages.Dictionary.ColumnsOrder());
                node.Tag = item.Tag;
                destNodes.Add(node);
                // The Hashtable indexer returns null for a missing key, so only nodes whose Tag
                // was checked before come back checked.
                if (strs[item.Tag] != null)
                {
                    node.IsChecked = true;
                }
                if (item.Items.Count > 0)
                {
                    this.BuildNodes(strs, item.Items, node.Items);
                }
            }
        }

        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null)
                return null;

            // The header must be a StackPanel whose second child is a TextBlock; any other shape
            // gives null text.
            var panel = item.Header as StackPanel;
            if (panel == null)
                return null;

            var textBlock = panel.Children[1] as TextBlock;
            if (textBlock == null)
                return null;

            return textBlock.Text;
        }
        #endregion

        public StiColumnsGroup()
		{
			this.InitializeComponent();
            // In the designer, the constructor returns before the right-button selection handling
            // is attached.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumnsGroup);
		}
	}
}
