/*
 * Rebuilds a checkable tree of columns, tvColumnsGroup, each time a source tree is assigned to
 * SelectedColumns, while keeping the user's earlier ticks. Build first records the Tags of every
 * checked node in the current tree. It then clears that tree, copies the source tree's structure
 * into fresh checkable nodes, re-checks the nodes whose Tag was recorded, and expands the top
 * level. Check state is matched by Tag, not by position or caption.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using ObtaFen.Images;
using System.Windows.Threading;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Localization;
using Microsoft.Win32;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiCloudColumnsGroup : UserControl
    {
        #region Properties
        private bool isMasterDetailWizard;
        public bool IsMasterDetailWizard
        {
            get
            {
                return isMasterDetailWizard;
            }
            set
            {
                isMasterDetailWizard = value;
            }
        }

        private StiTreeView selectedColumns;
        public StiTreeView SelectedColumns
        {
            get
            {
                return selectedColumns;
            }
            set
            {
                selectedColumns = value;
                // Each non-null assignment rebuilds the tree, even when the same tree is assigned
                // again; assigning null keeps the old nodes.
                if (value != null) Build();
            }
        }
        #endregion

        #region Methods
        private void Build()
        {
            var strs = new Hashtable();
            // The Tags must be gathered before Clear, because clearing throws away the only record
            // of what was checked.
            BuildStrs(strs, tvColumnsGroup.Items);
            tvColumnsGroup.Items.Clear();

            BuildNodes(strs, SelectedColumns.Items, tvColumnsGroup.Items);
            for (int index = 0; index < tvColumnsGroup.Items.Count; index++)
            {
                var node = tvColumnsGroup.Items[index] as NodeTreeViewItem;
                node.IsExpanded = true;
            }
        }

        private void BuildStrs(Hashtable strs, ItemCollection nodes)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                var node = item as NodeTreeViewItem;
                if (node != null)
                {
                    if (node.IsChecked)
                    {
                        // The Tag is stored as both key and value, so the Hashtable works as a set
                        // and duplicate Tags collapse into one entry.
                        strs[node.Tag] = node.Tag;
                    }
                    if (node.Items.Count > 0)
                    {
                        BuildStrs(strs, node.Items);
                    }
                }
            }
        }

        private void BuildNodes(Hashtable strs, ItemCollection nodes, ItemCollection destNodes)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                var node = NodeTreeViewItem.GetCheckedNodeTreeViewItem(GetTextFromTreeViewItem(item), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.ColumnsOrder()));
                node.Tag = item.Tag;
                destNodes.Add(node);
                // The Hashtable indexer returns null for a Tag that was never recorded, so such
                // nodes stay unchecked.
                if (strs[item.Tag] != null)
                {
                    node.IsChecked = true;
                }
                if (item.Items.Count > 0)
                {
                    BuildNodes(strs, item.Items, node.Items);
                }
            }
        }

        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return null;

            // The caption is taken from the second child of a StackPanel header; any other header
            // layout gives a null caption.
            var headerPanel = item.Header as StackPanel;
            if (headerPanel == null) return null;

            var text = headerPanel.Children[1] as TextBlock;
            if (text == null) return null;

            return text.Text;
        }
        #endregion

        #region Events
        public StiCloudColumnsGroup()
        {
            this.InitializeComponent();

            // In design mode the right-button selection setup is skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvColumnsGroup);
        }
        #endregion
    }
}
