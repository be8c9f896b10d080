using Stimulsoft.Controls;

namespace Stimulsoft.Base.Drawing.Design
{
	partial class StiSimpleShadowEditorForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.btCancel = new Stimulsoft.Controls.StiButton();
		    this.btOk = new Stimulsoft.Controls.StiButton();
		    this.groupSamples = new Stimulsoft.Controls.StiHeaderPanel();
		    this.buttonBottomRight = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonRight = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonTopRight = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonBottom = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonAll = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonTop = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonBottomLeft = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonLeft = new Stimulsoft.Controls.StiOperationButton();
		    this.buttonTopLeft = new Stimulsoft.Controls.StiOperationButton();
		    this.gbShadow = new Stimulsoft.Controls.StiHeaderPanel();
		    this.checkBoxVisible = new Stimulsoft.Controls.StiCheckBox();
		    this.labelValueY = new Stimulsoft.Controls.StiLabel();
		    this.trackBarY = new Stimulsoft.Controls.StiTrackBar();
		    this.labelValueX = new Stimulsoft.Controls.StiLabel();
		    this.trackBarX = new Stimulsoft.Controls.StiTrackBar();
		    this.labelValueSize = new Stimulsoft.Controls.StiLabel();
		    this.trackBarSize = new Stimulsoft.Controls.StiTrackBar();
		    this.labelY = new Stimulsoft.Controls.StiLabel();
		    this.labelX = new Stimulsoft.Controls.StiLabel();
		    this.colorPickerColor = new Stimulsoft.Report.Design.Controls.StiColorBoxUX();
		    this.labelSize = new Stimulsoft.Controls.StiLabel();
		    this.labelColor = new Stimulsoft.Controls.StiLabel();
		    this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
		    this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
		    this.groupSamples.SuspendLayout();
		    this.gbShadow.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.trackBarY)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.trackBarX)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.trackBarSize)).BeginInit();
		    this.stiGroupLine1.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // btCancel
		    // 
		    this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
		    this.btCancel.Location = new System.Drawing.Point(342, 24);
		    this.btCancel.Margin = new System.Windows.Forms.Padding(6);
		    this.btCancel.Name = "btCancel";
		    this.btCancel.Size = new System.Drawing.Size(150, 52);
		    this.btCancel.TabIndex = 1;
		    this.btCancel.Text = "Cancel";
		    this.btCancel.UseVisualStyleBackColor = true;
		    // 
		    // btOk
		    // 
		    this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
		    this.btOk.Location = new System.Drawing.Point(176, 24);
		    this.btOk.Margin = new System.Windows.Forms.Padding(6);
		    this.btOk.Name = "btOk";
		    this.btOk.Size = new System.Drawing.Size(150, 52);
		    this.btOk.TabIndex = 0;
		    this.btOk.Text = "Ok";
		    this.btOk.UseVisualStyleBackColor = true;
		    this.btOk.Click += new System.EventHandler(this.This_OkClick);
		    // 
		    // groupSamples
		    // 
		    this.groupSamples.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.groupSamples.Controls.Add(this.buttonBottomRight);
		    this.groupSamples.Controls.Add(this.buttonRight);
		    this.groupSamples.Controls.Add(this.buttonTopRight);
		    this.groupSamples.Controls.Add(this.buttonBottom);
		    this.groupSamples.Controls.Add(this.buttonAll);
		    this.groupSamples.Controls.Add(this.buttonTop);
		    this.groupSamples.Controls.Add(this.buttonBottomLeft);
		    this.groupSamples.Controls.Add(this.buttonLeft);
		    this.groupSamples.Controls.Add(this.buttonTopLeft);
		    this.groupSamples.Location = new System.Drawing.Point(24, 23);
		    this.groupSamples.Margin = new System.Windows.Forms.Padding(6);
		    this.groupSamples.Name = "groupSamples";
		    this.groupSamples.Size = new System.Drawing.Size(468, 371);
		    this.groupSamples.TabIndex = 0;
		    this.groupSamples.TabStop = false;
		    this.groupSamples.Text = "Samples";
		    // 
		    // buttonBottomRight
		    // 
		    this.buttonBottomRight.Location = new System.Drawing.Point(298, 271);
		    this.buttonBottomRight.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonBottomRight.Name = "buttonBottomRight";
		    this.buttonBottomRight.Size = new System.Drawing.Size(82, 79);
		    this.buttonBottomRight.TabIndex = 8;
		    this.buttonBottomRight.TransparentBackground = true;
		    this.buttonBottomRight.UseVisualStyleBackColor = true;
		    this.buttonBottomRight.Click += new System.EventHandler(this.ButtonBottomRight_Click);
		    // 
		    // buttonRight
		    // 
		    this.buttonRight.Location = new System.Drawing.Point(298, 171);
		    this.buttonRight.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonRight.Name = "buttonRight";
		    this.buttonRight.Size = new System.Drawing.Size(82, 79);
		    this.buttonRight.TabIndex = 5;
		    this.buttonRight.TransparentBackground = true;
		    this.buttonRight.UseVisualStyleBackColor = true;
		    this.buttonRight.Click += new System.EventHandler(this.ButtonRight_Click);
		    // 
		    // buttonTopRight
		    // 
		    this.buttonTopRight.Location = new System.Drawing.Point(298, 71);
		    this.buttonTopRight.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonTopRight.Name = "buttonTopRight";
		    this.buttonTopRight.Size = new System.Drawing.Size(82, 79);
		    this.buttonTopRight.TabIndex = 2;
		    this.buttonTopRight.TransparentBackground = true;
		    this.buttonTopRight.UseVisualStyleBackColor = true;
		    this.buttonTopRight.Click += new System.EventHandler(this.ButtonTopRight_Click);
		    // 
		    // buttonBottom
		    // 
		    this.buttonBottom.Location = new System.Drawing.Point(194, 271);
		    this.buttonBottom.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonBottom.Name = "buttonBottom";
		    this.buttonBottom.Size = new System.Drawing.Size(82, 79);
		    this.buttonBottom.TabIndex = 7;
		    this.buttonBottom.TransparentBackground = true;
		    this.buttonBottom.UseVisualStyleBackColor = true;
		    this.buttonBottom.Click += new System.EventHandler(this.ButtonBottom_Click);
		    // 
		    // buttonAll
		    // 
		    this.buttonAll.Location = new System.Drawing.Point(194, 171);
		    this.buttonAll.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonAll.Name = "buttonAll";
		    this.buttonAll.Size = new System.Drawing.Size(82, 79);
		    this.buttonAll.TabIndex = 4;
		    this.buttonAll.TransparentBackground = true;
		    this.buttonAll.UseVisualStyleBackColor = true;
		    this.buttonAll.Click += new System.EventHandler(this.ButtonAll_Click);
		    // 
		    // buttonTop
		    // 
		    this.buttonTop.Location = new System.Drawing.Point(194, 71);
		    this.buttonTop.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonTop.Name = "buttonTop";
		    this.buttonTop.Size = new System.Drawing.Size(82, 79);
		    this.buttonTop.TabIndex = 1;
		    this.buttonTop.TransparentBackground = true;
		    this.buttonTop.UseVisualStyleBackColor = true;
		    this.buttonTop.Click += new System.EventHandler(this.ButtonTop_Click);
		    // 
		    // buttonBottomLeft
		    // 
		    this.buttonBottomLeft.Location = new System.Drawing.Point(90, 271);
		    this.buttonBottomLeft.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonBottomLeft.Name = "buttonBottomLeft";
		    this.buttonBottomLeft.Size = new System.Drawing.Size(82, 79);
		    this.buttonBottomLeft.TabIndex = 6;
		    this.buttonBottomLeft.TransparentBackground = true;
		    this.buttonBottomLeft.UseVisualStyleBackColor = true;
		    this.buttonBottomLeft.Click += new System.EventHandler(this.ButtonBottomLeft_Click);
		    // 
		    // buttonLeft
		    // 
		    this.buttonLeft.Location = new System.Drawing.Point(90, 171);
		    this.buttonLeft.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonLeft.Name = "buttonLeft";
		    this.buttonLeft.Size = new System.Drawing.Size(82, 79);
		    this.buttonLeft.TabIndex = 3;
		    this.buttonLeft.TransparentBackground = true;
		    this.buttonLeft.UseVisualStyleBackColor = true;
		    this.buttonLeft.Click += new System.EventHandler(this.ButtonLeft_Click);
		    // 
		    // buttonTopLeft
		    // 
		    this.buttonTopLeft.Location = new System.Drawing.Point(90, 71);
		    this.buttonTopLeft.Margin = new System.Windows.Forms.Padding(6);
		    this.buttonTopLeft.Name = "buttonTopLeft";
		    this.buttonTopLeft.Size = new System.Drawing.Size(82, 79);
		    this.buttonTopLeft.TabIndex = 0;
		    this.buttonTopLeft.TransparentBackground = true;
		    this.buttonTopLeft.UseVisualStyleBackColor = true;
		    this.buttonTopLeft.Click += new System.EventHandler(this.ButtonTopLeft_Click);
		    // 
		    // gbShadow
		    // 
		    this.gbShadow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.gbShadow.Controls.Add(this.checkBoxVisible);
		    this.gbShadow.Controls.Add(this.labelValueY);
		    this.gbShadow.Controls.Add(this.trackBarY);
		    this.gbShadow.Controls.Add(this.labelValueX);
		    this.gbShadow.Controls.Add(this.trackBarX);
		    this.gbShadow.Controls.Add(this.labelValueSize);
		    this.gbShadow.Controls.Add(this.trackBarSize);
		    this.gbShadow.Controls.Add(this.labelY);
		    this.gbShadow.Controls.Add(this.labelX);
		    this.gbShadow.Controls.Add(this.colorPickerColor);
		    this.gbShadow.Controls.Add(this.labelSize);
		    this.gbShadow.Controls.Add(this.labelColor);
		    this.gbShadow.Location = new System.Drawing.Point(24, 397);
		    this.gbShadow.Margin = new System.Windows.Forms.Padding(6);
		    this.gbShadow.Name = "gbShadow";
		    this.gbShadow.Size = new System.Drawing.Size(468, 407);
		    this.gbShadow.TabIndex = 1;
		    this.gbShadow.TabStop = false;
		    this.gbShadow.Text = "Shadow";
		    // 
		    // checkBoxVisible
		    // 
		    this.checkBoxVisible.AutoWidth = true;
		    this.checkBoxVisible.Location = new System.Drawing.Point(184, 348);
		    this.checkBoxVisible.Margin = new System.Windows.Forms.Padding(6);
		    this.checkBoxVisible.Name = "checkBoxVisible";
		    this.checkBoxVisible.Size = new System.Drawing.Size(114, 48);
		    this.checkBoxVisible.TabIndex = 4;
		    this.checkBoxVisible.Text = "Visible";
		    // 
		    // labelValueY
		    // 
		    this.labelValueY.AutoEllipsis = true;
		    this.labelValueY.Location = new System.Drawing.Point(400, 292);
		    this.labelValueY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelValueY.Name = "labelValueY";
		    this.labelValueY.Size = new System.Drawing.Size(54, 29);
		    this.labelValueY.TabIndex = 11;
		    this.labelValueY.Text = "0";
		    this.labelValueY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    this.labelValueY.UseCompatibleTextRendering = true;
		    // 
		    // trackBarY
		    // 
		    this.trackBarY.AutoSize = false;
		    this.trackBarY.Location = new System.Drawing.Point(184, 292);
		    this.trackBarY.Margin = new System.Windows.Forms.Padding(4);
		    this.trackBarY.Minimum = -10;
		    this.trackBarY.Name = "trackBarY";
		    this.trackBarY.Size = new System.Drawing.Size(216, 27);
		    this.trackBarY.TabIndex = 3;
		    this.trackBarY.TickStyle = System.Windows.Forms.TickStyle.None;
		    this.trackBarY.ValueChanged += new System.EventHandler(this.TrackBarY_ValueChanged);
		    // 
		    // labelValueX
		    // 
		    this.labelValueX.AutoEllipsis = true;
		    this.labelValueX.Location = new System.Drawing.Point(400, 223);
		    this.labelValueX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelValueX.Name = "labelValueX";
		    this.labelValueX.Size = new System.Drawing.Size(54, 29);
		    this.labelValueX.TabIndex = 9;
		    this.labelValueX.Text = "0";
		    this.labelValueX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    this.labelValueX.UseCompatibleTextRendering = true;
		    // 
		    // trackBarX
		    // 
		    this.trackBarX.AutoSize = false;
		    this.trackBarX.Location = new System.Drawing.Point(184, 223);
		    this.trackBarX.Margin = new System.Windows.Forms.Padding(4);
		    this.trackBarX.Minimum = -10;
		    this.trackBarX.Name = "trackBarX";
		    this.trackBarX.Size = new System.Drawing.Size(216, 27);
		    this.trackBarX.TabIndex = 2;
		    this.trackBarX.TickStyle = System.Windows.Forms.TickStyle.None;
		    this.trackBarX.ValueChanged += new System.EventHandler(this.TrackBarX_ValueChanged);
		    // 
		    // labelValueSize
		    // 
		    this.labelValueSize.AutoEllipsis = true;
		    this.labelValueSize.Location = new System.Drawing.Point(400, 154);
		    this.labelValueSize.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelValueSize.Name = "labelValueSize";
		    this.labelValueSize.Size = new System.Drawing.Size(54, 29);
		    this.labelValueSize.TabIndex = 7;
		    this.labelValueSize.Text = "0";
		    this.labelValueSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    this.labelValueSize.UseCompatibleTextRendering = true;
		    // 
		    // trackBarSize
		    // 
		    this.trackBarSize.AutoSize = false;
		    this.trackBarSize.Location = new System.Drawing.Point(184, 154);
		    this.trackBarSize.Margin = new System.Windows.Forms.Padding(4);
		    this.trackBarSize.Name = "trackBarSize";
		    this.trackBarSize.Size = new System.Drawing.Size(216, 27);
		    this.trackBarSize.TabIndex = 1;
		    this.trackBarSize.TickStyle = System.Windows.Forms.TickStyle.None;
		    this.trackBarSize.ValueChanged += new System.EventHandler(this.TrackBarSize_ValueChanged);
		    // 
		    // labelY
		    // 
		    this.labelY.Location = new System.Drawing.Point(24, 281);
		    this.labelY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelY.Name = "labelY";
		    this.labelY.Size = new System.Drawing.Size(162, 46);
		    this.labelY.TabIndex = 6;
		    this.labelY.Text = "Y";
		    this.labelY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // labelX
		    // 
		    this.labelX.Location = new System.Drawing.Point(24, 212);
		    this.labelX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelX.Name = "labelX";
		    this.labelX.Size = new System.Drawing.Size(162, 46);
		    this.labelX.TabIndex = 5;
		    this.labelX.Text = "X";
		    this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // colorPickerColor
		    // 
		    this.colorPickerColor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		    this.colorPickerColor.Location = new System.Drawing.Point(184, 73);
		    this.colorPickerColor.Margin = new System.Windows.Forms.Padding(6);
		    this.colorPickerColor.Name = "colorPickerColor";
		    this.colorPickerColor.ShowColorName = false;
		    this.colorPickerColor.Size = new System.Drawing.Size(216, 48);
		    this.colorPickerColor.TabIndex = 0;
		    // 
		    // labelSize
		    // 
		    this.labelSize.Location = new System.Drawing.Point(24, 142);
		    this.labelSize.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelSize.Name = "labelSize";
		    this.labelSize.Size = new System.Drawing.Size(162, 46);
		    this.labelSize.TabIndex = 2;
		    this.labelSize.Text = "Size";
		    this.labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // labelColor
		    // 
		    this.labelColor.Location = new System.Drawing.Point(24, 73);
		    this.labelColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
		    this.labelColor.Name = "labelColor";
		    this.labelColor.Size = new System.Drawing.Size(174, 46);
		    this.labelColor.TabIndex = 3;
		    this.labelColor.Text = "Color";
		    this.labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // stiGroupLine1
		    // 
		    this.stiGroupLine1.Controls.Add(this.btOk);
		    this.stiGroupLine1.Controls.Add(this.separatorButtons);
		    this.stiGroupLine1.Controls.Add(this.btCancel);
		    this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
		    this.stiGroupLine1.Location = new System.Drawing.Point(0, 811);
		    this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6);
		    this.stiGroupLine1.Name = "stiGroupLine1";
		    this.stiGroupLine1.Size = new System.Drawing.Size(516, 100);
		    this.stiGroupLine1.TabIndex = 2;
		    // 
		    // separatorButtons
		    // 
		    this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
		    this.separatorButtons.Location = new System.Drawing.Point(326, 24);
		    this.separatorButtons.Name = "separatorButtons";
		    this.separatorButtons.Size = new System.Drawing.Size(16, 52);
		    this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
		    this.separatorButtons.TabIndex = 11;
		    // 
		    // StiSimpleShadowEditorForm
		    // 
		    this.AcceptButton = this.btOk;
		    this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.CancelButton = this.btCancel;
		    this.ClientSize = new System.Drawing.Size(516, 911);
		    this.Controls.Add(this.groupSamples);
		    this.Controls.Add(this.gbShadow);
		    this.Controls.Add(this.stiGroupLine1);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.Margin = new System.Windows.Forms.Padding(6);
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "StiSimpleShadowEditorForm";
		    this.ShowInTaskbar = false;
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		    this.Text = "Border";
		    this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
		    this.groupSamples.ResumeLayout(false);
		    this.gbShadow.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.trackBarY)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.trackBarX)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.trackBarSize)).EndInit();
		    this.stiGroupLine1.ResumeLayout(false);
		    this.ResumeLayout(false);
		}
		#endregion

		private StiButton btCancel;
		private StiButton btOk;
		private StiHeaderPanel groupSamples;
		private StiButtonPanel stiGroupLine1;
		private StiHeaderPanel gbShadow;
		private StiOperationButton buttonBottomRight;
		private StiOperationButton buttonRight;
		private StiOperationButton buttonTopRight;
		private StiOperationButton buttonBottom;
		private StiOperationButton buttonAll;
		private StiOperationButton buttonTop;
		private StiOperationButton buttonBottomLeft;
		private StiOperationButton buttonLeft;
		private StiOperationButton buttonTopLeft;
		private StiLabel labelY;
		private StiLabel labelX;
		private StiLabel labelValueSize;
		private StiTrackBar trackBarSize;
		private StiLabel labelValueY;
		private StiTrackBar trackBarY;
		private StiLabel labelValueX;
		private StiTrackBar trackBarX;
		private StiCheckBox checkBoxVisible;
		private Stimulsoft.Report.Design.Controls.StiColorBoxUX colorPickerColor;
		private StiLabel labelSize;
		private StiLabel labelColor;
		private StiToolButton separatorButtons;
	}
}
