/*
 * Lets the user choose, from the objects a designer reference service knows about, which ones
 * become the report's data sources. The constructor lays out the form, then Build lists each sited
 * DataSet and each other sited component as a checkable top-level tree node. A node starts checked
 * when the report already has a data source of the same name. On OK the report's data-source list
 * is cleared and rebuilt from the checked nodes. The lockUpdate flag is shared by the check
 * handler so that its own changes to check boxes do not trigger it again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design
{
    public class StiReportDataSourcesEditorForm : StiForm
    {
        #region Fields
        private IReferenceService service;
        /// <summary>
        /// Set while tvDataSources_AfterCheck changes check states itself, because each
        /// programmatic Checked change raises AfterCheck again.
        /// </summary>
        private bool lockUpdate;
        private StiReport report;
        private IContainer components;
        private TreeView tvDataSources;
        private Label labelInfo;
        private StiButton btCancel;
        private StiButton btOk;
        private StiButtonPanel glButtons;
        private StiToolButton separatorButtons;
        private StiPanelBox panelContainer;
        #endregion

        #region Properties
        public StiReport Report
        {
            get
            {
                return this.report;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the node image list at the scaled 16-pixel size. Images go in at indexes 0, 1 and
        /// 2 in the order added; Build refers to these indexes.
        /// </summary>
        private void DoScaling()
        {
            var imageList = new ImageList();
            imageList.ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16);
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            imageList.Images.Add(StiReportImages.Dictionary.Database(StiImageSize.Small, true));
            imageList.Images.Add(StiReportImages.Dictionary.DataRelation(StiImageSize.Normal, true));
            imageList.Images.Add(StiReportImages.Dictionary.DataTable(StiImageSize.Normal, true));

            this.tvDataSources.ImageList = imageList;
        }

        /// <summary>
        /// Returns true on the first data source whose Name equals the given name exactly, so the
        /// comparison is case-sensitive. For example, an existing source "Orders" pre-checks a node
        /// "Orders" but not one named "orders".
        /// </summary>
        private bool CheckDataSource(string name)
        {
            foreach(StiReportDataSource reportDataSource in report.ReportDataSources)
            {
                if (name == reportDataSource.Name)
                {
                    return true;
                }
            }
            return false;
        }

        private void Build()
        {
            // Clearing first lets Build be called again without adding duplicate nodes.
            this.tvDataSources.Nodes.Clear();

            if (this.service != null)
            {
                object[] references = service.GetReferences();

                foreach (object reference in references)
                {
                    // The report itself and its existing data-source objects are never offered as
                    // choices.
                    if (!(reference is StiReportDataSource) && !(reference is StiReport))
                    {
                        //attach DataSet
                        DataSet dataSet = reference as DataSet;
                        IComponent component = reference as IComponent;

                        // A DataSet is tested before the general component case, so a sited
                        // DataSet is shown under its DataSetName, not its site name, with image 1.
                        if ((dataSet != null) && (dataSet.Site != null))
                        {
                            string nodeName = dataSet.DataSetName;
                            TreeNode node = new TreeNode(nodeName);
                            node.SelectedImageIndex = node.ImageIndex = 1;
                            // The node text is the name that btOk_Click later gives the data
                            // source, so it also serves as the key for this pre-check.
                            node.Checked = CheckDataSource(nodeName);
                            node.Tag = dataSet;
                            this.tvDataSources.Nodes.Add(node);
                        }

                        else if ((component != null) && (component.Site != null))
                        {
                            // Other components are labelled with their site name and use image 2.
                            string nodeName = component.Site.Name;
                            TreeNode node = new TreeNode(nodeName);
                            node.SelectedImageIndex = node.ImageIndex = 2;
                            node.Tag = component;
                            node.Checked = CheckDataSource(nodeName);
                            this.tvDataSources.Nodes.Add(node);
                        }
                    }
                }
            }
            this.tvDataSources.ExpandAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tvDataSources = new TreeView();
            this.labelInfo = new Label();
            this.btCancel = new StiButton();
            this.btOk = new StiButton();
            this.glButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.panelContainer = new StiPanelBox();
            this.glButtons.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvDataSources
            // 
            this.tvDataSources.BorderStyle = BorderStyle.None;
            this.tvDataSources.CheckBoxes = true;
            this.tvDataSources.Dock = DockStyle.Fill;
            this.tvDataSources.HideSelection = false;
            this.tvDataSources.Location = new Point(12, 12);
            this.tvDataSources.Name = "tvDataSources";
            this.tvDataSources.SelectedImageIndex = 0;
            this.tvDataSources.Size = new Size(979, 560);
            this.tvDataSources.TabIndex = 0;
            this.tvDataSources.AfterCheck += new TreeViewEventHandler(this.tvDataSources_AfterCheck);
            // 
            // labelInfo
            // 
            this.labelInfo.ForeColor = Color.DimGray;
            this.labelInfo.Location = new Point(24, 24);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new Size(1001, 30);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Choose the data sources which are required for report creation";
            this.labelInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Location = new Point(877, 24);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Location = new Point(711, 24);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new Point(0, 682);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new Size(1051, 100);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(861, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 12;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelContainer.Controls.Add(this.tvDataSources);
            this.panelContainer.Location = new Point(24, 72);
            this.panelContainer.Margin = new Padding(4);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(12);
            this.panelContainer.Size = new Size(1003, 584);
            this.panelContainer.TabIndex = 0;
            // 
            // StiReportDataSourcesEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(1051, 782);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.labelInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiReportDataSourcesEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Report DataSources";
            this.glButtons.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Handlers
        private void btOk_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch, so every previously attached source whose node is
            // unchecked is dropped.
            this.report.ReportDataSources.Clear();
            foreach (TreeNode node in tvDataSources.Nodes)
            {
                if (node.Checked)
                {
                    StiReportDataSource reportDataSource = null;
                    // A designer host is looked up on the report's site for each checked node.
                    var host = (IDesignerHost)report.Site.GetService(typeof(IDesignerHost));
                    if (host != null)
                    {
                        // Creating through the host registers the new data source as a designer
                        // component.
                        reportDataSource = host.CreateComponent(typeof(StiReportDataSource)) as StiReportDataSource;
                        reportDataSource.Name = node.Text;
                        reportDataSource.Item = node.Tag;
                    }
                    else StiMessageBox.Show("IDesignerHost not finded");

                    // Fallback when there is no host, or when the host returns something other
                    // than a StiReportDataSource: the data source is built directly from the
                    // node's text and tagged object.
                    if (reportDataSource == null) reportDataSource = new StiReportDataSource(node.Text, node.Tag);

                    this.report.ReportDataSources.Add(reportDataSource);                    
                }
            }
            // The OK button's DialogResult is OK, so callers see that result after the form
            // closes.
            this.Close();
        }

        private void tvDataSources_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (this.lockUpdate == false)
            {
                // Checking a DataTable node that has a parent unchecks that parent.
                if ((e.Node != null) && (e.Node.Tag is DataTable) && (e.Node.Parent != null))
                {
                    this.lockUpdate = true;
                    e.Node.Parent.Checked = false;
                    this.lockUpdate = false;
                }
                else
                {
                    this.lockUpdate = true;
                    // Any other node passes its new state down to its direct children. The lock
                    // stops each child's change from running this handler again.
                    foreach (TreeNode node in e.Node.Nodes)
                    {
                        node.Checked = e.Node.Checked;
                    }
                    this.lockUpdate = false;
                }
            }
        }
        #endregion

        public StiReportDataSourcesEditorForm(IReferenceService service, StiReport report)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();

            // Inside the forms designer only the layout is needed, so scaling and data loading are
            // skipped.
            if (this.DesignMode) return;

            DoScaling();

            // report and service are assigned before Build, because Build reads both of them.
            this.report = report;
            this.service = service;
            Build();
            this.ShowIcon = false;
        }
    }
}
