namespace Stimulsoft.Report.Dictionary.Design
{
    partial class StiColumnsGroup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Stimulsoft.Controls.StiGroupPanel tbTool;
        private Stimulsoft.Report.Design.Controls.StiZoneContainerControl zsGroups;
        private Stimulsoft.Controls.StiButton tbAddLevel;
        private Stimulsoft.Controls.StiPanelBox panelBoGroups;
        private Stimulsoft.Controls.StiGroupPanel stiGroupPanel1;
        private Stimulsoft.Controls.StiGroupPanel stiGroupPanel2;
        private Stimulsoft.Controls.StiGroupPanel panelFilterOn;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbTool = new Stimulsoft.Controls.StiGroupPanel();
            this.tbAddLevel = new Stimulsoft.Controls.StiButton();
            this.panelBoGroups = new Stimulsoft.Controls.StiPanelBox();
            this.zsGroups = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
            this.stiGroupPanel1 = new Stimulsoft.Controls.StiGroupPanel();
            this.stiGroupPanel2 = new Stimulsoft.Controls.StiGroupPanel();
            this.panelFilterOn = new Stimulsoft.Controls.StiGroupPanel();
            this.tbTool.SuspendLayout();
            this.panelBoGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbTool
            // 
            this.tbTool.Controls.Add(this.tbAddLevel);
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.tbTool.Location = new System.Drawing.Point(0, 0);
            this.tbTool.Margin = new System.Windows.Forms.Padding(2);
            this.tbTool.Name = "tbTool";
            this.tbTool.Padding = new System.Windows.Forms.Padding(3);
            this.tbTool.Size = new System.Drawing.Size(484, 50);
            this.tbTool.TabIndex = 0;
            // 
            // tbAddLevel
            // 
            this.tbAddLevel.AutoWidth = true;
            this.tbAddLevel.FixedHeight = true;
            this.tbAddLevel.HotFocus = false;
            this.tbAddLevel.Location = new System.Drawing.Point(12, 11);
            this.tbAddLevel.MinAutoWidth = 100;
            this.tbAddLevel.Name = "tbAddLevel";
            this.tbAddLevel.Size = new System.Drawing.Size(100, 26);
            this.tbAddLevel.TabIndex = 0;
            this.tbAddLevel.Text = "Add";
            this.tbAddLevel.UseVisualStyleBackColor = true;
            this.tbAddLevel.Click += new System.EventHandler(this.tbAddLevel_Click);
            // 
            // panelBoGroups
            // 
            this.panelBoGroups.Controls.Add(this.zsGroups);
            this.panelBoGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBoGroups.Location = new System.Drawing.Point(12, 50);
            this.panelBoGroups.Margin = new System.Windows.Forms.Padding(2);
            this.panelBoGroups.Name = "panelBoGroups";
            this.panelBoGroups.Padding = new System.Windows.Forms.Padding(6);
            this.panelBoGroups.Size = new System.Drawing.Size(462, 287);
            this.panelBoGroups.TabIndex = 59;
            // 
            // zsGroups
            // 
            this.zsGroups.AllowDrop = true;
            this.zsGroups.AutoScroll = true;
            this.zsGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zsGroups.Location = new System.Drawing.Point(6, 6);
            this.zsGroups.Margin = new System.Windows.Forms.Padding(1);
            this.zsGroups.Name = "zsGroups";
            this.zsGroups.Padding = new System.Windows.Forms.Padding(1);
            this.zsGroups.ShowBorder = false;
            this.zsGroups.Size = new System.Drawing.Size(450, 275);
            this.zsGroups.TabIndex = 1;
            // 
            // stiGroupPanel1
            // 
            this.stiGroupPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiGroupPanel1.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupPanel1.Location = new System.Drawing.Point(0, 50);
            this.stiGroupPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel1.Name = "stiGroupPanel1";
            this.stiGroupPanel1.Size = new System.Drawing.Size(12, 299);
            this.stiGroupPanel1.TabIndex = 60;
            // 
            // stiGroupPanel2
            // 
            this.stiGroupPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiGroupPanel2.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupPanel2.Location = new System.Drawing.Point(474, 50);
            this.stiGroupPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel2.Name = "stiGroupPanel2";
            this.stiGroupPanel2.Size = new System.Drawing.Size(10, 299);
            this.stiGroupPanel2.TabIndex = 61;
            // 
            // panelFilterOn
            // 
            this.panelFilterOn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFilterOn.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.panelFilterOn.Location = new System.Drawing.Point(12, 337);
            this.panelFilterOn.Margin = new System.Windows.Forms.Padding(2);
            this.panelFilterOn.Name = "panelFilterOn";
            this.panelFilterOn.Size = new System.Drawing.Size(462, 12);
            this.panelFilterOn.TabIndex = 62;
            // 
            // StiColumnsGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBoGroups);
            this.Controls.Add(this.panelFilterOn);
            this.Controls.Add(this.stiGroupPanel2);
            this.Controls.Add(this.stiGroupPanel1);
            this.Controls.Add(this.tbTool);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "StiColumnsGroup";
            this.Size = new System.Drawing.Size(484, 349);
            this.tbTool.ResumeLayout(false);
            this.panelBoGroups.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
