using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Interaction
{
	partial class StiInteractionDrilldownParametersControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			this.panelLeft = new Stimulsoft.Controls.StiPanel();
			this.buttonAddParameter = new Stimulsoft.Controls.StiButton();
			this.listBoxParameters = new StiDrillDownParametersListBox();
			this.panel1 = new Stimulsoft.Controls.StiPanel();
			this.panelTop = new Stimulsoft.Controls.StiPanel();
			this.labelValue = new Stimulsoft.Controls.StiLabel();
			this.textBoxValue = new Stimulsoft.Controls.StiEditBox();
			this.labelName = new Stimulsoft.Controls.StiLabel();
			this.textBoxName = new Stimulsoft.Controls.StiTextBox();
			this.panelLeft.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.buttonAddParameter);
			this.panelLeft.Controls.Add(this.listBoxParameters);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Margin = new System.Windows.Forms.Padding(6);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(346, 769);
			this.panelLeft.TabIndex = 0;
			// 
			// buttonAddParameter
			// 
			this.buttonAddParameter.AutoWidth = true;
			this.buttonAddParameter.FixedHeight = true;
			this.buttonAddParameter.Location = new System.Drawing.Point(24, 23);
			this.buttonAddParameter.Margin = new System.Windows.Forms.Padding(6);
			this.buttonAddParameter.Name = "buttonAddParameter";
			this.buttonAddParameter.Size = new System.Drawing.Size(203, 52);
			this.buttonAddParameter.TabIndex = 0;
			this.buttonAddParameter.Text = "Add Parameter";
			this.buttonAddParameter.UseVisualStyleBackColor = true;
			this.buttonAddParameter.Click += new System.EventHandler(this.ButtonAddParameter_Click);
			// 
			// listBoxParameters
			// 
			this.listBoxParameters.AllowDrop = true;
			this.listBoxParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxParameters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.listBoxParameters.FormattingEnabled = true;
			this.listBoxParameters.Location = new System.Drawing.Point(24, 93);
			this.listBoxParameters.Margin = new System.Windows.Forms.Padding(6);
			this.listBoxParameters.Name = "listBoxParameters";
			this.listBoxParameters.Size = new System.Drawing.Size(296, 648);
			this.listBoxParameters.TabIndex = 1;
			this.listBoxParameters.SelectedIndexChanged += new System.EventHandler(this.ListBoxParameters_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panelTop);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(346, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(854, 769);
			this.panel1.TabIndex = 1;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.labelValue);
			this.panelTop.Controls.Add(this.textBoxValue);
			this.panelTop.Controls.Add(this.labelName);
			this.panelTop.Controls.Add(this.textBoxName);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Margin = new System.Windows.Forms.Padding(6);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(854, 227);
			this.panelTop.TabIndex = 0;
			// 
			// labelValue
			// 
			this.labelValue.Location = new System.Drawing.Point(0, 159);
			this.labelValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelValue.Name = "labelValue";
			this.labelValue.Size = new System.Drawing.Size(226, 40);
			this.labelValue.TabIndex = 2;
			this.labelValue.Text = "Value";
			this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxValue
			// 
			this.textBoxValue.AllowDrop = true;
			this.textBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxValue.Location = new System.Drawing.Point(236, 156);
			this.textBoxValue.Margin = new System.Windows.Forms.Padding(4);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size(594, 48);
			this.textBoxValue.TabIndex = 3;
			this.textBoxValue.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);
			this.textBoxValue.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(0, 96);
			this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(226, 40);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxName
			// 
			this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxName.Location = new System.Drawing.Point(236, 92);
			this.textBoxName.Margin = new System.Windows.Forms.Padding(6);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(594, 48);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// StiInteractionDrilldownParametersControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelLeft);
			this.Margin = new System.Windows.Forms.Padding(6);
			this.Name = "StiInteractionDrilldownParametersControl";
			this.Size = new System.Drawing.Size(1200, 769);
			this.panelLeft.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		private StiPanel panelLeft;
		StiPanel panel1;
		private StiTextBox textBoxName;
		private StiLabel labelName;
		internal StiDrillDownParametersListBox listBoxParameters;
		private StiPanel panelTop;
		private StiLabel labelValue;
		private StiEditBox textBoxValue;
		private StiButton buttonAddParameter;
	}
}
