using Stimulsoft.Report;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.CrossTab.Design
{
	#region StiCrossTabDesignerForm
	public class StiCrossTabDesignerForm : Form
	{
        #region Enums
        public enum StartTab
        {
            DataSource = 0,
            DataRelation = 1,
            Sort = 2,
            Filters = 3
        }
        #endregion

        #region Fields
        private StartTab? startTab = null;
        #endregion
        #region IContainer Members
        
        private System.ComponentModel.IContainer components = null;
		#endregion

		#region Variables
		private StiCrossTab crossTab = null;
		
		private StiCrossTab selectedCrossTab = null;


        private StiGroupLine panelFooter;
        private Button btOk;
        private Button btCancel;
        private StiTabulator tabControl;
        private StiTabulatorPage pageData;
		private StiTabulatorPage pageCrossTab;
		private StiTabulatorPage pageStyles;
		private StiCrossTabDesignerControl crossTabDesignerControl;
		private ImageList ilDataImages;
        private StiCrossTabDataControl crossTabDataControl;
        private StiCrossTabStylesControl crossTabStylesControl;
        #endregion

        #region Constructors
        public StiCrossTabDesignerForm(StiCrossTab crossTab, StartTab? tab = null)
		{
			this.DoubleBuffered = true;			
			InitializeComponent();

            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

			this.startTab = tab;
			this.crossTab = crossTab;
			this.selectedCrossTab = (StiCrossTab)crossTab.Clone();
            
			Localize();

			this.ShowIcon = false;

            this.crossTabDataControl.SetCrossTab(selectedCrossTab);
            this.crossTabDesignerControl.Init(selectedCrossTab);
            this.crossTabStylesControl.SetCrossTab(selectedCrossTab);    

            crossTabDataControl.NextPage += new EventHandler(CrossTabDataControl_NextPage);
            crossTabDataControl.UpdateDataSource += new EventHandler(CrossTabDataControl_UpdateDataSource);
            crossTabStylesControl.UpdateStyle += new EventHandler(CrossTabStylesControl_UpdateStyle);
            crossTabStylesControl.NextPage += new EventHandler(CrossTabStylesControl_NextPage);

            if (tab != null)
            {
                this.tabControl.SelectedIndex = 0;
                switch(tab.Value)
                {
                    case StartTab.DataSource:
                        this.crossTabDataControl.TabControl.SelectedTab = this.crossTabDataControl.pageDataSource;
                        break;

                    case StartTab.DataRelation:
                        if (!this.crossTabDataControl.pageDataSourceDataRelation.Invisible)
                            this.crossTabDataControl.TabControl.SelectedTab = this.crossTabDataControl.pageDataSourceDataRelation;
                        break;

                    case StartTab.Sort:
                        if (!this.crossTabDataControl.pageBusinessObjectSort.Invisible)
                            this.crossTabDataControl.TabControl.SelectedTab = this.crossTabDataControl.pageBusinessObjectSort;
                        else
                            this.crossTabDataControl.TabControl.SelectedTab = this.crossTabDataControl.pageDataSourceSort;
                        break;

                    case StartTab.Filters:
                        if (!this.crossTabDataControl.pageBusinessObjectFilters.Invisible)
                            this.crossTabDataControl.TabControl.SelectedTab = this.crossTabDataControl.pageBusinessObjectFilters;
                        else
                            this.crossTabDataControl.TabControl.SelectedTab = this.crossTabDataControl.pageDataSourceFilters;
                        break;
                }
            }
		}
		#endregion        
		#region Methods
		private void Localize()
		{
			this.Text = StiLocalization.Get("Components", "StiCrossTab");
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.pageData.Text = StiLocalization.Get("PropertyMain", "Data");
			this.pageCrossTab.Text = StiLocalization.Get("Components", "StiCrossTab");
            this.pageStyles.Text = StiLocalization.Get("PropertyMain", "Styles");
		}
		
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpViewer("user-manual/report_internals_crosstable_cross_table_editor.htm");
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            this.crossTabDataControl.SaveData();

            this.crossTab.DataSourceName = this.crossTabDesignerControl.SelectedDataSource != null ? this.crossTabDesignerControl.SelectedDataSource.Name : string.Empty;
            this.crossTab.BusinessObjectGuid = this.crossTabDesignerControl.SelectedBusinessObject != null ? this.crossTabDesignerControl.SelectedBusinessObject.Guid : string.Empty;
            this.crossTab.DataRelationName = this.selectedCrossTab.DataRelationName;

            this.crossTab.Sort = this.selectedCrossTab.Sort;

            this.crossTab.Filters.Clear();
            this.crossTab.Filters.AddRange(this.selectedCrossTab.Filters);
            this.crossTab.FilterMode = this.selectedCrossTab.FilterMode;

            this.crossTabDesignerControl.UpdateCrossTab();

            this.crossTab.SummaryDirection = this.selectedCrossTab.SummaryDirection;
            this.crossTab.Components.Clear();
            this.crossTab.CrossTabStyleIndex = this.selectedCrossTab.CrossTabStyleIndex;
            this.crossTab.Components.AddRange(this.selectedCrossTab.Components);
        }

        private void This_Load(object sender, EventArgs e)
        {
            if (this.crossTabDataControl.tvDataSources.SelectedNode != null &&
                !this.startTab.HasValue &&
                (this.crossTabDataControl.tvDataSources.SelectedNode.Tag is StiBusinessObject || this.crossTabDataControl.tvDataSources.SelectedNode.Tag is StiDataSource))
            {
                this.tabControl.SelectedIndex = 1;
            }
            else
            {
                this.tabControl.SelectedIndex = 0;
            }

            this.MinimumSize = StiScale.I(new System.Drawing.Size(640, 480));
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedIndex == 2 && !this.crossTabStylesControl.InitStyles)
            {
                this.crossTabStylesControl.InitStyles = true;
                this.crossTabStylesControl.BuildStyles();
            }
        }
        
        private void CrossTabStylesControl_NextPage(object sender, EventArgs e)
        {
            this.tabControl.SelectedIndex = 1;
        }

        private void CrossTabDataControl_UpdateDataSource(object sender, EventArgs e)
        {
            this.crossTabDesignerControl.SetNewData(this.crossTabDataControl.GetSelectedDataSource(), this.crossTabDataControl.GetSelectedBusinessObject());
        }
        private void CrossTabDataControl_NextPage(object sender, EventArgs e)
        {
            this.tabControl.SelectedIndex = 1;
            this.crossTabDesignerControl.SetNewData(this.crossTabDataControl.GetSelectedDataSource(), this.crossTabDataControl.GetSelectedBusinessObject());
        }
        private void CrossTabStylesControl_UpdateStyle(object sender, EventArgs e)
        {
            this.selectedCrossTab.UpdateStyles();
            this.crossTabDesignerControl.panelSampleGrid.Invalidate();
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiCrossTabDesignerForm));
            this.ilDataImages = new System.Windows.Forms.ImageList(this.components);
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tabControl = new Stimulsoft.Controls.StiTabulator();
            this.pageData = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageCrossTab = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageStyles = new Stimulsoft.Controls.StiTabulatorPage();
            this.panelFooter = new Stimulsoft.Controls.StiGroupLine();
            this.crossTabDataControl = new Stimulsoft.Report.Design.CrossTab.StiCrossTabDataControl();
            this.crossTabDesignerControl = new Stimulsoft.Report.Design.CrossTab.StiCrossTabDesignerControl();
            this.crossTabStylesControl = new Stimulsoft.Report.Design.CrossTab.StiCrossTabStylesControl();
            this.tabControl.SuspendLayout();
            this.pageData.SuspendLayout();
            this.pageCrossTab.SuspendLayout();
            this.pageStyles.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilDataImages
            // 
            this.ilDataImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDataImages.ImageStream")));
            this.ilDataImages.TransparentColor = System.Drawing.Color.Magenta;
            this.ilDataImages.Images.SetKeyName(0, "");
            this.ilDataImages.Images.SetKeyName(1, "BusinessObjectNew.png");
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(815, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 24);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(896, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.pageData);
            this.tabControl.Controls.Add(this.pageCrossTab);
            this.tabControl.Controls.Add(this.pageStyles);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Windows.Forms.Padding(0, 22, 0, 0);
            this.tabControl.Size = new System.Drawing.Size(958, 626);
            this.tabControl.TabIndex = 0;
            this.tabControl.TitleBackColor = System.Drawing.Color.White;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // pageData
            // 
            this.pageData.Controls.Add(this.crossTabDataControl);
            this.pageData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageData.InvisibleVisible = false;
            this.pageData.Location = new System.Drawing.Point(0, 22);
            this.pageData.Name = "pageData";
            this.pageData.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageData.Size = new System.Drawing.Size(900, 604);
            this.pageData.TabIndex = 0;
            this.pageData.Text = "Data";
            this.pageData.TitleContextMenu = null;
            this.pageData.Visible = false;
            // 
            // pageCrossTab
            // 
            this.pageCrossTab.BackColor = System.Drawing.Color.White;
            this.pageCrossTab.Controls.Add(this.crossTabDesignerControl);
            this.pageCrossTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCrossTab.InvisibleVisible = true;
            this.pageCrossTab.Location = new System.Drawing.Point(0, 22);
            this.pageCrossTab.Name = "pageCrossTab";
            this.pageCrossTab.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageCrossTab.Size = new System.Drawing.Size(958, 604);
            this.pageCrossTab.TabIndex = 1;
            this.pageCrossTab.Text = "Cross-Tab";
            this.pageCrossTab.TitleContextMenu = null;
            this.pageCrossTab.Visible = false;
            // 
            // pageStyles
            // 
            this.pageStyles.Controls.Add(this.crossTabStylesControl);
            this.pageStyles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageStyles.InvisibleVisible = false;
            this.pageStyles.Location = new System.Drawing.Point(0, 22);
            this.pageStyles.Name = "pageStyles";
            this.pageStyles.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageStyles.Size = new System.Drawing.Size(837, 408);
            this.pageStyles.TabIndex = 1;
            this.pageStyles.Text = "Styles";
            this.pageStyles.TitleContextMenu = null;
            this.pageStyles.Visible = false;
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = System.Drawing.Color.White;
            this.panelFooter.Controls.Add(this.btOk);
            this.panelFooter.Controls.Add(this.btCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.panelFooter.LineStyle = Stimulsoft.Controls.StiLineStyle.Empty;
            this.panelFooter.Location = new System.Drawing.Point(0, 653);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(983, 46);
            this.panelFooter.TabIndex = 5;
            // 
            // crossTabDataControl
            // 
            this.crossTabDataControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.crossTabDataControl.Location = new System.Drawing.Point(3, 3);
            this.crossTabDataControl.Name = "crossTabDataControl";
            this.crossTabDataControl.Size = new System.Drawing.Size(896, 596);
            this.crossTabDataControl.TabIndex = 0;
            // 
            // crossTabDesignerControl
            // 
            this.crossTabDesignerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.crossTabDesignerControl.BackColor = System.Drawing.Color.White;
            this.crossTabDesignerControl.Location = new System.Drawing.Point(3, 3);
            this.crossTabDesignerControl.Name = "crossTabDesignerControl";
            this.crossTabDesignerControl.Size = new System.Drawing.Size(950, 600);
            this.crossTabDesignerControl.TabIndex = 0;
            // 
            // crossTabStylesControl
            // 
            this.crossTabStylesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.crossTabStylesControl.BackColor = System.Drawing.Color.White;
            this.crossTabStylesControl.Location = new System.Drawing.Point(3, 3);
            this.crossTabStylesControl.Name = "crossTabStylesControl";
            this.crossTabStylesControl.Size = new System.Drawing.Size(829, 400);
            this.crossTabStylesControl.TabIndex = 0;
            // 
            // StiCrossTabDesignerForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(983, 699);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCrossTabDesignerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CrossTab Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            this.tabControl.ResumeLayout(false);
            this.pageData.ResumeLayout(false);
            this.pageCrossTab.ResumeLayout(false);
            this.pageStyles.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion		
	}
	#endregion

    #region StiCrossPanel
    [ToolboxItem(false)]
	internal class StiCrossPanel : Panel
	{		
		
		#region Constructors
		public StiCrossPanel()
		{
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }
		#endregion
	}
	#endregion
}
