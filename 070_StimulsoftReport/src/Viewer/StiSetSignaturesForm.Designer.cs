using System;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Controls;

namespace Stimulsoft.Report.Viewer
{
    partial class StiSetSignaturesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.toolTip = new System.Windows.Forms.ToolTip(this.components);

            this.buttonSign = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonNext = new Stimulsoft.Controls.StiButton();
            this.buttonBack = new Stimulsoft.Controls.StiButton();
            this.headerPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageType = new Stimulsoft.Controls.StiTabPage();
            this.labelFullName = new Stimulsoft.Controls.StiLabel();
            this.labelInitials = new Stimulsoft.Controls.StiLabel();
            this.textBoxFullName = new Stimulsoft.Controls.StiTextBox();
            this.textBoxInitials = new Stimulsoft.Controls.StiTextBox();
            this.dropDownButtonChangeStyle = new Stimulsoft.Report.Win.Controls.StiButtonX();
            this.panelPreview = new Stimulsoft.Controls.StiPanel();
            this.pageDraw = new Stimulsoft.Controls.StiTabPage();
            this.toolBarSignature = new System.Windows.Forms.Panel();
            this.buttonClear = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton5 = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsertImage = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsertText = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton6 = new Stimulsoft.Controls.StiToolButton();
            this.buttonPaintColor = new Stimulsoft.Controls.StiSignatureColorButtonUX();
            this.panelDraw = new Stimulsoft.Controls.StiPanel();
            this.buttonSaveSignature = new Stimulsoft.Controls.StiToolButton();
            this.buttonLoadSignature = new Stimulsoft.Controls.StiToolButton();

            this.headerPanel.SuspendLayout();

            this.tabControl.SuspendLayout();
            this.pageType.SuspendLayout();
            this.pageDraw.SuspendLayout();
            this.toolBarSignature.SuspendLayout();
            this.SuspendLayout();

