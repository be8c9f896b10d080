/*
 * Tree view of data adapter categories. Build fills it from a data collection, either for one
 * given adapter or for every enabled adapter registered in StiOptions.Services.DataAdapters. The
 * constructor runs the designer setup and then, outside design mode, scales the images and row
 * height and localizes the expand and collapse menu items. Checking a node pushes its new state
 * down to every descendant, and the context menu expands or collapses the whole tree.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    [ToolboxItem(false)]
    public partial class StiDataControl : UserControl
    {
        #region Methods
        public void Localize()
        {
            this.miExpandAll.Text = StiLocalization.Get("Report", "ExpandAll");
            this.miCollapseAll.Text = StiLocalization.Get("Report", "CollapseAll");
        }

        private void DoScaling()
        {
            var imageListData = new System.Windows.Forms.ImageList
            {
                ImageSize = new System.Drawing.Size(StiScaleUI.I16, StiScaleUI.I16),
                ColorDepth = ColorDepth.Depth32Bit,
            };

            // The order sets the image indices: 0 is the database icon and 1 is the data source
            // icon.
            imageListData.Images.Add(StiReportImages.Dictionary.Database(StiImageSize.Double, true));
            imageListData.Images.Add(StiReportImages.Dictionary.DataSource(StiImageSize.Normal, true));
            this.tvData.ImageList = imageListData;
            // Row height follows the vertical UI scale and rounds up, for example 16 × 1.3 = 20.8,
            // which becomes 21.
            this.tvData.ItemHeight = (int)Math.Ceiling(16 * StiScaleUI.Y);

            miExpandAll.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ExpandAll(StiImageSize.Normal, true);
            miCollapseAll.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.CollapseAll(StiImageSize.Normal, true);
        }

        public void Build(StiDataCollection dataStore)
        {
            Build(dataStore, null);
        }

        private void MenuItemCollapseAll_Click(object sender, EventArgs e)
        {
            tvData.CollapseAll();
        }

        private void MenuItemExpandAll_Click(object sender, EventArgs e)
        {
            tvData.ExpandAll();
        }

        private void TreeViewData_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // BeforeCheck fires before the node's state flips, so the inverted current value is
            // the state the node is about to take.
            NodeSetCheck(e.Node, !e.Node.Checked);
        }

        /// <summary>
        /// Walks every descendant depth-first and sets each one to the same state.
        /// </summary>
        private static void NodeSetCheck(TreeNode node, bool check)
        {
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = check;
                NodeSetCheck(child, check);
            }
        }

        public void Build(StiDataCollection dataStore, StiDataAdapterService dataAdapter)
        {
            // The tree is cleared first, so each call replaces the tree rather than appending to
            // it.
            this.tvData.Nodes.Clear();

            if (dataAdapter == null)
            {
                foreach (var da in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
                {
                    // If one adapter's categories fail to build, that adapter is skipped and the
                    // remaining adapters still load.
                    try
                    {
                        var node = StiDataAdapterService.GetDataAdapterCategories(da, dataStore);
                        // Only the children of the returned root node are added, so the root
                        // itself never appears in the tree.
                        var nodes = new TreeNode[node.Nodes.Count];
                        node.Nodes.CopyTo(nodes, 0);
                        tvData.Nodes.AddRange(nodes);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                try
                {
                    var node = StiDataAdapterService.GetDataAdapterCategories(dataAdapter, dataStore);
                    var nodes = new TreeNode[node.Nodes.Count];
                    node.Nodes.CopyTo(nodes, 0);
                    tvData.Nodes.AddRange(nodes);
                }
                catch
                {
                }
            }
        }
        #endregion

        public StiDataControl()
        {
            InitializeComponent();
            // In design mode the control stops after layout, with no images and no localized text.
            if (this.DesignMode) return;

            this.DoScaling();
            this.Localize();
        }
    }
}
