using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.CrossTab
{
    /// <summary>
    /// Dialog for the data of a cross-tab: its data source, the relation to its master, the sorting and the
    /// filters of its rows. OK writes the choice into the cross-tab; Cancel and Escape close without saving.
    /// </summary>
    public class StiCrossTabDataSourceForm : StiForm
    {
        #region Enums
        /// <summary>
        /// The page the form opens on; the values are the order of the pages.
        /// </summary>
        public enum StartTab
        {
            DataSource = 0,
            DataRelation = 1,
            Sort = 2,
            Filters = 3
        }
        #endregion

        #region Fields
        private readonly StiCrossTab crossTab;
        private StiTabControl tabControl;
        private StiTabPage pageDataSource;
        private StiTabPage pageDataRelation;
        private StiTabPage pageSort;
        private StiTabPage pageFilters;
        private StiTreeViewUX tvDataSources;
        private StiTreeViewUX tvRelations;
        private StiColumnsSort columnsSort;
        private StiColumnsFilters columnsFilters;
        private StiButtonPanel panelButtons;
        private StiButton btOk;
        private StiButton btCancel;
        #endregion

        public StiCrossTabDataSourceForm(StiCrossTab crossTab, StartTab startTab)
        {
            this.crossTab = crossTab;
            this.InitializeNetCoreFont();
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.Localize();
            this.DoScaling();

            this.tvDataSources.ImageList = StiDataImages.Images;
            this.tvRelations.ImageList = StiDataImages.Images;

            // The cross-tab has no switch for its filters: they are always applied.
            this.columnsFilters.cbFilterOn.Visible = false;
            this.columnsFilters.Report = crossTab.Report;

            BuildDataSources();
            RefreshDataSourcePages();

            // After the data source: a new data source clears the sorting of the columns control.
            this.columnsSort.Sort = crossTab.Sort;
            this.columnsFilters.BuildFilters(crossTab.Filters);
            this.columnsFilters.FilterMode = crossTab.FilterMode;

            this.tabControl.SelectedIndex = (int)startTab;

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
            this.ShowIcon = false;
        }

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Components", "StiCrossTab");
            this.pageDataSource.Text = StiLocalization.Get("PropertyMain", "DataSource");
            this.pageDataRelation.Text = StiLocalization.Get("PropertyMain", "Relation");
            this.pageSort.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageFilters.Text = StiLocalization.Get("PropertyMain", "Filters");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void DoScaling()
        {
            this.pageDataSource.Image = StiReportDesignImages.Tasks.DataDataSource(Stimulsoft.Base.StiImageSize.Size16x16);
            this.pageDataRelation.Image = StiReportDesignImages.Tasks.DataRelation(Stimulsoft.Base.StiImageSize.Size16x16);
            this.pageSort.Image = StiReportDesignImages.Tasks.DataSort(Stimulsoft.Base.StiImageSize.Size16x16);
            this.pageFilters.Image = StiReportDesignImages.Tasks.DataFilters(Stimulsoft.Base.StiImageSize.Size16x16);
        }

        /// <summary>
        /// Lists the data sources of the report's dictionary by category, after a "[Not assigned]" node, and
        /// selects the one the cross-tab uses.
        /// </summary>
        private void BuildDataSources()
        {
            this.tvDataSources.Nodes.Clear();
            var notAssigned = new TreeNode("[" + StiLocalization.Get("Report", "NotAssigned") + "]", 0, 0);
            this.tvDataSources.Nodes.Add(notAssigned);
            this.tvDataSources.SelectedNode = notAssigned;

            foreach (StiDataSource dataSource in this.crossTab.Report.Dictionary.DataSources)
            {
                var node = new TreeNode(dataSource.ToString()) { ImageKey = "DataSource", SelectedImageKey = "DataSource", Tag = dataSource };
                GetCategoryNode(this.tvDataSources.Nodes, dataSource.GetCategoryName()).Nodes.Add(node);

                if (dataSource == this.crossTab.DataSource)
                    this.tvDataSources.SelectedNode = node;
            }

            this.tvDataSources.ExpandAll();
        }

        /// <summary>
        /// Lists the parent relations of the selected data source and selects the one the cross-tab names.
        /// </summary>
        private void BuildDataRelations()
        {
            this.tvRelations.Nodes.Clear();
            var notAssigned = new TreeNode("[" + StiLocalization.Get("Report", "NotAssigned") + "]", 0, 0);
            this.tvRelations.Nodes.Add(notAssigned);
            this.tvRelations.SelectedNode = notAssigned;

            var dataSource = SelectedDataSource;
            if (dataSource == null) return;

            foreach (StiDataRelation relation in dataSource.GetParentRelations())
            {
                var node = new TreeNode(relation.ToString()) { ImageKey = "DataRelation", SelectedImageKey = "DataRelation", Tag = relation };
                var source = relation.ChildSource ?? relation.ParentSource;
                if (source != null)
                    GetCategoryNode(this.tvRelations.Nodes, source.GetCategoryName()).Nodes.Add(node);
                else
                    this.tvRelations.Nodes.Add(node);

                if (relation.NameInSource == this.crossTab.DataRelationName)
                    this.tvRelations.SelectedNode = node;
            }

            this.tvRelations.ExpandAll();
        }

        private static TreeNode GetCategoryNode(TreeNodeCollection nodes, string category)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == null && node.Text == category)
                    return node;
            }

            var categoryNode = new TreeNode(category) { ImageKey = "Database", SelectedImageKey = "Database" };
            nodes.Add(categoryNode);
            return categoryNode;
        }

        /// <summary>
        /// The relations, the sorting columns and the filter columns follow the selected data source.
        /// </summary>
        private void RefreshDataSourcePages()
        {
            BuildDataRelations();
            this.columnsSort.DataSource = SelectedDataSource;
            this.columnsFilters.DataSource = SelectedDataSource;
        }

        private StiDataSource SelectedDataSource => this.tvDataSources.SelectedNode?.Tag as StiDataSource;

        private void SaveData()
        {
            this.crossTab.DataSourceName = SelectedDataSource != null ? SelectedDataSource.Name : string.Empty;
            this.crossTab.DataRelationName = this.tvRelations.SelectedNode?.Tag is StiDataRelation relation ? relation.NameInSource : string.Empty;
            this.crossTab.Sort = this.columnsSort.Sort;
            this.crossTab.FilterMode = this.columnsFilters.FilterMode;
            this.columnsFilters.FillFilters(this.crossTab.Filters);
        }
        #endregion

        #region Handlers
        private void TvDataSources_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshDataSourcePages();
        }

        private void BtOk_Click(object sender, EventArgs e)
        {
            SaveData();
            this.Close();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }
        #endregion

        #region Methods.Designer generated code
        private void InitializeComponent()
        {
            this.tabControl = new StiTabControl();
            this.pageDataSource = new StiTabPage();
            this.pageDataRelation = new StiTabPage();
            this.pageSort = new StiTabPage();
            this.pageFilters = new StiTabPage();
            this.tvDataSources = new StiTreeViewUX();
            this.tvRelations = new StiTreeViewUX();
            this.columnsSort = new StiColumnsSort();
            this.columnsFilters = new StiColumnsFilters();
            this.panelButtons = new StiButtonPanel();
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.tabControl.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageDataSource);
            this.tabControl.Controls.Add(this.pageDataRelation);
            this.tabControl.Controls.Add(this.pageSort);
            this.tabControl.Controls.Add(this.pageFilters);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(754, 423);
            this.tabControl.TitlePosition = StiTabControlTitlePosition.Left;
            // 
            // pages
            // 
            this.pageDataSource.Controls.Add(this.tvDataSources);
            this.pageDataSource.Dock = DockStyle.Fill;
            this.pageDataSource.Location = new System.Drawing.Point(144, 0);
            this.pageDataSource.Name = "pageDataSource";
            this.pageDataSource.Size = new System.Drawing.Size(610, 423);
            this.pageDataRelation.Controls.Add(this.tvRelations);
            this.pageDataRelation.Dock = DockStyle.Fill;
            this.pageDataRelation.Location = new System.Drawing.Point(144, 0);
            this.pageDataRelation.Name = "pageDataRelation";
            this.pageDataRelation.Size = new System.Drawing.Size(610, 423);
            this.pageSort.Controls.Add(this.columnsSort);
            this.pageSort.Dock = DockStyle.Fill;
            this.pageSort.Location = new System.Drawing.Point(144, 0);
            this.pageSort.Name = "pageSort";
            this.pageSort.Size = new System.Drawing.Size(610, 423);
            this.pageFilters.Controls.Add(this.columnsFilters);
            this.pageFilters.Dock = DockStyle.Fill;
            this.pageFilters.Location = new System.Drawing.Point(144, 0);
            this.pageFilters.Name = "pageFilters";
            this.pageFilters.Size = new System.Drawing.Size(610, 423);
            // 
            // trees and columns
            // 
            this.tvDataSources.Dock = DockStyle.Fill;
            this.tvDataSources.HideSelection = false;
            this.tvDataSources.Name = "tvDataSources";
            this.tvDataSources.Size = new System.Drawing.Size(610, 423);
            this.tvDataSources.AfterSelect += new TreeViewEventHandler(this.TvDataSources_AfterSelect);
            this.tvRelations.Dock = DockStyle.Fill;
            this.tvRelations.HideSelection = false;
            this.tvRelations.Name = "tvRelations";
            this.tvRelations.Size = new System.Drawing.Size(610, 423);
            this.columnsSort.Dock = DockStyle.Fill;
            this.columnsSort.Name = "columnsSort";
            this.columnsSort.Size = new System.Drawing.Size(610, 423);
            this.columnsFilters.Dock = DockStyle.Fill;
            this.columnsFilters.Name = "columnsFilters";
            this.columnsFilters.Size = new System.Drawing.Size(610, 423);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btOk);
            this.panelButtons.Controls.Add(this.btCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(754, 50);
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.Click += new EventHandler(this.BtOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            // 
            // StiCrossTabDataSourceForm
            // 
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 473);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(754, 512);
            this.Name = "StiCrossTabDataSourceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.tabControl.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
