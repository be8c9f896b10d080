namespace Stimulsoft.Gauge.Design
{
    partial class StiGaugeEditorFormV2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiGaugeEditorFormV2));
            this.panelMode = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.numericMaximum = new Stimulsoft.Controls.StiNumericUpDown();
            this.numericMinimum = new Stimulsoft.Controls.StiNumericUpDown();
            this.labelMaximum = new System.Windows.Forms.Label();
            this.labelMinimum = new System.Windows.Forms.Label();
            this.labelCalculationMode = new System.Windows.Forms.Label();
            this.comboBoxCalculationMode = new Stimulsoft.Controls.StiComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelValue = new System.Windows.Forms.Label();
            this.panelType = new System.Windows.Forms.Panel();
            this.labelType = new System.Windows.Forms.Label();
            this.buttonLinear = new Stimulsoft.Controls.StiOperationRadioButton();
            this.buttonHorizontalLinear = new Stimulsoft.Controls.StiOperationRadioButton();
            this.buttonBullet = new Stimulsoft.Controls.StiOperationRadioButton();
            this.buttonHalfCircular = new Stimulsoft.Controls.StiOperationRadioButton();
            this.buttonFullCircular = new Stimulsoft.Controls.StiOperationRadioButton();
            this.panelValue = new System.Windows.Forms.Panel();
            this.panelBoxExpression = new Stimulsoft.Report.Components.Design.StiPanelBox();
            this.textBoxExpression = new Stimulsoft.Report.Components.Design.HintTextBox();
            this.buttonExpressionMenu = new Stimulsoft.Controls.StiOperationButton();
            this.panelFooter = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panelMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaximum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMinimum)).BeginInit();
            this.panelType.SuspendLayout();
            this.panelValue.SuspendLayout();
            this.panelBoxExpression.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMode
            // 
            this.panelMode.BackColor = System.Drawing.Color.White;
            this.panelMode.Controls.Add(this.label1);
            this.panelMode.Controls.Add(this.numericMaximum);
            this.panelMode.Controls.Add(this.numericMinimum);
            this.panelMode.Controls.Add(this.labelMaximum);
            this.panelMode.Controls.Add(this.labelMinimum);
            this.panelMode.Controls.Add(this.labelCalculationMode);
            this.panelMode.Controls.Add(this.comboBoxCalculationMode);
            this.panelMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMode.Location = new System.Drawing.Point(0, 99);
            this.panelMode.Margin = new System.Windows.Forms.Padding(2);
            this.panelMode.Name = "panelMode";
            this.panelMode.Size = new System.Drawing.Size(289, 83);
            this.panelMode.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(183, 59);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 20);
            this.label1.TabIndex = 6;
            this.label1.Text = "-";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericMaximum
            // 
            this.numericMaximum.Location = new System.Drawing.Point(200, 60);
            this.numericMaximum.Margin = new System.Windows.Forms.Padding(2);
            this.numericMaximum.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericMaximum.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numericMaximum.Name = "numericMaximum";
            this.numericMaximum.Size = new System.Drawing.Size(75, 20);
            this.numericMaximum.TabIndex = 5;
            this.numericMaximum.ValueChanged += new System.EventHandler(this.NumericMaximum_ValueChanged);
            // 
            // numericMinimum
            // 
            this.numericMinimum.Location = new System.Drawing.Point(100, 60);
            this.numericMinimum.Margin = new System.Windows.Forms.Padding(2);
            this.numericMinimum.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericMinimum.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numericMinimum.Name = "numericMinimum";
            this.numericMinimum.Size = new System.Drawing.Size(79, 20);
            this.numericMinimum.TabIndex = 4;
            this.numericMinimum.ValueChanged += new System.EventHandler(this.NumericMinimum_ValueChanged);
            // 
            // labelMaximum
            // 
            this.labelMaximum.ForeColor = System.Drawing.Color.DimGray;
            this.labelMaximum.Location = new System.Drawing.Point(199, 36);
            this.labelMaximum.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMaximum.Name = "labelMaximum";
            this.labelMaximum.Size = new System.Drawing.Size(79, 17);
            this.labelMaximum.TabIndex = 3;
            this.labelMaximum.Text = "Maximum";
            this.labelMaximum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMinimum
            // 
            this.labelMinimum.ForeColor = System.Drawing.Color.DimGray;
            this.labelMinimum.Location = new System.Drawing.Point(99, 36);
            this.labelMinimum.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMinimum.Name = "labelMinimum";
            this.labelMinimum.Size = new System.Drawing.Size(79, 17);
            this.labelMinimum.TabIndex = 2;
            this.labelMinimum.Text = "Minimum";
            this.labelMinimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCalculationMode
            // 
            this.labelCalculationMode.ForeColor = System.Drawing.Color.DimGray;
            this.labelCalculationMode.Location = new System.Drawing.Point(10, 9);
            this.labelCalculationMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCalculationMode.Name = "labelCalculationMode";
            this.labelCalculationMode.Size = new System.Drawing.Size(85, 17);
            this.labelCalculationMode.TabIndex = 1;
            this.labelCalculationMode.Text = "Mode";
            this.labelCalculationMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxCalculationMode
            // 
            this.comboBoxCalculationMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCalculationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalculationMode.FormattingEnabled = true;
            this.comboBoxCalculationMode.Location = new System.Drawing.Point(100, 7);
            this.comboBoxCalculationMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxCalculationMode.Name = "comboBoxCalculationMode";
            this.comboBoxCalculationMode.Size = new System.Drawing.Size(143, 21);
            this.comboBoxCalculationMode.TabIndex = 1;
            this.comboBoxCalculationMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCalculationMode_SelectedIndexChanged);
            // 
            // labelValue
            // 
            this.labelValue.ForeColor = System.Drawing.Color.DimGray;
            this.labelValue.Location = new System.Drawing.Point(11, 11);
            this.labelValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(248, 24);
            this.labelValue.TabIndex = 0;
            this.labelValue.Text = "Value";
            // 
            // panelType
            // 
            this.panelType.BackColor = System.Drawing.Color.White;
            this.panelType.Controls.Add(this.labelType);
            this.panelType.Controls.Add(this.buttonBullet);
            this.panelType.Controls.Add(this.buttonHorizontalLinear);
            this.panelType.Controls.Add(this.buttonLinear);
            this.panelType.Controls.Add(this.buttonHalfCircular);
            this.panelType.Controls.Add(this.buttonFullCircular);
            this.panelType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelType.Location = new System.Drawing.Point(0, 63);
            this.panelType.Margin = new System.Windows.Forms.Padding(2);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(289, 36);
            this.panelType.TabIndex = 1;
            // 
            // labelType
            // 
            this.labelType.ForeColor = System.Drawing.Color.DimGray;
            this.labelType.Location = new System.Drawing.Point(10, 6);
            this.labelType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(82, 25);
            this.labelType.TabIndex = 1;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonLinear
            // 
            this.buttonLinear.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonLinear.FlatAppearance.BorderSize = 0;
            this.buttonLinear.Image = ((System.Drawing.Image)(resources.GetObject("buttonLinear.Image")));
            this.buttonLinear.Location = new System.Drawing.Point(159, 6);
            this.buttonLinear.Margin = new System.Windows.Forms.Padding(2);
            this.buttonLinear.Name = "buttonLinear";
            this.buttonLinear.Size = new System.Drawing.Size(26, 26);
            this.buttonLinear.TabIndex = 0;
            this.buttonLinear.TabStop = true;
            this.buttonLinear.UseVisualStyleBackColor = true;
            this.buttonLinear.CheckedChanged += new System.EventHandler(this.ButtonGaugeType_CheckedChanged);
            // 
            // buttonHorizontalLinear
            // 
            this.buttonHorizontalLinear.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonHorizontalLinear.FlatAppearance.BorderSize = 0;
            this.buttonHorizontalLinear.Image = ((System.Drawing.Image)(resources.GetObject("buttonHorizontalLinear.Image")));
            this.buttonHorizontalLinear.Location = new System.Drawing.Point(190, 6);
            this.buttonHorizontalLinear.Margin = new System.Windows.Forms.Padding(2);
            this.buttonHorizontalLinear.Name = "buttonHorizontalLinear";
            this.buttonHorizontalLinear.Size = new System.Drawing.Size(26, 26);
            this.buttonHorizontalLinear.TabIndex = 0;
            this.buttonHorizontalLinear.TabStop = true;
            this.buttonHorizontalLinear.UseVisualStyleBackColor = true;
            this.buttonHorizontalLinear.CheckedChanged += new System.EventHandler(this.ButtonGaugeType_CheckedChanged);
            // 
            // buttonBullet
            // 
            this.buttonBullet.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonBullet.FlatAppearance.BorderSize = 0;
            this.buttonBullet.Image = ((System.Drawing.Image)(resources.GetObject("buttonBullet.Image")));
            this.buttonBullet.Location = new System.Drawing.Point(221, 6);
            this.buttonBullet.Margin = new System.Windows.Forms.Padding(2);
            this.buttonBullet.Name = "buttonBullet";
            this.buttonBullet.Size = new System.Drawing.Size(26, 26);
            this.buttonBullet.TabIndex = 0;
            this.buttonBullet.TabStop = true;
            this.buttonBullet.UseVisualStyleBackColor = true;
            this.buttonBullet.CheckedChanged += new System.EventHandler(this.ButtonGaugeType_CheckedChanged);
            // 
            // buttonHalfCircular
            // 
            this.buttonHalfCircular.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonHalfCircular.FlatAppearance.BorderSize = 0;
            this.buttonHalfCircular.Image = ((System.Drawing.Image)(resources.GetObject("buttonHalfCircular.Image")));
            this.buttonHalfCircular.Location = new System.Drawing.Point(129, 6);
            this.buttonHalfCircular.Margin = new System.Windows.Forms.Padding(2);
            this.buttonHalfCircular.Name = "buttonHalfCircular";
            this.buttonHalfCircular.Size = new System.Drawing.Size(26, 26);
            this.buttonHalfCircular.TabIndex = 1;
            this.buttonHalfCircular.UseVisualStyleBackColor = true;
            this.buttonHalfCircular.CheckedChanged += new System.EventHandler(this.ButtonGaugeType_CheckedChanged);
            // 
            // buttonFullCircular
            // 
            this.buttonFullCircular.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonFullCircular.FlatAppearance.BorderSize = 0;
            this.buttonFullCircular.Image = ((System.Drawing.Image)(resources.GetObject("buttonFullCircular.Image")));
            this.buttonFullCircular.Location = new System.Drawing.Point(99, 6);
            this.buttonFullCircular.Margin = new System.Windows.Forms.Padding(2);
            this.buttonFullCircular.Name = "buttonFullCircular";
            this.buttonFullCircular.Size = new System.Drawing.Size(26, 26);
            this.buttonFullCircular.TabIndex = 0;
            this.buttonFullCircular.TabStop = true;
            this.buttonFullCircular.UseVisualStyleBackColor = true;
            this.buttonFullCircular.CheckedChanged += new System.EventHandler(this.ButtonGaugeType_CheckedChanged);
            // 
            // panelValue
            // 
            this.panelValue.BackColor = System.Drawing.Color.White;
            this.panelValue.Controls.Add(this.panelBoxExpression);
            this.panelValue.Controls.Add(this.labelValue);
            this.panelValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelValue.Location = new System.Drawing.Point(0, 0);
            this.panelValue.Margin = new System.Windows.Forms.Padding(2);
            this.panelValue.Name = "panelValue";
            this.panelValue.Size = new System.Drawing.Size(289, 63);
            this.panelValue.TabIndex = 0;
            // 
            // panelBoxExpression
            // 
            this.panelBoxExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBoxExpression.BackColor = System.Drawing.Color.White;
            this.panelBoxExpression.Controls.Add(this.textBoxExpression);
            this.panelBoxExpression.Controls.Add(this.buttonExpressionMenu);
            this.panelBoxExpression.Location = new System.Drawing.Point(12, 33);
            this.panelBoxExpression.Margin = new System.Windows.Forms.Padding(2);
            this.panelBoxExpression.Name = "panelBoxExpression";
            this.panelBoxExpression.Size = new System.Drawing.Size(265, 25);
            this.panelBoxExpression.TabIndex = 1;
            // 
            // textBoxExpression
            // 
            this.textBoxExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExpression.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxExpression.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxExpression.Location = new System.Drawing.Point(4, 6);
            this.textBoxExpression.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.Size = new System.Drawing.Size(235, 13);
            this.textBoxExpression.TabIndex = 0;
            // 
            // buttonExpressionMenu
            // 
            this.buttonExpressionMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExpressionMenu.Image = ((System.Drawing.Image)(resources.GetObject("buttonExpressionMenu.Image")));
            this.buttonExpressionMenu.Location = new System.Drawing.Point(241, 1);
            this.buttonExpressionMenu.Margin = new System.Windows.Forms.Padding(2);
            this.buttonExpressionMenu.Name = "buttonExpressionMenu";
            this.buttonExpressionMenu.Size = new System.Drawing.Size(23, 23);
            this.buttonExpressionMenu.TabIndex = 1;
            this.buttonExpressionMenu.TabStop = false;
            this.buttonExpressionMenu.UseVisualStyleBackColor = true;
            this.buttonExpressionMenu.Click += new System.EventHandler(this.ButtonExpressionMenu_Click);
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = System.Drawing.Color.White;
            this.panelFooter.Controls.Add(this.btOk);
            this.panelFooter.Controls.Add(this.btCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.panelFooter.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.panelFooter.Location = new System.Drawing.Point(0, 285);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(289, 46);
            this.panelFooter.TabIndex = 3;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(119, 12);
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
            this.btCancel.Location = new System.Drawing.Point(200, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // StiGaugeEditorFormV2
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(289, 331);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelMode);
            this.Controls.Add(this.panelType);
            this.Controls.Add(this.panelValue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(339, 56);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiGaugeEditorFormV2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Gauge";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_Closed);
            this.Load += new System.EventHandler(this.This_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.panelMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericMaximum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMinimum)).EndInit();
            this.panelType.ResumeLayout(false);
            this.panelValue.ResumeLayout(false);
            this.panelBoxExpression.ResumeLayout(false);
            this.panelBoxExpression.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panelMode;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label labelCalculationMode;
        private Stimulsoft.Controls.StiNumericUpDown numericMaximum;
        private Stimulsoft.Controls.StiNumericUpDown numericMinimum;
        private System.Windows.Forms.Label labelMaximum;
        private System.Windows.Forms.Label labelMinimum;
        private System.Windows.Forms.Label label1;
        private Stimulsoft.Controls.StiComboBox comboBoxCalculationMode;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.Panel panelType;
        private System.Windows.Forms.Label labelType;
        private Stimulsoft.Controls.StiOperationRadioButton buttonHalfCircular;
        private Stimulsoft.Controls.StiOperationRadioButton buttonFullCircular;
        private Stimulsoft.Controls.StiOperationRadioButton buttonLinear;
        private Stimulsoft.Controls.StiOperationRadioButton buttonHorizontalLinear;
        private Stimulsoft.Controls.StiOperationRadioButton buttonBullet;
        private System.Windows.Forms.Panel panelValue;
        private Stimulsoft.Controls.StiGroupLine panelFooter;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private Stimulsoft.Report.Components.Design.StiPanelBox panelBoxExpression;
        private Stimulsoft.Report.Components.Design.HintTextBox textBoxExpression;
        private Stimulsoft.Controls.StiOperationButton buttonExpressionMenu;
    }
}
