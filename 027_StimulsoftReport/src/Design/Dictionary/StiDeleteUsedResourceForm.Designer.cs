namespace Stimulsoft.Report.Design.Dictionary
{
    #region Using Directives

    // Forms namespaces
    using Stimulsoft.Controls;
    using Stimulsoft.Controls.Win.DotNetBar;
    using System.ComponentModel;

    #endregion

    #region StiDeleteUsedResourceForm
    public partial class StiDeleteUsedResourceForm
    {
        #region Methods.protected

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (this.components != null))
				this.components.Dispose();

            base.Dispose(disposing);

        }

        #endregion

        #region Methods.private

        private void InitializeComponent()
		{
            this.groupPanel = new Stimulsoft.Controls.StiPanel();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonForceDelete = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.panel = new Stimulsoft.Controls.StiGroupPanel();
            this.linkWhereUsed = new Stimulsoft.Controls.StiLinkLabel();
            this.textPanel = new Stimulsoft.Controls.Win.DotNetBar.PanelEx();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupPanel
            // 
            this.groupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupPanel.AutoScroll = true;
            this.groupPanel.BackColor = System.Drawing.Color.White;
            this.groupPanel.Location = new System.Drawing.Point(48, 203);
            this.groupPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.groupPanel.Name = "groupPanel";
            this.groupPanel.Size = new System.Drawing.Size(810, 159);
            this.groupPanel.TabIndex = 2;
            this.groupPanel.Visible = false;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonForceDelete);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 387);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(910, 100);
            this.stiGroupLine1.TabIndex = 1;
            // 
            // buttonForceDelete
            // 
            this.buttonForceDelete.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonForceDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonForceDelete.Location = new System.Drawing.Point(510, 24);
            this.buttonForceDelete.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonForceDelete.Name = "buttonForceDelete";
            this.buttonForceDelete.Size = new System.Drawing.Size(180, 52);
            this.buttonForceDelete.TabIndex = 0;
            this.buttonForceDelete.Text = "Force Delete";
            this.buttonForceDelete.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(706, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(180, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.linkWhereUsed);
            this.panel.Controls.Add(this.groupPanel);
            this.panel.Controls.Add(this.textPanel);
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.LinePosition = ((Stimulsoft.Controls.StiLinePosition)(eLinePosition.Right | eLinePosition.Bottom));
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(910, 387);
            this.panel.TabIndex = 0;
            // 
            // linkWhereUsed
            // 
            this.linkWhereUsed.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(97)))), ((int)(((byte)(166)))));
            this.linkWhereUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkWhereUsed.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(121)))), ((int)(((byte)(208)))));
            this.linkWhereUsed.Location = new System.Drawing.Point(184, 127);
            this.linkWhereUsed.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.linkWhereUsed.Name = "linkWhereUsed";
            this.linkWhereUsed.Size = new System.Drawing.Size(662, 42);
            this.linkWhereUsed.TabIndex = 1;
            this.linkWhereUsed.TabStop = true;
            this.linkWhereUsed.Text = "Where it is used?";
            this.linkWhereUsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkWhereUsed.Click += new System.EventHandler(this.ButtonWhereUsed_Click);
            // 
            // textPanel
            // 
            this.textPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPanel.AntiAlias = false;
            this.textPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.textPanel.Location = new System.Drawing.Point(162, 46);
            this.textPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.textPanel.Name = "textPanel";
            this.textPanel.Size = new System.Drawing.Size(688, 65);
            this.textPanel.Style.Border = eBorderType.None;
            this.textPanel.Style.BorderWidth = 0;
            this.textPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.textPanel.Style.GradientAngle = 90;
            this.textPanel.Style.LineAlignment = System.Drawing.StringAlignment.Near;
            this.textPanel.Style.WordWrap = true;
            this.textPanel.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.ErrorImage = null;
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new System.Drawing.Point(48, 46);
            this.pictureBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(68, 65);
            this.pictureBox.TabIndex = 7;
            this.pictureBox.TabStop = false;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(690, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiDeleteUsedResourceForm
            // 
            this.AcceptButton = this.buttonForceDelete;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(910, 487);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.stiGroupLine1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDeleteUsedResourceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiDeleteUsedResource";
            this.stiGroupLine1.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields
        private IContainer components = null;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonForceDelete;
        private StiButton buttonCancel;
        private StiPanel groupPanel;
        private StiGroupPanel panel;
        private PanelEx textPanel;
        private System.Windows.Forms.PictureBox pictureBox;
        private StiLinkLabel linkWhereUsed;
        private StiToolButton separatorButtons;
        #endregion
    }
    #endregion
}
