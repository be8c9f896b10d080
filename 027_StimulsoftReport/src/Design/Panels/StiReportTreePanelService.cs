using System;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Panels
{
    /// <summary>
    /// The panel of the report's tree: the report, its pages and, under each page, its components as they are
    /// nested. Choosing a component shows its page and makes it the only selected component; the tree follows
    /// the changes of the components and of the selection.
    /// </summary>
    [StiServiceBitmap(typeof(StiReportTreePanelService), "Stimulsoft.Report.Design.ImagesLight.Panels.ReportTree.png", null, "Stimulsoft.Report.Design.ImagesDark.Panels.ReportTree.png", null)]
    public class StiReportTreePanelService : StiPanelService
    {
        #region Fields
        private TreeView treeView;
        private bool isBuilding;
        #endregion

        #region Properties
        public override string ServiceName => StiLocalization.Get("Panels", "ReportTree");

        public override DockStyle DockStyle => DockStyle.Right;
        #endregion

        #region Methods
        public static StiReportTreePanelService GetService(StiDesignerControl designer)
        {
            var services = GetPanelServices(designer);
            if (services == null) return null;

            foreach (var service in services)
            {
                if (service is StiReportTreePanelService treeService) return treeService;
            }
            return null;
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            this.treeView = new TreeView
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                BackColor = StiUX.InputBackground,
                ForeColor = StiUX.InputForeground
            };
            this.treeView.AfterSelect += this.TreeView_AfterSelect;
            this.DockingContainer.Controls.Add(this.treeView);
            this.DockingItem.Image = StiReportDesignImages.Actions.ReportTree(StiImageSize.Small);

            designer.ComponentsChanged += this.Designer_Changed;
            designer.SelectedObjectsChanged += this.Designer_Changed;

            BuildTree();
        }

        /// <summary>
        /// Builds the tree of the designer's report again and selects the node of the selected component.
        /// </summary>
        public void BuildTree()
        {
            if (this.treeView == null) return;

            this.isBuilding = true;
            try
            {
                this.treeView.BeginUpdate();
                this.treeView.Nodes.Clear();

                var report = Designer?.Report;
                if (report == null) return;

                var reportNode = new TreeNode(string.IsNullOrEmpty(report.ReportName) ? "Report" : report.ReportName) { Tag = report };
                this.treeView.Nodes.Add(reportNode);

                TreeNode selectedNode = null;
                foreach (StiPage page in report.Pages)
                {
                    var pageNode = AddNode(reportNode.Nodes, page, ref selectedNode);
                    if (page == report.GetCurrentPage()) pageNode.Expand();
                }
                reportNode.Expand();

                this.treeView.SelectedNode = selectedNode;
            }
            finally
            {
                this.treeView.EndUpdate();
                this.isBuilding = false;
            }
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, StiComponent component, ref TreeNode selectedNode)
        {
            var node = new TreeNode(component.Name) { Tag = component };
            nodes.Add(node);

            if (component.IsSelected && !(component is StiPage) && selectedNode == null)
                selectedNode = node;

            if (component is StiContainer container)
            {
                foreach (StiComponent child in container.Components)
                {
                    AddNode(node.Nodes, child, ref selectedNode);
                }
            }
            return node;
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.isBuilding || Designer?.Report == null) return;

            var component = e.Node?.Tag as StiComponent;
            var page = component?.Page;
            if (page == null) return;

            var report = Designer.Report;
            var pageIndex = report.Pages.IndexOf(page);
            if (pageIndex != -1 && report.CurrentPage != pageIndex)
            {
                report.CurrentPage = pageIndex;
                Designer.SelectTabPage(page);
            }

            page.ResetSelection();
            if (!(component is StiPage))
                component.Select();

            this.isBuilding = true;
            try
            {
                Designer.InvokeSelectedObjectsChanged();
            }
            finally
            {
                this.isBuilding = false;
            }
            Designer.Refresh();
        }

        private void Designer_Changed(object sender, EventArgs e)
        {
            if (!this.isBuilding)
                BuildTree();
        }

        public override void Dispose()
        {
            if (Designer != null)
            {
                Designer.ComponentsChanged -= this.Designer_Changed;
                Designer.SelectedObjectsChanged -= this.Designer_Changed;
            }
            if (this.treeView != null)
            {
                this.treeView.AfterSelect -= this.TreeView_AfterSelect;
                this.treeView.Dispose();
                this.treeView = null;
            }
            base.Dispose();
        }
        #endregion
    }
}
