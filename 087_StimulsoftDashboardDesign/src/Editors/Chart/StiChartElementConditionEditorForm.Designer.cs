using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
	public partial class StiChartElementConditionEditorForm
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
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiChartElementConditionEditorForm));
            this.bar2 = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.buttonAdd = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonRemove = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.stiGroupLine2 = new Stimulsoft.Controls.StiGroupLine();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.panelConditions = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
            this.buttonMoveUp = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonMoveDown = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar2
            // 
            this.bar2.AccessibleDescription = "bar2 (bar2)";
            this.bar2.AccessibleName = "bar2";
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar2.BarType = Stimulsoft.Controls.Win.DotNetBar.eBarType.ToolBar;
            this.bar2.ColorScheme.ItemDesignTimeBorder = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.bar2.ColorScheme.PanelBorder = System.Drawing.Color.Red;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar2.DockTabStripHeight = 50;
            this.bar2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bar2.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonAdd,
            this.buttonRemove,
            this.buttonMoveUp,
            this.buttonMoveDown});
            this.bar2.Location = new System.Drawing.Point(0, 0);
            this.bar2.MinimumSize = new System.Drawing.Size(0, 30);
            this.bar2.Name = "bar2";
            this.bar2.PaddingLeft = 5;
            this.bar2.PaddingTop = 5;
            this.bar2.RoundCorners = false;
            this.bar2.SingleLineColor = System.Drawing.Color.Empty;
            this.bar2.Size = new System.Drawing.Size(544, 35);
            this.bar2.Stretch = true;
            this.bar2.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar2.TabIndex = 67;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // 
            // buttonAdd
            // 
            this.buttonAdd.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.ImagePaddingHorizontal = 16;
            this.buttonAdd.ImagePaddingVertical = 12;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonRemove.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemove.Image")));
            this.buttonRemove.ImagePaddingHorizontal = 16;
            this.buttonRemove.ImagePaddingVertical = 12;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // stiGroupLine2
            // 
            this.stiGroupLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.stiGroupLine2.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiGroupLine2.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupLine2.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.stiGroupLine2.Location = new System.Drawing.Point(0, 35);
            this.stiGroupLine2.Name = "stiGroupLine2";
            this.stiGroupLine2.Size = new System.Drawing.Size(544, 2);
            this.stiGroupLine2.TabIndex = 69;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.White;
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 404);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(544, 46);
            this.stiGroupLine1.TabIndex = 70;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(457, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 63;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.buttonOk.Location = new System.Drawing.Point(376, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 62;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // panelConditions
            // 
            this.panelConditions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelConditions.AutoScroll = true;
            this.panelConditions.BackColor = System.Drawing.Color.White;
            this.panelConditions.Location = new System.Drawing.Point(8, 46);
            this.panelConditions.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelConditions.ShowBorder = false;
            this.panelConditions.Size = new System.Drawing.Size(527, 349);
            this.panelConditions.TabIndex = 72;
            this.panelConditions.ChangeFocusedControl += new System.EventHandler(this.PanelConditions_ChangeFocusedControl);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveUp.Image")));
            this.buttonMoveUp.ImageIndex = 2;
            this.buttonMoveUp.ImagePaddingHorizontal = 16;
            this.buttonMoveUp.ImagePaddingVertical = 12;
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Text = "buttonItem3";
            this.buttonMoveUp.Click += new System.EventHandler(this.ButtonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveDown.Image")));
            this.buttonMoveDown.ImageIndex = 3;
            this.buttonMoveDown.ImagePaddingHorizontal = 16;
            this.buttonMoveDown.ImagePaddingVertical = 12;
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Text = "buttonItem4";
            this.buttonMoveDown.Click += new System.EventHandler(this.ButtonMoveDown_Click);
            // 
            // StiChartElementConditionEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(544, 450);
            this.Controls.Add(this.panelConditions);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.stiGroupLine2);
            this.Controls.Add(this.bar2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiChartElementConditionEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conditions";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Controls
        private Bar bar2;
        private ButtonItem buttonAdd;
        private ButtonItem buttonRemove;
        private StiGroupLine stiGroupLine2;
        private StiGroupLine stiGroupLine1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private StiZoneContainerControl panelConditions;
        private ButtonItem buttonMoveUp;
        private ButtonItem buttonMoveDown;
        #endregion
	}
}
