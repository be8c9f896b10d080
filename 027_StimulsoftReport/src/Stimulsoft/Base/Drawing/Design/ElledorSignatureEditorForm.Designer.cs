namespace Stimulsoft.Base.Drawing.Design
{
    partial class ElledorSignatureEditorForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btOk = new Stimulsoft.Controls.ElledorButtonUX();
            this.btCancel = new Stimulsoft.Controls.ElledorButtonUX();
            this.headerPanel = new Stimulsoft.Controls.ElledorButtonPanelUX();
            this.tabControl = new Stimulsoft.Controls.ElledorTabulator();
            this.pageSelectStyle = new Stimulsoft.Controls.ElledorTabulatorPage();
            this.labelFullName = new Stimulsoft.Controls.ElledorLabelUX();
            this.labelInitials = new Stimulsoft.Controls.ElledorLabelUX();
            this.textBoxFullName = new Stimulsoft.Controls.ElledorTextBoxUX();
            this.textBoxInitials = new Stimulsoft.Controls.ElledorTextBoxUX();
            this.dropDownButtonChangeStyle = new Stimulsoft.Controls.ElledorToolButton();
            this.panelPreview = new Stimulsoft.Controls.ElledorStylesPanel();
            this.pageDraw = new Stimulsoft.Controls.ElledorTabulatorPage();
            this.toolBarSignature = new System.Windows.Forms.Panel();
            this.buttonPaintColor = new Stimulsoft.Controls.ElledorSignatureColorButtonUX();
            this.buttonSetText = new Stimulsoft.Controls.ElledorSignatureColorButtonUX();
            this.buttonInsertImage = new Stimulsoft.Controls.ElledorSignatureColorButtonUX();
            this.buttonClear = new Stimulsoft.Controls.ElledorToolButton();
            this.panelDraw = new Stimulsoft.Controls.ElledorStylesPanel();
            this.pageDigitalSignature = new Stimulsoft.Controls.ElledorTabulatorPage();
            this.panelDigitalSignature = new System.Windows.Forms.Panel();
            this.buttonSaveSignature = new Stimulsoft.Controls.ElledorToolButton();
            this.buttonLoadSignature = new Stimulsoft.Controls.ElledorToolButton();
            this.headerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.pageSelectStyle.SuspendLayout();
            this.pageDraw.SuspendLayout();
            this.toolBarSignature.SuspendLayout();
            this.pageDigitalSignature.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btOk.Location = new System.Drawing.Point(230, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 24);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += this.This_OkClick;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(312, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.btCancel);
            this.headerPanel.Controls.Add(this.btOk);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.headerPanel.LinePosition = Stimulsoft.Controls.ElledorLinePosition.Top;
            this.headerPanel.LineStyle = Stimulsoft.Controls.ElledorLineStyle.Solid;
            this.headerPanel.Location = new System.Drawing.Point(0, 506);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(400, 44);
            this.headerPanel.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageSelectStyle);
            this.tabControl.Controls.Add(this.pageDraw);
            this.tabControl.Controls.Add(this.pageDigitalSignature);
            this.tabControl.Location = new System.Drawing.Point(12, 10);
            this.tabControl.Name = "tabControl";
            this.tabControl.TitleBackColor = System.Drawing.Color.White;
            this.tabControl.Padding = new System.Windows.Forms.Padding(0, 22, 0, 0);
            this.tabControl.Size = new System.Drawing.Size(372, 520);
            this.tabControl.TabIndex = 2;
            // 
            // pageSelectStyle
            // 
            this.pageSelectStyle.Controls.Add(this.labelFullName);
            this.pageSelectStyle.Controls.Add(this.labelInitials);
            this.pageSelectStyle.Controls.Add(this.textBoxFullName);
            this.pageSelectStyle.Controls.Add(this.textBoxInitials);
            this.pageSelectStyle.Controls.Add(this.dropDownButtonChangeStyle);
            this.pageSelectStyle.Controls.Add(this.panelPreview);
            this.pageSelectStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSelectStyle.InvisibleVisible = true;
            this.pageSelectStyle.Location = new System.Drawing.Point(0, 22);
            this.pageSelectStyle.Name = "pageSelectStyle";
            this.pageSelectStyle.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageSelectStyle.Size = new System.Drawing.Size(372, 498);
            this.pageSelectStyle.TabIndex = 0;
            this.pageSelectStyle.Text = "Select Style";
            this.pageSelectStyle.Visible = false;
            // 
            // labelFullName
            // 
            this.labelFullName.Location = new System.Drawing.Point(12, 12);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(120, 20);
            this.labelFullName.TabIndex = 9;
            this.labelFullName.Text = "Full Name";
            this.labelFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInitials
            // 
            this.labelInitials.Location = new System.Drawing.Point(12, 46);
            this.labelInitials.Name = "labelInitials";
            this.labelInitials.Size = new System.Drawing.Size(120, 20);
            this.labelInitials.TabIndex = 10;
            this.labelInitials.Text = "Initials";
            this.labelInitials.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxFullName
            // 
            this.textBoxFullName.Location = new System.Drawing.Point(150, 12);
            this.textBoxFullName.Name = "textBoxFullName";
            this.textBoxFullName.Size = new System.Drawing.Size(210, 21);
            this.textBoxFullName.TabIndex = 0;
            // 
            // textBoxInitials
            // 
            this.textBoxInitials.Location = new System.Drawing.Point(150, 46);
            this.textBoxInitials.Name = "textBoxInitials";
            this.textBoxInitials.Size = new System.Drawing.Size(210, 21);
            this.textBoxInitials.TabIndex = 1;
            // 
            // dropDownButtonChangeStyle
            // 
            this.dropDownButtonChangeStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.dropDownButtonChangeStyle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.dropDownButtonChangeStyle.AutoSize = true;
            this.dropDownButtonChangeStyle.Draw3DButton = false;
            this.dropDownButtonChangeStyle.HotDragDrop = false;
            this.dropDownButtonChangeStyle.Location = new System.Drawing.Point(276, 80);
            this.dropDownButtonChangeStyle.Margin = new System.Windows.Forms.Padding(6);
            this.dropDownButtonChangeStyle.Name = "dropDownButtonChangeStyle";
            this.dropDownButtonChangeStyle.Size = new System.Drawing.Size(84, 24);
            this.dropDownButtonChangeStyle.TabIndex = 11;
            this.dropDownButtonChangeStyle.Text = "Change Style";
            this.dropDownButtonChangeStyle.UseVisualStyleBackColor = false;
            // 
            // panelPreview
            // 
            this.panelPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelPreview.Location = new System.Drawing.Point(12, 108);
            this.panelPreview.Size = new System.Drawing.Size(348, 60);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.TabIndex = 0;

            // 
            // pageDraw
            // 
            this.pageDraw.Controls.Add(this.toolBarSignature);
            this.pageDraw.Controls.Add(this.panelDraw);
            this.pageDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDraw.InvisibleVisible = true;
            this.pageDraw.Location = new System.Drawing.Point(0, 22);
            this.pageDraw.Name = "pageDraw";
            this.pageDraw.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageDraw.Size = new System.Drawing.Size(372, 498);
            this.pageDraw.TabIndex = 1;
            this.pageDraw.Text = "Draw";
            this.pageDraw.Visible = false;
            // 
            // toolBarSignature
            // 
            this.toolBarSignature.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.toolBarSignature.BackColor = System.Drawing.Color.White;
            this.toolBarSignature.Controls.Add(this.buttonPaintColor);
            this.toolBarSignature.Controls.Add(this.buttonSetText);
            this.toolBarSignature.Controls.Add(this.buttonInsertImage);
            this.toolBarSignature.Controls.Add(this.buttonClear);
            this.toolBarSignature.Location = new System.Drawing.Point(1, 4);
            this.toolBarSignature.Name = "toolBarSignature";
            this.toolBarSignature.Size = new System.Drawing.Size(370, 30);
            this.toolBarSignature.TabIndex = 0;
            // 
            // buttonPaintColor
            // 
            this.buttonPaintColor.AddSeparatorAtEnd = false;
            this.buttonPaintColor.AutoSize = true;
            this.buttonPaintColor.IsChecked = false;
            this.buttonPaintColor.IsCheckelableActionButton = true;
            this.buttonPaintColor.Location = new System.Drawing.Point(4, 4);
            this.buttonPaintColor.Name = "buttonPaintColor";
            this.buttonPaintColor.SelectedColor = System.Drawing.Color.Black;
            this.buttonPaintColor.ShowColorRect = true;
            this.buttonPaintColor.ShowMoreColors = true;
            this.buttonPaintColor.ShowStandardColors = true;
            this.buttonPaintColor.ShowThemeColors = true;
            this.buttonPaintColor.ShowTransparent = true;
            this.buttonPaintColor.Size = new System.Drawing.Size(94, 24);
            this.buttonPaintColor.TabIndex = 0;
            this.buttonPaintColor.Text = "Use Brush";
            // 
            // buttonSetText
            // 
            this.buttonSetText.AddSeparatorAtEnd = false;
            this.buttonSetText.IsChecked = false;
            this.buttonSetText.AutoSize = true;
            this.buttonSetText.IsCheckelableActionButton = true;
            this.buttonSetText.Location = new System.Drawing.Point(100, 4);
            this.buttonSetText.Name = "buttonSetText";
            this.buttonSetText.SelectedColor = System.Drawing.Color.Black;
            this.buttonSetText.ShowColorRect = true;
            this.buttonSetText.ShowMoreColors = true;
            this.buttonSetText.ShowStandardColors = true;
            this.buttonSetText.ShowThemeColors = true;
            this.buttonSetText.ShowTransparent = true;
            this.buttonSetText.Size = new System.Drawing.Size(94, 24);
            this.buttonSetText.TabIndex = 1;
            this.buttonSetText.Text = "Insert Text";
            // 
            // buttonInsertImage
            // 
            this.buttonInsertImage.AddSeparatorAtEnd = false;
            this.buttonInsertImage.IsChecked = false;
            this.buttonInsertImage.AutoSize = true;
            this.buttonInsertImage.IsCheckelableActionButton = true;
            this.buttonInsertImage.Location = new System.Drawing.Point(196, 4);
            this.buttonInsertImage.Name = "buttonInsertImage";
            this.buttonInsertImage.SelectedColor = System.Drawing.Color.Black;
            this.buttonInsertImage.ShowColorRect = true;
            this.buttonInsertImage.ShowMoreColors = true;
            this.buttonInsertImage.ShowStandardColors = true;
            this.buttonInsertImage.ShowThemeColors = true;
            this.buttonInsertImage.ShowTransparent = true;
            this.buttonInsertImage.Size = new System.Drawing.Size(100, 24);
            this.buttonInsertImage.TabIndex = 2;
            this.buttonInsertImage.Text = "Insert Image";
            // 
            // buttonClear
            // 
            this.buttonClear.BackColor = System.Drawing.Color.White;
            this.buttonClear.Location = new System.Drawing.Point(298, 4);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(24, 24);
            this.buttonClear.TabIndex = 3;
            // 
            // panelDraw
            // 
            this.panelDraw.BackColor = System.Drawing.Color.White;
            this.panelDraw.Location = new System.Drawing.Point(4, 46);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(364, 60);
            this.panelDraw.TabIndex = 0;

            // 
            // pageDigitalSignature
            // 
            this.pageDigitalSignature.Controls.Add(this.panelDigitalSignature);
            this.pageDigitalSignature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDigitalSignature.InvisibleVisible = true;
            this.pageDigitalSignature.Location = new System.Drawing.Point(0, 22);
            this.pageDigitalSignature.Name = "pageDigitalSignature";
            this.pageDigitalSignature.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageDigitalSignature.Size = new System.Drawing.Size(372, 498);
            this.pageDigitalSignature.TabIndex = 1;
            this.pageDigitalSignature.Text = "Digital Signature";
            this.pageDigitalSignature.Visible = false;
            // 
            // panelDigitalSignature
            // 
            this.panelDigitalSignature.BackColor = System.Drawing.Color.White;
            this.panelDigitalSignature.Location = new System.Drawing.Point(4, 6);
            this.panelDigitalSignature.Name = "panelDigitalSignature";
            this.panelDigitalSignature.Size = new System.Drawing.Size(364, 60);
            this.panelDigitalSignature.TabIndex = 0;

            // 
            // buttonSaveSignature
            // 
            this.buttonSaveSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonSaveSignature.Draw3DButton = false;
            this.buttonSaveSignature.HotDragDrop = false;
            this.buttonSaveSignature.Location = new System.Drawing.Point(328, 7);
            this.buttonSaveSignature.Margin = new System.Windows.Forms.Padding(6);
            this.buttonSaveSignature.Name = "buttonSaveSignature";
            this.buttonSaveSignature.Size = new System.Drawing.Size(32, 26);
            this.buttonSaveSignature.TabIndex = 11;
            this.buttonSaveSignature.UseVisualStyleBackColor = false;
            // 
            // buttonLoadSignature
            // 
            this.buttonLoadSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonLoadSignature.Draw3DButton = false;
            this.buttonLoadSignature.HotDragDrop = false;
            this.buttonLoadSignature.Location = new System.Drawing.Point(360, 7);
            this.buttonLoadSignature.Margin = new System.Windows.Forms.Padding(6);
            this.buttonLoadSignature.Name = "buttonLoadSignature";
            this.buttonLoadSignature.Size = new System.Drawing.Size(32, 26);
            this.buttonLoadSignature.TabIndex = 11;
            this.buttonLoadSignature.UseVisualStyleBackColor = false;

            // 
            // ElledorSignatureEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(400, 550);
            this.Controls.Add(this.buttonLoadSignature);
            this.Controls.Add(this.buttonSaveSignature);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ElledorSignatureEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signature Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.headerPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.pageSelectStyle.ResumeLayout(false);
            this.pageSelectStyle.PerformLayout();
            this.pageDraw.ResumeLayout(false);
            this.toolBarSignature.ResumeLayout(false);
            this.pageDigitalSignature.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Stimulsoft.Controls.ElledorButtonUX btCancel;
        private Stimulsoft.Controls.ElledorButtonUX btOk;
        private Stimulsoft.Controls.ElledorTabulator tabControl;
        private Stimulsoft.Controls.ElledorTabulatorPage pageSelectStyle;
        private Stimulsoft.Controls.ElledorLabelUX labelFullName;
        private Stimulsoft.Controls.ElledorLabelUX labelInitials;
        private Stimulsoft.Controls.ElledorTextBoxUX textBoxFullName;
        private Stimulsoft.Controls.ElledorTextBoxUX textBoxInitials;
        private Stimulsoft.Controls.ElledorToolButton dropDownButtonChangeStyle;
        private Stimulsoft.Controls.ElledorStylesPanel panelPreview;
        private Stimulsoft.Controls.ElledorTabulatorPage pageDraw;
        private System.Windows.Forms.Panel toolBarSignature;
        private Stimulsoft.Controls.ElledorSignatureColorButtonUX buttonPaintColor;
        private Stimulsoft.Controls.ElledorSignatureColorButtonUX buttonSetText;
        private Stimulsoft.Controls.ElledorSignatureColorButtonUX buttonInsertImage;
        private Stimulsoft.Controls.ElledorStylesPanel panelDraw;
        private Stimulsoft.Controls.ElledorTabulatorPage pageDigitalSignature;
        private System.Windows.Forms.Panel panelDigitalSignature;
        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Controls.ElledorToolButton buttonClear;
        private Stimulsoft.Controls.ElledorButtonPanelUX headerPanel;
        private Stimulsoft.Controls.ElledorToolButton buttonSaveSignature;
        private Stimulsoft.Controls.ElledorToolButton buttonLoadSignature;
    }
}
