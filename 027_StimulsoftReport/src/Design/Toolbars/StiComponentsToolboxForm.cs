using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Toolbox;
using System.Linq;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Design.Toolbars
{
	public class StiComponentsToolboxForm : StiInplaceToolForm
    {
        #region Delegates
        private delegate bool IsComponentVisibleMethod(StiComponent comp);
        #endregion

        #region Fields
        public override bool AllowResize => false;

        private StiToolboxMode mode;
        private StiDesignerControl designer;
        private bool lockDesigner;
        private bool lockState;

        private bool resShowToolbox;
        private bool resShowInsertTab;
        private string resComponents;

        private Dictionary<string, TreeNode> hashCategories = new Dictionary<string, TreeNode>();
        #endregion

        #region Methods.Handlers
        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            foreach (var node in hashCategories)
            {
                var category = node.Key;
                if (node.Value.IsExpanded)
                {
                    if (StiToolboxSetup.CollapsedCategories.Contains(category))
                        StiToolboxSetup.CollapsedCategories.Remove(category);
                }
                else
                {
                    if (!StiToolboxSetup.CollapsedCategories.Contains(category))
                        StiToolboxSetup.CollapsedCategories.Add(category);
                }
            }

            SaveToolboxesVisibility();
            SaveToolboxElementsVisibility();
            Close();
        }

        private void This_FormClosed(object sender, EventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                lockDesigner = true;
                checkBoxShowToolbox.Checked = resShowToolbox;
                checkBoxShowInsertTab.Checked = resShowInsertTab;
                lockDesigner = false;

                StiToolboxSetup.LoadFromString(resComponents);
                StiToolboxSetup.Save();

                SaveToolboxesVisibility();
                RefreshDesigner();
            }

            StiFormSettings.Save(this);
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Help.StiHelpProvider.ShowHelpInBrowser(Help.StiHelpProvider.Designer.ToolboxShortcutPanel);
        }

        private void TreeViewComponent_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (mode != StiToolboxMode.Reports)
            {
                if (lockState) return;

                lockState = true;

                if (tvComponent.Nodes[0] == e.Node)
                {
                    var chk = e.Node.Checked;
                    foreach (TreeNode node in e.Node.Nodes)
                    {
                        node.Checked = chk;
                    }
                }
                else
                {
                    var countChecked = 0;
                    foreach (TreeNode node in tvComponent.Nodes[0].Nodes)
                    {
                        if (node.Checked) countChecked++;
                    }

                    tvComponent.Nodes[0].Checked = countChecked == tvComponent.Nodes[0].Nodes.Count;
                }

                lockState = false;
            }

            SaveToolboxElementsVisibility();
            RefreshDesigner();
        }

        private void CheckBoxShowToolbox_CheckedChanged(object sender, EventArgs e)
        {
            var showToolbox = checkBoxShowToolbox.Checked;
            var showInsertTab = checkBoxShowInsertTab.Checked;

            if (!showToolbox && !showInsertTab)
                checkBoxShowInsertTab.Checked = true;

            SaveToolboxesVisibility();
            RefreshDesigner();
        }

        private void CheckBoxShowInsertTab_CheckedChanged(object sender, EventArgs e)
        {
            var showToolbox = checkBoxShowToolbox.Checked;
            var showInsertTab = checkBoxShowInsertTab.Checked;

            if (!showToolbox && !showInsertTab)
                checkBoxShowToolbox.Checked = true;

            SaveToolboxesVisibility();
            RefreshDesigner();
        }
        #endregion

        #region IStiLocalization override
        public override void Localize()
        {
            this.checkBoxShowToolbox.Text = StiLocalization.Get("MainMenu", "menuViewShowToolbox");
            this.checkBoxShowInsertTab.Text = StiLocalization.Get("MainMenu", "menuViewShowInsertTab");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.Text = StiLocalization.Get("FormDesigner", "SetupToolbox");
        }
        #endregion

        #region Method
        private void Build()
        {
            tvComponent.Nodes.Clear();

            var imageList = new ImageList
            {
                ColorDepth = ColorDepth.Depth32Bit,
                ImageSize = new Size(Base.StiScaleUI.XXI(16), Base.StiScaleUI.YYI(16))
            };

            IsComponentVisibleMethod isComponentVisible = null;

            switch (mode)
            {
                case StiToolboxMode.Reports:
                    isComponentVisible = StiToolboxSetup.Reports.IsComponentVisible;
                    break;

                case StiToolboxMode.Dashboards:
                    isComponentVisible = StiToolboxSetup.Dashboards.IsComponentVisible;
                    break;

                case StiToolboxMode.Dialogs:
                    isComponentVisible = StiToolboxSetup.Dialogs.IsComponentVisible;
                    break;

                case StiToolboxMode.ComponentUIs:
                    isComponentVisible = StiToolboxSetup.ComponentUIs.IsComponentVisible;
                    break;
            }

            var dashboardElements = Report.Dashboard.StiDashboardAssembly.LoadDashboardElements();
            var appComponents = Report.App.StiAppAssembly.LoadAppComponents();

            foreach (StiComponent service in StiOptions.Services.Components.Where(s => s.ServiceEnabled))
            {
                if (IsComponentVisibleByEngine(service))
                {
                    var attr = service.GetType().GetCustomAttributes(typeof(StiToolboxAttribute), true) as StiToolboxAttribute[];

                    if (attr.Length > 0 && attr[0].Enable)
                    {
                        var isItemDashboard = dashboardElements != null && dashboardElements.Contains(service);

                        if (!isItemDashboard || mode == StiToolboxMode.Dashboards)
                        {
                            if (mode == StiToolboxMode.Reports && service is not StiPage && service is not Dialogs.IStiReportControl ||
                                mode == StiToolboxMode.Dashboards && service is not Stimulsoft.Report.Dashboard.IStiDashboard && dashboardElements.Contains(service) ||
                                mode == StiToolboxMode.ComponentUIs && service is not App.IStiScreen && appComponents.Contains(service) ||
                                mode == StiToolboxMode.Dialogs && service is not Dialogs.IStiForm && service is Dialogs.IStiReportControl)
                            {
                                var categoryFullName = service.LocalizedCategory;

                                TreeNode categoryNode = null;
                                foreach (TreeNode node in tvComponent.Nodes)
                                {
                                    if (node.Text == categoryFullName)
                                    {
                                        categoryNode = node;
                                        break;
                                    }
                                }

                                var suffix = StiScaleUI.StepName;

                                if (categoryNode == null)
                                {
                                    Image img = null;
                                    var key = "";
                                    var visible = false;

                                    if (categoryFullName == StiLocalization.Get("Report", "Components"))
                                    {
                                        key = "Components";
                                        img = StiReportImages.Components.CatComponents(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowComponentsCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Report", "Bands"))
                                    {
                                        key = "Bands";
                                        img = StiReportImages.Components.CatBands(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowBandsCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Report", "CrossBands"))
                                    {
                                        key = "CrossBands";
                                        img = StiReportImages.Components.CatCrossBands(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowCrossBandsCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Report", "Shapes"))
                                    {
                                        key = "Shapes";
                                        img = StiReportImages.Components.Shape(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowShapesCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Components", "StiChart"))
                                    {
                                        key = "Charts";
                                        img = StiReportImages.Components.Chart(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowChartCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Components", "StiBarCode"))
                                    {
                                        key = "BarCodes";
                                        img = StiReportImages.Components.BarCode(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowBarCodesCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Components", "StiGauge"))
                                    {
                                        key = "Gauges";
                                        img = StiReportImages.Components.Gauge(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowGaugeCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Components", "StiMap"))
                                    {
                                        key = "Maps";
                                        img = StiReportImages.Components.Map(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowMapCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Components", "StiSignature"))
                                    {
                                        key = "Signatures";
                                        img = StiReportImages.Components.CatSignatures(StiImageSize.Size16, true);
                                        visible = StiToolboxSetup.Reports.ShowSignaturesCategory;
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Permissions", "ItemDashboards"))
                                    {
                                        key = "Dashboards";
                                        img = StiReportImages.Components.Dashboard(StiImageSize.Size16, true);
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Report", "Dialogs"))
                                    {
                                        key = "Dialogs";
                                        img = StiReportImages.Components.Form(StiImageSize.Size16, true);
                                    }
                                    else if (categoryFullName == StiLocalization.Get("Components", "StiScreen"))
                                    {
                                        key = "Screen";
                                        img = StiReportImages.Components.Screen(StiImageSize.Size16, true);
                                    }

                                    if (img == null)
                                        img = StiImageResizer.GetImage(StiServiceBitmapAttribute.GetImage(typeof(StiComponent), false));

                                    imageList.Images.Add(img);
                                    var index = imageList.Images.Count - 1;

                                    categoryNode = new TreeNode(categoryFullName, index, index)
                                    {
                                        Tag = categoryFullName,
                                        Checked = visible
                                    };

                                    hashCategories.Add(key, categoryNode);
                                    if (!StiToolboxSetup.CollapsedCategories.Contains(key))
                                        categoryNode.Expand();

                                    tvComponent.Nodes.Add(categoryNode);
                                }

                                if (categoryFullName != StiLocalization.Get("Report", "Shapes") &&
                                    categoryFullName != StiLocalization.Get("Components", "StiChart") &&
                                    categoryFullName != StiLocalization.Get("Components", "StiGauge") &&
                                    categoryFullName != StiLocalization.Get("Components", "StiMap") &&
                                    categoryFullName != StiLocalization.Get("Components", "StiBarCode"))
                                {
                                    var img = StiToolboxImageHelper.GetToolBoxImageType(this.designer, service.GetType());
                                    if (img == null)
                                        img = StiImageResizer.GetImage(StiServiceBitmapAttribute.GetImage(service.GetType(), false));
                                    if (img == null)
                                        img = StiImageResizer.GetImage(StiServiceBitmapAttribute.GetImage(typeof(StiComponent), false));

                                    imageList.Images.Add(img);
                                    var index = imageList.Images.Count - 1;
                                    var check = isComponentVisible(service);
                                    var serviceNode = new TreeNode(service.ServiceName, index, index)
                                    {
                                        Checked = check,
                                        Tag = service
                                    };

                                    categoryNode.Nodes.Add(serviceNode);

                                    if (tvComponent.Nodes.Count > 0)
                                        tvComponent.SelectedNode = tvComponent.Nodes[0];
                                }
                            }
                        }
                    }
                }
            }

            if (mode == StiToolboxMode.Dashboards)
            {
                foreach (TreeNode categoryNode in tvComponent.Nodes)
                {
                    var countChecked = 0;
                    foreach (TreeNode node in categoryNode.Nodes)
                    {
                        if (node.Checked) countChecked++;
                    }

                    lockState = true;
                    categoryNode.Checked = countChecked == categoryNode.Nodes.Count;
                    lockState = false;
                }
            }

            tvComponent.ImageList = imageList;
        }

        private bool IsComponentVisibleByEngine(StiComponent service)
        {
            if (service is StiHierarchicalContainer)
                return false;

            if (mode != StiToolboxMode.Reports)
                return true;

            var componentType = service.GetType();

            var engineVersion = designer?.Report != null ? designer.Report.EngineVersion : StiEngineVersion.EngineV2;

            if (componentType == typeof(StiContainer))
                return engineVersion == StiEngineVersion.EngineV1;

            else if (componentType == typeof(Stimulsoft.Report.Components.StiPanel))
                return engineVersion == StiEngineVersion.EngineV2;

            return true;
        }

        private void RefreshDesigner()
        {
            if (lockDesigner) return;

            designer.InvokeBuidingToolbox();
            designer.RibbonControl?.Refresh();
            designer.Refresh();

            if (checkBoxShowInsertTab.Checked && designer.RibbonControl != null)
                designer.RibbonControl.SelectedRibbonTabItem = designer.RibbonControl.Items[2] as Stimulsoft.Controls.Win.DotNetBar.RibbonTabItem;
        }

        private void SaveToolboxesVisibility()
        {
            if (lockDesigner) return;

            StiSettings.Load();
            StiSettings.Set("CloudDesigner", "ShowStandardToolbox", this.checkBoxShowToolbox.Checked);
            StiSettings.Set("CloudDesigner", "ShowInsertTab", this.checkBoxShowInsertTab.Checked);
            StiSettings.Save();
        }

        private void SaveToolboxElementsVisibility()
        {
            switch (mode)
            {
                case StiToolboxMode.Reports:
                    StiToolboxSetup.Reports.ClearStateComponents();

                    foreach (TreeNode categoryNode in tvComponent.Nodes)
                    {
                        var categoryName = (string)categoryNode.Tag;
                        
                        if (categoryName == StiLocalization.Get("Report", "Components"))
                            StiToolboxSetup.Reports.ShowComponentsCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Report", "Bands"))
                            StiToolboxSetup.Reports.ShowBandsCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Report", "CrossBands"))
                            StiToolboxSetup.Reports.ShowCrossBandsCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Report", "Shapes"))
                            StiToolboxSetup.Reports.ShowShapesCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Components", "StiBarCode"))
                            StiToolboxSetup.Reports.ShowBarCodesCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Components", "StiChart"))
                            StiToolboxSetup.Reports.ShowChartCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Components", "StiGauge"))
                            StiToolboxSetup.Reports.ShowGaugeCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Components", "StiMap"))
                            StiToolboxSetup.Reports.ShowMapCategory = categoryNode.Checked;

                        else if (categoryName == StiLocalization.Get("Components", "StiSignature"))
                            StiToolboxSetup.Reports.ShowSignaturesCategory = categoryNode.Checked;

                        foreach (TreeNode serviceNode in categoryNode.Nodes)
                        {
                            var service = serviceNode.Tag.GetType().FullName;
                            StiToolboxSetup.Reports.WriteStateComponent(service, serviceNode.Checked);
                        }
                    }
                    break;

                case StiToolboxMode.Dashboards:
                    StiToolboxSetup.Dashboards.ClearStateComponents();

                    foreach (TreeNode categoryNode in tvComponent.Nodes)
                    {
                        foreach (TreeNode serviceNode in categoryNode.Nodes)
                        {
                            var service = serviceNode.Tag.GetType().FullName;
                            StiToolboxSetup.Dashboards.WriteStateComponent(service, serviceNode.Checked);
                        }
                    }
                    break;

                case StiToolboxMode.ComponentUIs:
                    StiToolboxSetup.ComponentUIs.ClearStateComponents();

                    foreach (TreeNode categoryNode in tvComponent.Nodes)
                    {
                        foreach (TreeNode serviceNode in categoryNode.Nodes)
                        {
                            var service = serviceNode.Tag.GetType().FullName;
                            StiToolboxSetup.ComponentUIs.WriteStateComponent(service, serviceNode.Checked);
                        }
                    }
                    break;

                case StiToolboxMode.Dialogs:
                    StiToolboxSetup.Dialogs.ClearStateComponents();

                    foreach (TreeNode categoryNode in tvComponent.Nodes)
                    {
                        foreach (TreeNode serviceNode in categoryNode.Nodes)
                        {
                            var service = serviceNode.Tag.GetType().FullName;
                            StiToolboxSetup.Dialogs.WriteStateComponent(service, serviceNode.Checked);
                        }
                    }
                    break;
            }

            StiToolboxSetup.Save();
        }
        #endregion

        #region Methods.Designer
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.tvComponent = new Stimulsoft.Controls.StiTreeView();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.checkBoxShowInsertTab = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxShowToolbox = new Stimulsoft.Controls.StiCheckBox();
            this.groupButtonsPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.groupAlignmentPanel = new Stimulsoft.Controls.StiGroupPanel();
            this.panelContainer = new Stimulsoft.Controls.StiPanelBox();
            this.groupButtonsPanel.SuspendLayout();
            this.groupAlignmentPanel.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvComponent
            // 
            this.tvComponent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvComponent.CheckBoxes = true;
            this.tvComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvComponent.HideSelection = false;
            this.tvComponent.Location = new System.Drawing.Point(6, 6);
            this.tvComponent.Name = "tvComponent";
            this.tvComponent.Size = new System.Drawing.Size(258, 308);
            this.tvComponent.TabIndex = 0;
            this.tvComponent.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewComponent_AfterCheck);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(207, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.FixedHeight = true;
            this.buttonOk.Location = new System.Drawing.Point(124, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // checkBoxShowInsertTab
            // 
            this.checkBoxShowInsertTab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowInsertTab.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxShowInsertTab.Location = new System.Drawing.Point(12, 42);
            this.checkBoxShowInsertTab.Name = "checkBoxShowInsertTab";
            this.checkBoxShowInsertTab.Size = new System.Drawing.Size(270, 24);
            this.checkBoxShowInsertTab.TabIndex = 1;
            this.checkBoxShowInsertTab.Text = "Show 'Insert Tab'";
            this.checkBoxShowInsertTab.CheckedChanged += new System.EventHandler(this.CheckBoxShowInsertTab_CheckedChanged);
            // 
            // checkBoxShowToolbox
            // 
            this.checkBoxShowToolbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowToolbox.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxShowToolbox.Location = new System.Drawing.Point(12, 8);
            this.checkBoxShowToolbox.Name = "checkBoxShowToolbox";
            this.checkBoxShowToolbox.Size = new System.Drawing.Size(270, 24);
            this.checkBoxShowToolbox.TabIndex = 0;
            this.checkBoxShowToolbox.Text = "Show Toolbox";
            this.checkBoxShowToolbox.CheckedChanged += new System.EventHandler(this.CheckBoxShowToolbox_CheckedChanged);
            // 
            // groupButtonsPanel
            // 
            this.groupButtonsPanel.Controls.Add(this.buttonOk);
            this.groupButtonsPanel.Controls.Add(this.separatorButtons);
            this.groupButtonsPanel.Controls.Add(this.buttonCancel);
            this.groupButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupButtonsPanel.Location = new System.Drawing.Point(0, 408);
            this.groupButtonsPanel.Name = "groupButtonsPanel";
            this.groupButtonsPanel.Size = new System.Drawing.Size(294, 50);
            this.groupButtonsPanel.TabIndex = 2;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(199, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // groupAlignmentPanel
            // 
            this.groupAlignmentPanel.Controls.Add(this.checkBoxShowInsertTab);
            this.groupAlignmentPanel.Controls.Add(this.checkBoxShowToolbox);
            this.groupAlignmentPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupAlignmentPanel.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.groupAlignmentPanel.Location = new System.Drawing.Point(0, 331);
            this.groupAlignmentPanel.Name = "groupAlignmentPanel";
            this.groupAlignmentPanel.Size = new System.Drawing.Size(294, 77);
            this.groupAlignmentPanel.TabIndex = 1;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Controls.Add(this.tvComponent);
            this.panelContainer.Location = new System.Drawing.Point(12, 12);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(6);
            this.panelContainer.Size = new System.Drawing.Size(270, 320);
            this.panelContainer.TabIndex = 0;
            // 
            // StiComponentsToolboxForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(294, 458);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.groupAlignmentPanel);
            this.Controls.Add(this.groupButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(3);
            this.Name = "StiComponentsToolboxForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiComponentsToolboxForm";
            this.MinimumSize = new System.Drawing.Size(294, 458);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.groupButtonsPanel.ResumeLayout(false);
            this.groupButtonsPanel.PerformLayout();
            this.groupAlignmentPanel.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private IContainer components;
		private StiTreeView tvComponent;
		private Stimulsoft.Controls.StiCheckBox checkBoxShowInsertTab;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowToolbox;
        private StiButtonPanel groupButtonsPanel;
        private StiGroupPanel groupAlignmentPanel;
        private StiButton buttonCancel;
        private StiButton buttonOk; 
		private StiToolButton separatorButtons;
        private StiPanelBox panelContainer;
        #endregion

        #region Constructors
        public StiComponentsToolboxForm(StiToolboxMode mode, StiDesignerControl designer)
		{
			StiFormExt.InitializeNetCoreFont(this);

			DoubleBuffered = true;

			InitializeComponent();
            
			if (DesignMode) return;

			if (StiOptions.Appearance.ShowFormsHelp) HelpButton = true;

			this.mode = mode;
		    this.designer = designer;
		    lockDesigner = true;
            tvComponent.DisableDoubleClick = true;

            Localize();
            Build();

            var ws = StiWindowsSettings.Get(this.Name);
            if (ws != null)
            {
                var setWidth = StiScaleUI.XXI(ws.Width);
                var setHeight = StiScaleUI.YYI(ws.Height);
                var setLeft = StiScaleUI.XXI(ws.X);
                var setTop = StiScaleUI.YYI(ws.Y);
                var width = Math.Min(setWidth, Screen.FromControl(this).Bounds.Width);
                var height = Math.Min(setHeight, Screen.FromControl(this).Bounds.Height);

                this.AutoScaleMode = AutoScaleMode.None;
                this.Width = width;
                this.Height = height;

                if (Screen.PrimaryScreen.Bounds.IntersectsWith(new Rectangle(ws.X, setTop, width, height)))
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Left = setLeft;
                    this.Top = setTop;
                }
            }

            this.ShowIcon = false;

            StiSettings.Load();

            resShowToolbox = this.checkBoxShowToolbox.Checked = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);
            resShowInsertTab = this.checkBoxShowInsertTab.Checked = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true);
            resComponents = StiToolboxSetup.SaveToString();

#if NETCOREAPP
            if (designer.RibbonControl == null)
            {
                this.checkBoxShowInsertTab.Visible = false;
                this.groupAlignmentPanel.Top += 30;
                this.groupAlignmentPanel.Height -= 30;
                this.panelContainer.Height += 30;
                this.tvComponent.Height += 30;
            }
#endif

            lockDesigner = false;
        }
        #endregion
    }
}
