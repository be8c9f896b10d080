using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Components
{
    partial class StiBarCodeEditorForm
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
            this.buttonFont = new Stimulsoft.Controls.StiButton();
            this.labelFont = new Stimulsoft.Controls.StiLabel();
            this.checkBoxShowLabelText = new Stimulsoft.Controls.StiCheckBox();
            this.panelElements = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowQuietZones = new Stimulsoft.Controls.StiCheckBox();
            this.labelAngle = new Stimulsoft.Controls.StiLabel();
            this.comboBoxAngle = new Stimulsoft.Controls.StiComboBox();
            this.checkBoxAutoScale = new Stimulsoft.Controls.StiCheckBox();
            this.labelForeColor = new Stimulsoft.Controls.StiLabel();
            this.colorBoxForeColor = new Stimulsoft.Report.Design.Controls.StiColorBoxUX();
            this.colorBoxBackColor = new Stimulsoft.Report.Design.Controls.StiColorBoxUX();
            this.labelBackColor = new Stimulsoft.Controls.StiLabel();
            this.textBoxCode = new Stimulsoft.Controls.StiMultiEditBox();
            this.buttonBarcodeTypes = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.labelCode = new Stimulsoft.Controls.StiLabel();
            this.labelType = new Stimulsoft.Controls.StiLabel();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.panelType = new Stimulsoft.Controls.StiPanel();
            this.panelCode = new Stimulsoft.Controls.StiPanel();
            this.groupOrientation = new Stimulsoft.Controls.StiGroupLine();
            this.panelFont = new Stimulsoft.Controls.StiGroupLine();
            this.panelElements.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.panelType.SuspendLayout();
            this.panelCode.SuspendLayout();
            this.groupOrientation.SuspendLayout();
            this.panelFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFont
            // 
            this.buttonFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFont.FixedHeight = true;
            this.buttonFont.Location = new System.Drawing.Point(147, 12);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(148, 26);
            this.buttonFont.TabIndex = 0;
            this.buttonFont.Text = "Font";
            this.buttonFont.UseVisualStyleBackColor = true;
            this.buttonFont.Click += new System.EventHandler(this.ButtonFont_Click);
            // 
            // labelFont
            // 
            this.labelFont.Location = new System.Drawing.Point(12, 12);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(129, 25);
            this.labelFont.TabIndex = 42;
            this.labelFont.Text = "Font";
            this.labelFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxShowLabelText
            // 
            this.checkBoxShowLabelText.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxShowLabelText.Location = new System.Drawing.Point(147, 48);
            this.checkBoxShowLabelText.Name = "checkBoxShowLabelText";
            this.checkBoxShowLabelText.Size = new System.Drawing.Size(164, 24);
            this.checkBoxShowLabelText.TabIndex = 1;
            this.checkBoxShowLabelText.Text = "Show Label Text";
            this.checkBoxShowLabelText.Click += new System.EventHandler(this.CheckBoxShowLabelText_Click);
            // 
            // panelElements
            // 
            this.panelElements.Controls.Add(this.checkBoxShowQuietZones);
            this.panelElements.Controls.Add(this.labelAngle);
            this.panelElements.Controls.Add(this.comboBoxAngle);
            this.panelElements.Controls.Add(this.checkBoxAutoScale);
            this.panelElements.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelElements.Location = new System.Drawing.Point(0, 86);
            this.panelElements.Name = "panelElements";
            this.panelElements.Size = new System.Drawing.Size(307, 108);
            this.panelElements.TabIndex = 2;
            // 
            // checkBoxShowQuietZones
            // 
            this.checkBoxShowQuietZones.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxShowQuietZones.Location = new System.Drawing.Point(148, 75);
            this.checkBoxShowQuietZones.Name = "checkBoxShowQuietZones";
            this.checkBoxShowQuietZones.Size = new System.Drawing.Size(163, 24);
            this.checkBoxShowQuietZones.TabIndex = 2;
            this.checkBoxShowQuietZones.Text = "Show Quiet Zones";
            this.checkBoxShowQuietZones.Click += new System.EventHandler(this.CheckBoxShowQuietZones_Click);
            // 
            // labelAngle
            // 
            this.labelAngle.Location = new System.Drawing.Point(12, 10);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(129, 21);
            this.labelAngle.TabIndex = 2;
            this.labelAngle.Text = "Angle";
            this.labelAngle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAngle
            // 
            this.comboBoxAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAngle.Location = new System.Drawing.Point(147, 8);
            this.comboBoxAngle.MaxDropDownItems = 20;
            this.comboBoxAngle.Name = "comboBoxAngle";
            this.comboBoxAngle.Size = new System.Drawing.Size(148, 24);
            this.comboBoxAngle.TabIndex = 0;
            this.comboBoxAngle.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAngle_SelectedIndexChanged);
            // 
            // checkBoxAutoScale
            // 
            this.checkBoxAutoScale.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxAutoScale.Location = new System.Drawing.Point(148, 42);
            this.checkBoxAutoScale.Name = "checkBoxAutoScale";
            this.checkBoxAutoScale.Size = new System.Drawing.Size(165, 24);
            this.checkBoxAutoScale.TabIndex = 1;
            this.checkBoxAutoScale.Text = "Auto Scale";
            this.checkBoxAutoScale.Click += new System.EventHandler(this.CheckBoxAutoScale_Click);
            // 
            // labelForeColor
            // 
            this.labelForeColor.Location = new System.Drawing.Point(11, 12);
            this.labelForeColor.Name = "labelForeColor";
            this.labelForeColor.Size = new System.Drawing.Size(129, 24);
            this.labelForeColor.TabIndex = 37;
            this.labelForeColor.Text = "Fore Color";
            this.labelForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorBoxForeColor
            // 
            this.colorBoxForeColor.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.colorBoxForeColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.colorBoxForeColor.Location = new System.Drawing.Point(147, 12);
            this.colorBoxForeColor.Name = "colorBoxForeColor";
            this.colorBoxForeColor.ShowColorName = false;
            this.colorBoxForeColor.Size = new System.Drawing.Size(148, 24);
            this.colorBoxForeColor.TabIndex = 0;
            this.colorBoxForeColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxForeColor_SelectedColorChanged);
            // 
            // colorBoxBackColor
            // 
            this.colorBoxBackColor.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.colorBoxBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.colorBoxBackColor.Location = new System.Drawing.Point(147, 46);
            this.colorBoxBackColor.Name = "colorBoxBackColor";
            this.colorBoxBackColor.ShowColorName = false;
            this.colorBoxBackColor.Size = new System.Drawing.Size(148, 24);
            this.colorBoxBackColor.TabIndex = 1;
            this.colorBoxBackColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxBackColor_SelectedColorChanged);
            // 
            // labelBackColor
            // 
            this.labelBackColor.Location = new System.Drawing.Point(11, 46);
            this.labelBackColor.Name = "labelBackColor";
            this.labelBackColor.Size = new System.Drawing.Size(129, 24);
            this.labelBackColor.TabIndex = 40;
            this.labelBackColor.Text = "Back Color";
            this.labelBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxCode
            // 
            this.textBoxCode.AllowDrop = true;
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.Location = new System.Drawing.Point(147, 8);
            this.textBoxCode.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.ShowButton2 = false;
            this.textBoxCode.Size = new System.Drawing.Size(148, 24);
            this.textBoxCode.TabIndex = 1;
            this.textBoxCode.ButtonClick += new System.EventHandler(this.TextBoxExpression_ButtonClick);
            this.textBoxCode.TextChanged += new System.EventHandler(this.TextBoxCode_TextChanged);
            // 
            // buttonBarcodeTypes
            // 
            this.buttonBarcodeTypes.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.buttonBarcodeTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBarcodeTypes.ArrowOrientation = Stimulsoft.Report.Design.Controls.StiArrowOrientation.Right;
            this.buttonBarcodeTypes.AutoExpandOnClick = true;
            this.buttonBarcodeTypes.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonBarcodeTypes.Location = new System.Drawing.Point(147, 12);
            this.buttonBarcodeTypes.LockClosePopup = true;
            this.buttonBarcodeTypes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonBarcodeTypes.Name = "buttonBarcodeTypes";
            this.buttonBarcodeTypes.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Right;
            this.buttonBarcodeTypes.ShowArrow = true;
            this.buttonBarcodeTypes.Size = new System.Drawing.Size(148, 38);
            this.buttonBarcodeTypes.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.buttonBarcodeTypes.TabIndex = 0;
            this.buttonBarcodeTypes.Text = "buttonX1";
            this.buttonBarcodeTypes.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            // 
            // labelCode
            // 
            this.labelCode.Location = new System.Drawing.Point(12, 10);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new System.Drawing.Size(129, 20);
            this.labelCode.TabIndex = 0;
            this.labelCode.Text = "Code";
            this.labelCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 19);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(129, 23);
            this.labelType.TabIndex = 48;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 360);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(307, 50);
            this.stiGroupLine1.TabIndex = 5;
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(137, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(212, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(220, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // panelType
            // 
            this.panelType.Controls.Add(this.buttonBarcodeTypes);
            this.panelType.Controls.Add(this.labelType);
            this.panelType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelType.Location = new System.Drawing.Point(0, 0);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(307, 52);
            this.panelType.TabIndex = 0;
            // 
            // panelCode
            // 
            this.panelCode.Controls.Add(this.textBoxCode);
            this.panelCode.Controls.Add(this.labelCode);
            this.panelCode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCode.Location = new System.Drawing.Point(0, 52);
            this.panelCode.Name = "panelCode";
            this.panelCode.Size = new System.Drawing.Size(307, 34);
            this.panelCode.TabIndex = 1;
            // 
            // groupOrientation
            // 
            this.groupOrientation.Controls.Add(this.colorBoxForeColor);
            this.groupOrientation.Controls.Add(this.labelBackColor);
            this.groupOrientation.Controls.Add(this.colorBoxBackColor);
            this.groupOrientation.Controls.Add(this.labelForeColor);
            this.groupOrientation.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupOrientation.GroupStyle = Stimulsoft.Controls.StiGroupStyle.Office2007;
            this.groupOrientation.Location = new System.Drawing.Point(0, 194);
            this.groupOrientation.Name = "groupOrientation";
            this.groupOrientation.Size = new System.Drawing.Size(307, 83);
            this.groupOrientation.TabIndex = 3;
            this.groupOrientation.TabStop = false;
            // 
            // panelFont
            // 
            this.panelFont.Controls.Add(this.buttonFont);
            this.panelFont.Controls.Add(this.labelFont);
            this.panelFont.Controls.Add(this.checkBoxShowLabelText);
            this.panelFont.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFont.GroupStyle = Stimulsoft.Controls.StiGroupStyle.Office2007;
            this.panelFont.Location = new System.Drawing.Point(0, 277);
            this.panelFont.Name = "panelFont";
            this.panelFont.Size = new System.Drawing.Size(307, 83);
            this.panelFont.TabIndex = 4;
            this.panelFont.TabStop = false;
            // 
            // StiBarCodeEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 407);
            this.Controls.Add(this.panelFont);
            this.Controls.Add(this.groupOrientation);
            this.Controls.Add(this.panelElements);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.panelCode);
            this.Controls.Add(this.panelType);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Name = "StiBarCodeEditorForm";
            this.Text = "BarCode Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            this.panelElements.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.stiGroupLine1.PerformLayout();
            this.panelType.ResumeLayout(false);
            this.panelCode.ResumeLayout(false);
            this.groupOrientation.ResumeLayout(false);
            this.panelFont.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private StiButton buttonFont;
        private StiLabel labelFont;
        private StiCheckBox checkBoxShowLabelText;
        private StiPanel panelElements;
        private StiLabel labelAngle;
        private StiComboBox comboBoxAngle;
        private StiCheckBox checkBoxAutoScale;
        private StiLabel labelForeColor;
        private Controls.StiColorBoxUX colorBoxForeColor;
        private StiLabel labelBackColor;
        private Controls.StiColorBoxUX colorBoxBackColor;
        private StiCheckBox checkBoxShowQuietZones;
        private StiMultiEditBox textBoxCode;
        private Controls.StiButtonX buttonBarcodeTypes;
        private StiLabel labelType;
        private StiLabel labelCode;
        private StiButtonPanel stiGroupLine1;
        private StiButton btOk;
        private StiButton btCancel;
        private StiToolButton separatorButtons;
        private StiPanel panelType;
        private StiPanel panelCode;
        private StiGroupLine groupOrientation;
        private StiGroupLine panelFont;
    }
}