            // 
            // buttonSign
            // 
            this.buttonSign.Dock = DockStyle.Right;
            this.buttonSign.FixedHeight = true;
            this.buttonSign.Location = new System.Drawing.Point(224, 12);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(75, 26);
            this.buttonSign.TabIndex = 2;
            this.buttonSign.Text = "Sign";
            this.buttonSign.UseVisualStyleBackColor = true;
            this.buttonSign.Click += new System.EventHandler(this.This_FinishClick);

            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(307, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            // 
            // buttonNext
            // 
            this.buttonNext.Dock = DockStyle.Right;
            this.buttonNext.FixedHeight = true;
            this.buttonNext.Location = new System.Drawing.Point(133, 12);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 26);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.This_NextClick);

            // 
            // buttonBack
            // 
            this.buttonBack.Dock = DockStyle.Right;
            this.buttonBack.Location = new System.Drawing.Point(50, 12);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 26);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.This_BackClick);

            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.buttonBack);
            this.headerPanel.Controls.Add(this.stiToolButton4);
            this.headerPanel.Controls.Add(this.buttonNext);
            this.headerPanel.Controls.Add(this.stiToolButton3);
            this.headerPanel.Controls.Add(this.stiToolButton2);
            this.headerPanel.Controls.Add(this.buttonSign);
            this.headerPanel.Controls.Add(this.stiToolButton1);
            this.headerPanel.Controls.Add(this.buttonCancel);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.headerPanel.Location = new System.Drawing.Point(0, 223);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(394, 50);
            this.headerPanel.TabIndex = 3;

            // 
            // stiToolButton4
            // 
            this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton4.Location = new System.Drawing.Point(125, 12);
            this.stiToolButton4.Name = "stiToolButton4";
            this.stiToolButton4.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton4.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton4.TabIndex = 6;

            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton3.Location = new System.Drawing.Point(208, 12);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 5;

            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton2.Location = new System.Drawing.Point(216, 12);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton2.TabIndex = 4;

            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(299, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 3;

            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageType);
            this.tabControl.Controls.Add(this.pageDraw);
            this.tabControl.Location = new System.Drawing.Point(0, 10);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(394, 210);
            this.tabControl.TabIndex = 2;

            // pageType
            this.pageType.Controls.Add(this.labelFullName);
            this.pageType.Controls.Add(this.labelInitials);
            this.pageType.Controls.Add(this.textBoxFullName);
            this.pageType.Controls.Add(this.textBoxInitials);
            this.pageType.Controls.Add(this.dropDownButtonChangeStyle);
            this.pageType.Controls.Add(this.panelPreview);
            this.pageType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageType.Location = new System.Drawing.Point(0, 34);
            this.pageType.Name = "pageType";
            this.pageType.Size = new System.Drawing.Size(394, 176);
            this.pageType.TabIndex = 0;
            this.pageType.Text = "Select Style";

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
            this.textBoxFullName.Size = new System.Drawing.Size(232, 24);
            this.textBoxFullName.TabIndex = 0;

            // 
            // textBoxInitials
            // 
            this.textBoxInitials.Location = new System.Drawing.Point(150, 46);
            this.textBoxInitials.Name = "textBoxInitials";
            this.textBoxInitials.Size = new System.Drawing.Size(232, 24);
            this.textBoxInitials.TabIndex = 1;

            // 
            // dropDownButtonChangeStyle
            // 
            this.dropDownButtonChangeStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.dropDownButtonChangeStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dropDownButtonChangeStyle.AutoExpandOnClick = true;
            this.dropDownButtonChangeStyle.AutoWidth = true;
            this.dropDownButtonChangeStyle.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.dropDownButtonChangeStyle.Location = new System.Drawing.Point(288, 80);
            this.dropDownButtonChangeStyle.LockClosePopup = false;
            this.dropDownButtonChangeStyle.Name = "dropDownButtonChangeStyle";
            this.dropDownButtonChangeStyle.ShowArrow = true;
            this.dropDownButtonChangeStyle.Size = new System.Drawing.Size(94, 24);
            this.dropDownButtonChangeStyle.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dropDownButtonChangeStyle.TabIndex = 11;
            this.dropDownButtonChangeStyle.Text = "Change Style";
            this.dropDownButtonChangeStyle.ThemeAware = true;
            this.dropDownButtonChangeStyle.DrawBorder = true;

            // 
            // panelPreview
            // 
            this.panelPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPreview.Location = new System.Drawing.Point(12, 108);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(370, 60);
            this.panelPreview.TabIndex = 0;

            // pageDraw
            this.pageDraw.Controls.Add(this.toolBarSignature);
            this.pageDraw.Controls.Add(this.panelDraw);
            this.pageDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDraw.Location = new System.Drawing.Point(0, 34);
            this.pageDraw.Name = "pageDraw";
            this.pageDraw.Size = new System.Drawing.Size(394, 176);
            this.pageDraw.TabIndex = 1;
            this.pageDraw.Text = "Draw";

            // 
            // toolBarSignature
            // 
            this.toolBarSignature.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBarSignature.BackColor = System.Drawing.Color.White;
            this.toolBarSignature.Controls.Add(this.buttonClear);
            this.toolBarSignature.Controls.Add(this.stiToolButton5);
            this.toolBarSignature.Controls.Add(this.buttonInsertImage);
            this.toolBarSignature.Controls.Add(this.buttonInsertText);
            this.toolBarSignature.Controls.Add(this.stiToolButton6);
            this.toolBarSignature.Controls.Add(this.buttonPaintColor);
            this.toolBarSignature.Location = new System.Drawing.Point(12, 12);
            this.toolBarSignature.Name = "toolBarSignature";
            this.toolBarSignature.Size = new System.Drawing.Size(370, 30);
            this.toolBarSignature.TabIndex = 0;

            // 
            // buttonClear
            // 
            this.buttonClear.Dock = DockStyle.Left;
            this.buttonClear.Location = new System.Drawing.Point(190, 0);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(39, 30);
            this.buttonClear.TabIndex = 3;

            // 
            // stiToolButton5
            // 
            this.stiToolButton5.Dock = DockStyle.Left;
            this.stiToolButton5.Location = new System.Drawing.Point(182, 0);
            this.stiToolButton5.Name = "stiToolButton5";
            this.stiToolButton5.Size = new System.Drawing.Size(8, 30);
            this.stiToolButton5.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton5.TabIndex = 23;

            // 
            // buttonInsertImage
            // 
            this.buttonInsertImage.Dock = DockStyle.Left;
            this.buttonInsertImage.Location = new System.Drawing.Point(143, 0);
            this.buttonInsertImage.Name = "buttonInsertImage";
            this.buttonInsertImage.Size = new System.Drawing.Size(39, 30);
            this.buttonInsertImage.TabIndex = 2;

            // 
            // buttonInsertText
            // 
            this.buttonInsertText.Dock = DockStyle.Left;
            this.buttonInsertText.Location = new System.Drawing.Point(104, 0);
            this.buttonInsertText.Name = "buttonInsertText";
            this.buttonInsertText.Size = new System.Drawing.Size(39, 30);
            this.buttonInsertText.TabIndex = 1;

            // 
            // stiToolButton6
            // 
            this.stiToolButton6.Dock = DockStyle.Left;
            this.stiToolButton6.Location = new System.Drawing.Point(96, 0);
            this.stiToolButton6.Name = "stiToolButton6";
            this.stiToolButton6.Size = new System.Drawing.Size(8, 30);
            this.stiToolButton6.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton6.TabIndex = 23;

            // 
            // buttonPaintColor
            // 
            this.buttonPaintColor.AutoSize = true;
            this.buttonPaintColor.BackColor = System.Drawing.Color.Transparent;
            this.buttonPaintColor.Dock = DockStyle.Left;
            this.buttonPaintColor.Location = new System.Drawing.Point(0, 0);
            this.buttonPaintColor.Name = "buttonPaintColor";
            this.buttonPaintColor.SelectedColor = System.Drawing.Color.Black;
            this.buttonPaintColor.Size = new System.Drawing.Size(96, 29);
            this.buttonPaintColor.TabIndex = 0;
            this.buttonPaintColor.TabStop = false;
            this.buttonPaintColor.Text = "Use Brush";
            this.buttonPaintColor.UseVisualStyleBackColor = false;

            // 
            // panelDraw
            // 
            this.panelDraw.BackColor = System.Drawing.Color.White;
            this.panelDraw.Location = new System.Drawing.Point(12, 54);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(370, 110);
            this.panelDraw.TabIndex = 0;

            // 
            // buttonSaveSignature
            // 
            this.buttonSaveSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonSaveSignature.AutoSize = false;
            this.buttonSaveSignature.Location = new System.Drawing.Point(316, 11);
            this.buttonSaveSignature.Name = "buttonSaveSignature";
            this.buttonSaveSignature.Size = new System.Drawing.Size(33, 28);
            this.buttonSaveSignature.TabIndex = 11;

            // 
            // buttonLoadSignature
            // 
            this.buttonLoadSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonLoadSignature.AutoSize = false;
            this.buttonLoadSignature.Location = new System.Drawing.Point(348, 11);
            this.buttonLoadSignature.Name = "buttonLoadSignature";
            this.buttonLoadSignature.Size = new System.Drawing.Size(37, 28);
            this.buttonLoadSignature.TabIndex = 11;

            // 
            // StiSetSignaturesForm
            // 
            this.AcceptButton = this.buttonSign;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(394, 273);
            this.Controls.Add(this.buttonLoadSignature);
            this.Controls.Add(this.buttonSaveSignature);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSetSignaturesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signature Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);

            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();

            this.tabControl.ResumeLayout(false);
            this.pageType.ResumeLayout(false);
            this.pageType.PerformLayout();
            this.pageDraw.ResumeLayout(false);
            this.toolBarSignature.ResumeLayout(false);
            this.toolBarSignature.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonSign;
        private Stimulsoft.Controls.StiButton buttonNext;
        private Stimulsoft.Controls.StiButton buttonBack;
        private Stimulsoft.Controls.StiTabControl tabControl;
        private Stimulsoft.Controls.StiTabPage pageType;
        private Stimulsoft.Controls.StiTabPage pageDraw;
        private Stimulsoft.Controls.StiLabel labelFullName;
        private Stimulsoft.Controls.StiLabel labelInitials;
        private Stimulsoft.Controls.StiTextBox textBoxFullName;
        private Stimulsoft.Controls.StiTextBox textBoxInitials;
        private Stimulsoft.Report.Win.Controls.StiButtonX dropDownButtonChangeStyle;
        private Stimulsoft.Controls.StiPanel panelPreview;
        private System.Windows.Forms.Panel toolBarSignature;
        private Stimulsoft.Controls.StiToolButton stiToolButton5;
        private Stimulsoft.Controls.StiToolButton stiToolButton6;
        private Stimulsoft.Controls.StiSignatureColorButtonUX buttonPaintColor;
        private Stimulsoft.Controls.StiToolButton buttonInsertText;
        private Stimulsoft.Controls.StiToolButton buttonInsertImage;
        private Stimulsoft.Controls.StiToolButton buttonClear;
        private Stimulsoft.Controls.StiPanel panelDraw;
        private Stimulsoft.Controls.StiToolButton buttonSaveSignature;
        private Stimulsoft.Controls.StiToolButton buttonLoadSignature;
        private Stimulsoft.Controls.StiButtonPanel headerPanel;
        private Stimulsoft.Controls.StiToolButton stiToolButton4;
        private Stimulsoft.Controls.StiToolButton stiToolButton3;
        private Stimulsoft.Controls.StiToolButton stiToolButton2;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;
    }
}
