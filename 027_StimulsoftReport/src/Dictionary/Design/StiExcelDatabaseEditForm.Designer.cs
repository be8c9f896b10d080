using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    partial class StiExcelDatabaseEditForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            this.tbName = new Stimulsoft.Controls.StiTextBox();
            this.labelFilePath = new Stimulsoft.Controls.StiLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(components);
            this.labelAlias = new Stimulsoft.Controls.StiLabel();
            this.tbAlias = new Stimulsoft.Controls.StiTextBox();
            this.checkBoxFirstRowIsHeader = new Stimulsoft.Controls.StiCheckBox();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.btMoveToResource = new Stimulsoft.Controls.StiButton();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.bePathData = new Stimulsoft.Controls.StiEditBox();
            this.groupResources = new Stimulsoft.Controls.StiHeaderPanel();
            this.listResources = new System.Windows.Forms.ScrollableControl();
            this.toolTip = new System.Windows.Forms.ToolTip(components);
            this.panelGuid = new Stimulsoft.Controls.StiPanel();
            this.labelGuidWebValue = new Stimulsoft.Controls.StiSampleLabel();
            this.labelGuidWebName = new Stimulsoft.Controls.StiLabel();
            this.labelGuidFileSeparator = new Stimulsoft.Controls.StiLabel();
            this.labelGuidFileValue = new Stimulsoft.Controls.StiSampleLabel();
            this.labelGuidFileName = new Stimulsoft.Controls.StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.glButtons.SuspendLayout();
            this.groupResources.SuspendLayout();
            this.panelGuid.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 28);
            this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(268, 38);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new System.Drawing.Point(304, 24);
            this.tbName.Margin = new System.Windows.Forms.Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(502, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += TextBoxName_Enter;
            this.tbName.KeyDown += TextBox_KeyDown;
            this.tbName.Leave += TextBoxName_Leave;
            // 
            // labelFilePath
            // 
            this.labelFilePath.Location = new System.Drawing.Point(24, 155);
            this.labelFilePath.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelFilePath.Name = "labelFilePath";
            this.labelFilePath.Size = new System.Drawing.Size(268, 38);
            this.labelFilePath.TabIndex = 7;
            this.labelFilePath.Text = "Path Data";
            this.labelFilePath.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(24, 92);
            this.labelAlias.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(268, 38);
            this.labelAlias.TabIndex = 6;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAlias.Location = new System.Drawing.Point(304, 88);
            this.tbAlias.Margin = new System.Windows.Forms.Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(502, 48);
            this.tbAlias.TabIndex = 1;
            this.tbAlias.KeyDown += TextBox_KeyDown;
            // 
            // checkBoxFirstRowIsHeader
            // 
            this.checkBoxFirstRowIsHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxFirstRowIsHeader.Checked = true;
            this.checkBoxFirstRowIsHeader.CheckState = CheckState.Checked;
            this.checkBoxFirstRowIsHeader.Location = new System.Drawing.Point(304, 248);
            this.checkBoxFirstRowIsHeader.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxFirstRowIsHeader.Name = "checkBoxFirstRowIsHeader";
            this.checkBoxFirstRowIsHeader.Size = new System.Drawing.Size(706, 48);
            this.checkBoxFirstRowIsHeader.TabIndex = 3;
            this.checkBoxFirstRowIsHeader.Text = "First Row is Header";
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(694, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += this.This_OkClick;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(860, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            //
            // btMoveToResource
            //
            this.btMoveToResource.AutoWidth = true;
            this.btMoveToResource.Dock = DockStyle.Left;
            this.btMoveToResource.Location = new System.Drawing.Point(24, 24);
            this.btMoveToResource.Margin = new System.Windows.Forms.Padding(6);
            this.btMoveToResource.Name = "btMoveToResource";
            this.btMoveToResource.Size = new System.Drawing.Size(235, 52);
            this.btMoveToResource.TabIndex = 0;
            this.btMoveToResource.Text = "Move to Resource";
            this.btMoveToResource.UseVisualStyleBackColor = true;
            this.btMoveToResource.Click += this.ButtonMoveToResource_Click;
            //
            // glButtons
            //
            this.glButtons.Controls.Add(btOk);
            this.glButtons.Controls.Add(separatorButtons);
            this.glButtons.Controls.Add(btMoveToResource);
            this.glButtons.Controls.Add(btCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 543);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1034, 100);
            this.glButtons.TabIndex = 5;
            //
            // separatorButtons
            //
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(844, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.LabelSeparator;
            this.separatorButtons.TabIndex = 11;
            //
            // bePathData
            //
            this.bePathData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.bePathData.ButtonIconKind = Stimulsoft.Controls.StiButtonIconKind.Browse;
            this.bePathData.Location = new System.Drawing.Point(304, 152);
            this.bePathData.Margin = new System.Windows.Forms.Padding(6);
            this.bePathData.Name = "bePathData";
            this.bePathData.Size = new System.Drawing.Size(706, 48);
            this.bePathData.TabIndex = 2;
            this.bePathData.ButtonClick += this.TextBoxPathData_ButtonClick;
            //
            // groupResources
            //
            this.groupResources.Controls.Add(listResources);
            this.groupResources.Dock = DockStyle.Bottom;
            this.groupResources.Location = new System.Drawing.Point(0, 310);
            this.groupResources.Margin = new System.Windows.Forms.Padding(6);
            this.groupResources.Name = "groupResources";
            this.groupResources.Size = new System.Drawing.Size(1034, 233);
            this.groupResources.TabIndex = 4;
            this.groupResources.TabStop = false;
            this.groupResources.Text = "Resources";
            this.groupResources.Visible = false;
            //
            // listResources
            //
            this.listResources.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom) | AnchorStyles.Top;
            this.listResources.AutoScroll = true;
            this.listResources.BackColor = System.Drawing.Color.White;
            this.listResources.Location = new System.Drawing.Point(8, 56);
            this.listResources.Margin = new System.Windows.Forms.Padding(6);
            this.listResources.Name = "listResources";
            this.listResources.Size = new System.Drawing.Size(1016, 167);
            this.listResources.TabIndex = 0;
            //
            // panelGuid
            //
            this.panelGuid.Controls.Add(this.labelGuidWebValue);
            this.panelGuid.Controls.Add(this.labelGuidWebName);
            this.panelGuid.Controls.Add(this.labelGuidFileSeparator);
            this.panelGuid.Controls.Add(this.labelGuidFileValue);
            this.panelGuid.Controls.Add(this.labelGuidFileName);
            this.panelGuid.Location = new System.Drawing.Point(304, 202);
            this.panelGuid.Margin = new System.Windows.Forms.Padding(6);
            this.panelGuid.Name = "panelGuid";
            this.panelGuid.Size = new System.Drawing.Size(722, 37);
            this.panelGuid.TabIndex = 21;
            //
            // labelGuidWebValue
            //
            this.labelGuidWebValue.AutoEllipsis = true;
            this.labelGuidWebValue.AutoSize = true;
            this.labelGuidWebValue.Dock = DockStyle.Left;
            this.labelGuidWebValue.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidWebValue.Location = new System.Drawing.Point(307, 0);
            this.labelGuidWebValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidWebValue.Name = "labelGuidWebValue";
            this.labelGuidWebValue.Size = new System.Drawing.Size(219, 22);
            this.labelGuidWebValue.TabIndex = 22;
            this.labelGuidWebValue.Text = "https://www.site.com/data/";
            this.labelGuidWebValue.TextAlign = ContentAlignment.MiddleLeft;
            this.labelGuidWebValue.MouseDown += LabelGuidWebValue_MouseDown;
            //
            // labelGuidWebName
            //
            this.labelGuidWebName.AutoSize = true;
            this.labelGuidWebName.Dock = DockStyle.Left;
            this.labelGuidWebName.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidWebName.Location = new System.Drawing.Point(251, 0);
            this.labelGuidWebName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidWebName.Name = "labelGuidWebName";
            this.labelGuidWebName.Size = new System.Drawing.Size(56, 22);
            this.labelGuidWebName.TabIndex = 23;
            this.labelGuidWebName.Text = "Web:";
            this.labelGuidWebName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelGuidFileSeparator
            //
            this.labelGuidFileSeparator.AutoEllipsis = true;
            this.labelGuidFileSeparator.AutoSize = true;
            this.labelGuidFileSeparator.Dock = DockStyle.Left;
            this.labelGuidFileSeparator.Font = new System.Drawing.Font("Arial", 6.75F);
            this.labelGuidFileSeparator.Location = new System.Drawing.Point(216, 0);
            this.labelGuidFileSeparator.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFileSeparator.Name = "labelGuidFileSeparator";
            this.labelGuidFileSeparator.Size = new System.Drawing.Size(35, 22);
            this.labelGuidFileSeparator.TabIndex = 24;
            this.labelGuidFileSeparator.Text = "  |  ";
            this.labelGuidFileSeparator.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelGuidFileValue
            //
            this.labelGuidFileValue.AutoEllipsis = true;
            this.labelGuidFileValue.AutoSize = true;
            this.labelGuidFileValue.Dock = DockStyle.Left;
            this.labelGuidFileValue.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidFileValue.Location = new System.Drawing.Point(49, 0);
            this.labelGuidFileValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFileValue.Name = "labelGuidFileValue";
            this.labelGuidFileValue.Size = new System.Drawing.Size(167, 22);
            this.labelGuidFileValue.TabIndex = 18;
            this.labelGuidFileValue.Text = "c:\\file.xlsx; c:\\file.xls";
            this.labelGuidFileValue.TextAlign = ContentAlignment.MiddleLeft;
            this.labelGuidFileValue.MouseDown += LabelGuidFileValue_MouseDown;
            //
            // labelGuidFileName
            //
            this.labelGuidFileName.AutoSize = true;
            this.labelGuidFileName.Dock = DockStyle.Left;
            this.labelGuidFileName.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidFileName.Location = new System.Drawing.Point(0, 0);
            this.labelGuidFileName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFileName.Name = "labelGuidFileName";
            this.labelGuidFileName.Size = new System.Drawing.Size(49, 22);
            this.labelGuidFileName.TabIndex = 19;
            this.labelGuidFileName.Text = "File:";
            this.labelGuidFileName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // StiExcelDatabaseEditForm
            //
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1034, 643);
            this.Controls.Add(this.panelGuid);
            this.Controls.Add(this.groupResources);
            this.Controls.Add(this.checkBoxFirstRowIsHeader);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.bePathData);
            this.Controls.Add(this.labelFilePath);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiExcelDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Excel Edit";
            this.HelpButtonClicked += this.This_HelpButtonClicked;
            this.Load += this.This_Load;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.glButtons.ResumeLayout(false);
            this.groupResources.ResumeLayout(false);
            this.panelGuid.ResumeLayout(false);
            this.panelGuid.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private Stimulsoft.Controls.StiButton btCancel;
        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiButton btMoveToResource;
        public Stimulsoft.Controls.StiTextBox tbName;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Stimulsoft.Controls.StiLabel labelFilePath;
        public Stimulsoft.Controls.StiEditBox bePathData;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiLabel labelName;
        private Stimulsoft.Controls.StiLabel labelAlias;
        public Stimulsoft.Controls.StiTextBox tbAlias;
        public Stimulsoft.Controls.StiCheckBox checkBoxFirstRowIsHeader;
        private Stimulsoft.Controls.StiHeaderPanel groupResources;
        private System.Windows.Forms.ScrollableControl listResources;
        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Controls.StiPanel panelGuid;
        private Stimulsoft.Controls.StiSampleLabel labelGuidWebValue;
        private Stimulsoft.Controls.StiLabel labelGuidWebName;
        private Stimulsoft.Controls.StiLabel labelGuidFileSeparator;
        private Stimulsoft.Controls.StiSampleLabel labelGuidFileValue;
        private Stimulsoft.Controls.StiLabel labelGuidFileName;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
    }
}
