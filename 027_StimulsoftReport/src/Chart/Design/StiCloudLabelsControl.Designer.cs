namespace Stimulsoft.Report.Chart.Design
{
    partial class StiCloudLabelsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            TabControl = new Stimulsoft.Controls.Win.StiCloudTabulator();
            pageCommon = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            panelContainer = new Stimulsoft.Controls.StiPanelBox();
            panelLabels = new Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv();
            pageConditions = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            pageConditionsContent = new Stimulsoft.Controls.StiPanel();

            this.TabControl.SuspendLayout();
            this.pageCommon.SuspendLayout();
            this.panelContainer.SuspendLayout();

            this.pageConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.pageCommon);
            this.TabControl.Controls.Add(this.pageConditions);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.TabControl.Name = "TabControl";
            this.TabControl.Padding = new System.Windows.Forms.Padding(0, 0, 113, 0);
            this.TabControl.ScrollHeight = 0;
            this.TabControl.ScrollWidth = 100;
            this.TabControl.Size = new System.Drawing.Size(600, 400);
            this.TabControl.TabIndex = 59;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleInLine = false;
            this.TabControl.TitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Right;
            this.TabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
            // 
            // pageCommon
            // 
            this.pageCommon.Controls.Add(this.panelContainer);
            this.pageCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCommon.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartSeriesLabelsCommon(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageCommon.InvisibleVisible = true;
            this.pageCommon.Location = new System.Drawing.Point(0, 0);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageCommon.Size = new System.Drawing.Size(487, 400);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Common";
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelContainer.Controls.Add(this.panelLabels);
            this.panelContainer.Location = new System.Drawing.Point(12, 12);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(6);
            this.panelContainer.Size = new System.Drawing.Size(196, 375);
            this.panelContainer.TabIndex = 80;
            // 
            // panelLabels
            // 
            this.panelLabels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabels.Font = new System.Drawing.Font("Arial", 8F);
            this.panelLabels.ForeColor = System.Drawing.Color.Black;
            this.panelLabels.Location = new System.Drawing.Point(6, 6);
            this.panelLabels.Name = "panelLabels";
            this.panelLabels.ScrollHeight = 0;
            this.panelLabels.ScrollWidth = 0;
            this.panelLabels.Size = new System.Drawing.Size(184, 363);
            this.panelLabels.TabIndex = 0;
            this.panelLabels.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSeriesLabels_Paint);
            this.panelLabels.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelSeriesLabels_MouseDown);
            this.panelLabels.MouseLeave += new System.EventHandler(this.panelLabels_MouseLeave);
            this.panelLabels.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelLabels_MouseMove);
            // 
            // pageConditions
            // 
            this.pageConditions.Controls.Add(this.pageConditionsContent);
            this.pageConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageConditions.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartConditions(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageConditions.InvisibleVisible = true;
            this.pageConditions.Location = new System.Drawing.Point(0, 0);
            this.pageConditions.Name = "pageConditions";
            this.pageConditions.Padding = new System.Windows.Forms.Padding(4);
            this.pageConditions.Size = new System.Drawing.Size(487, 400);
            this.pageConditions.TabIndex = 3;
            this.pageConditions.Text = "Conditions";
            this.pageConditions.Visible = false;
            // 
            // pageConditionsContent
            // 
            this.pageConditionsContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageConditionsContent.Location = new System.Drawing.Point(4, 4);
            this.pageConditionsContent.Name = "pageConditionsContent";
            this.pageConditionsContent.Size = new System.Drawing.Size(479, 392);
            this.pageConditionsContent.TabIndex = 0;
            // 
            // StiCloudLabelsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TabControl);
            this.Name = "StiCloudLabelsControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.TabControl.ResumeLayout(false);
            this.pageCommon.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.pageConditions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv panelLabels;
        private Stimulsoft.Controls.Win.StiCloudTabulator TabControl;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageCommon;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageConditions;
        private Stimulsoft.Controls.StiPanel pageConditionsContent;
        private Stimulsoft.Controls.StiPanelBox panelContainer;
    }
}
