namespace Stimulsoft.Report.Dictionary.Design
{
    public partial class StiDBaseDatabaseEditForm
    {
        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            this.labelFilePath = new Stimulsoft.Controls.StiLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(components);
            this.labelAlias = new Stimulsoft.Controls.StiLabel();
            this.labelEncoding = new Stimulsoft.Controls.StiLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.groupResources = new Stimulsoft.Controls.StiHeaderPanel();
            this.listResources = new System.Windows.Forms.ScrollableControl();
            this.comboBoxCodePage = new Stimulsoft.Controls.StiComboBox();
            this.tbAlias = new Stimulsoft.Controls.StiTextBox();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btMoveToResource = new Stimulsoft.Controls.StiButton();
            this.bePathData = new Stimulsoft.Controls.StiEditBox();
            this.tbName = new Stimulsoft.Controls.StiTextBox();
            this.panelGuid = new Stimulsoft.Controls.StiPanel();
            this.labelGuidWebValue = new Stimulsoft.Controls.StiSampleLabel();
            this.labelGuidWebName = new Stimulsoft.Controls.StiLabel();
            this.labelGuidFolderSeparator = new Stimulsoft.Controls.StiLabel();
            this.labelGuidFolderValue = new Stimulsoft.Controls.StiSampleLabel();
            this.labelGuidFolderName = new Stimulsoft.Controls.StiLabel();
            this.labelGuidFileSeparator = new Stimulsoft.Controls.StiLabel();
            this.labelGuidFileValue = new Stimulsoft.Controls.StiSampleLabel();
            this.labelGuidFileName = new Stimulsoft.Controls.StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupResources.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.panelGuid.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 27);
            this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(268, 38);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFilePath
            // 
            this.labelFilePath.Location = new System.Drawing.Point(24, 155);
            this.labelFilePath.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelFilePath.Name = "labelFilePath";
            this.labelFilePath.Size = new System.Drawing.Size(268, 38);
            this.labelFilePath.TabIndex = 7;
            this.labelFilePath.Text = "Path Data";
            this.labelFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(24, 89);
            this.labelAlias.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(268, 38);
            this.labelAlias.TabIndex = 6;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEncoding
            // 
            this.labelEncoding.Location = new System.Drawing.Point(24, 244);
            this.labelEncoding.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Size = new System.Drawing.Size(276, 38);
            this.labelEncoding.TabIndex = 16;
            this.labelEncoding.Text = "Encoding";
            this.labelEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelEncoding.Visible = false;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(736, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(902, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // groupResources
            // 
            this.groupResources.Controls.Add(this.listResources);
            this.groupResources.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupResources.Location = new System.Drawing.Point(0, 309);
            this.groupResources.Margin = new System.Windows.Forms.Padding(6);
            this.groupResources.Name = "groupResources";
            this.groupResources.Size = new System.Drawing.Size(1076, 233);
            this.groupResources.TabIndex = 4;
            this.groupResources.TabStop = false;
            this.groupResources.Text = "Resources";
            this.groupResources.Visible = false;
            // 
            // listResources
            // 
            this.listResources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listResources.AutoScroll = true;
            this.listResources.BackColor = System.Drawing.Color.White;
            this.listResources.Location = new System.Drawing.Point(20, 56);
            this.listResources.Margin = new System.Windows.Forms.Padding(6);
            this.listResources.Name = "listResources";
            this.listResources.Size = new System.Drawing.Size(1036, 167);
            this.listResources.TabIndex = 0;
            // 
            // comboBoxCodePage
            // 
            this.comboBoxCodePage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCodePage.DropDownWidth = 250;
            this.comboBoxCodePage.Location = new System.Drawing.Point(304, 242);
            this.comboBoxCodePage.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxCodePage.MaxDropDownItems = 20;
            this.comboBoxCodePage.Name = "comboBoxCodePage";
            this.comboBoxCodePage.Size = new System.Drawing.Size(388, 48);
            this.comboBoxCodePage.TabIndex = 3;
            this.comboBoxCodePage.Visible = false;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(304, 88);
            this.tbAlias.Margin = new System.Windows.Forms.Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(544, 48);
            this.tbAlias.TabIndex = 1;
            this.tbAlias.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Controls.Add(this.btMoveToResource);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 542);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1076, 100);
            this.glButtons.TabIndex = 5;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(886, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btMoveToResource
            // 
            this.btMoveToResource.AutoWidth = true;
            this.btMoveToResource.Dock = System.Windows.Forms.DockStyle.Left;
            this.btMoveToResource.Location = new System.Drawing.Point(24, 24);
            this.btMoveToResource.Margin = new System.Windows.Forms.Padding(6);
            this.btMoveToResource.Name = "btMoveToResource";
            this.btMoveToResource.Size = new System.Drawing.Size(235, 52);
            this.btMoveToResource.TabIndex = 0;
            this.btMoveToResource.Text = "Move to Resource";
            this.btMoveToResource.UseVisualStyleBackColor = true;
            this.btMoveToResource.Click += new System.EventHandler(this.ButtonMoveToResource_Click);
            // 
            // bePathData
            // 
            this.bePathData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bePathData.ButtonIconKind = Stimulsoft.Controls.StiButtonIconKind.Image;
            this.bePathData.Location = new System.Drawing.Point(304, 152);
            this.bePathData.Margin = new System.Windows.Forms.Padding(6);
            this.bePathData.Name = "bePathData";
            this.bePathData.Size = new System.Drawing.Size(748, 48);
            this.bePathData.TabIndex = 2;
            this.bePathData.ButtonClick += new System.EventHandler(this.TextBoxPathData_ButtonClick);
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(304, 24);
            this.tbName.Margin = new System.Windows.Forms.Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(544, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new System.EventHandler(this.TextBoxName_Enter);
            this.tbName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.tbName.Leave += new System.EventHandler(this.TextBoxName_Leave);
            // 
            // panelGuid
            // 
            this.panelGuid.Controls.Add(this.labelGuidWebValue);
            this.panelGuid.Controls.Add(this.labelGuidWebName);
            this.panelGuid.Controls.Add(this.labelGuidFolderSeparator);
            this.panelGuid.Controls.Add(this.labelGuidFolderValue);
            this.panelGuid.Controls.Add(this.labelGuidFolderName);
            this.panelGuid.Controls.Add(this.labelGuidFileSeparator);
            this.panelGuid.Controls.Add(this.labelGuidFileValue);
            this.panelGuid.Controls.Add(this.labelGuidFileName);
            this.panelGuid.Location = new System.Drawing.Point(304, 202);
            this.panelGuid.Margin = new System.Windows.Forms.Padding(6);
            this.panelGuid.Name = "panelGuid";
            this.panelGuid.Size = new System.Drawing.Size(750, 37);
            this.panelGuid.TabIndex = 22;
            // 
            // labelGuidWebValue
            // 
            this.labelGuidWebValue.AutoEllipsis = true;
            this.labelGuidWebValue.AutoSize = true;
            this.labelGuidWebValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidWebValue.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidWebValue.Location = new System.Drawing.Point(409, 0);
            this.labelGuidWebValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidWebValue.Name = "labelGuidWebValue";
            this.labelGuidWebValue.Size = new System.Drawing.Size(219, 22);
            this.labelGuidWebValue.TabIndex = 22;
            this.labelGuidWebValue.Text = "https://www.site.com/data/";
            this.labelGuidWebValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGuidWebValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelGuid_MouseDown);
            // 
            // labelGuidWebName
            // 
            this.labelGuidWebName.AutoSize = true;
            this.labelGuidWebName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidWebName.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidWebName.Location = new System.Drawing.Point(353, 0);
            this.labelGuidWebName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidWebName.Name = "labelGuidWebName";
            this.labelGuidWebName.Size = new System.Drawing.Size(56, 22);
            this.labelGuidWebName.TabIndex = 23;
            this.labelGuidWebName.Text = "Web:";
            this.labelGuidWebName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGuidFolderSeparator
            // 
            this.labelGuidFolderSeparator.AutoEllipsis = true;
            this.labelGuidFolderSeparator.AutoSize = true;
            this.labelGuidFolderSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidFolderSeparator.Font = new System.Drawing.Font("Arial", 6.75F);
            this.labelGuidFolderSeparator.Location = new System.Drawing.Point(318, 0);
            this.labelGuidFolderSeparator.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFolderSeparator.Name = "labelGuidFolderSeparator";
            this.labelGuidFolderSeparator.Size = new System.Drawing.Size(35, 22);
            this.labelGuidFolderSeparator.TabIndex = 25;
            this.labelGuidFolderSeparator.Text = "  |  ";
            this.labelGuidFolderSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGuidFolderValue
            // 
            this.labelGuidFolderValue.AutoEllipsis = true;
            this.labelGuidFolderValue.AutoSize = true;
            this.labelGuidFolderValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidFolderValue.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidFolderValue.Location = new System.Drawing.Point(239, 0);
            this.labelGuidFolderValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFolderValue.Name = "labelGuidFolderValue";
            this.labelGuidFolderValue.Size = new System.Drawing.Size(79, 22);
            this.labelGuidFolderValue.TabIndex = 20;
            this.labelGuidFolderValue.Text = "c:\\folder\\";
            this.labelGuidFolderValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGuidFolderValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelGuid_MouseDown);
            // 
            // labelGuidFolderName
            // 
            this.labelGuidFolderName.AutoSize = true;
            this.labelGuidFolderName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidFolderName.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidFolderName.Location = new System.Drawing.Point(166, 0);
            this.labelGuidFolderName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFolderName.Name = "labelGuidFolderName";
            this.labelGuidFolderName.Size = new System.Drawing.Size(73, 22);
            this.labelGuidFolderName.TabIndex = 21;
            this.labelGuidFolderName.Text = "Folder:";
            this.labelGuidFolderName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGuidFileSeparator
            // 
            this.labelGuidFileSeparator.AutoEllipsis = true;
            this.labelGuidFileSeparator.AutoSize = true;
            this.labelGuidFileSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidFileSeparator.Font = new System.Drawing.Font("Arial", 6.75F);
            this.labelGuidFileSeparator.Location = new System.Drawing.Point(131, 0);
            this.labelGuidFileSeparator.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFileSeparator.Name = "labelGuidFileSeparator";
            this.labelGuidFileSeparator.Size = new System.Drawing.Size(35, 22);
            this.labelGuidFileSeparator.TabIndex = 24;
            this.labelGuidFileSeparator.Text = "  |  ";
            this.labelGuidFileSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGuidFileValue
            // 
            this.labelGuidFileValue.AutoEllipsis = true;
            this.labelGuidFileValue.AutoSize = true;
            this.labelGuidFileValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidFileValue.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidFileValue.Location = new System.Drawing.Point(49, 0);
            this.labelGuidFileValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFileValue.Name = "labelGuidFileValue";
            this.labelGuidFileValue.Size = new System.Drawing.Size(82, 22);
            this.labelGuidFileValue.TabIndex = 18;
            this.labelGuidFileValue.Text = "c:\\file.dbf";
            this.labelGuidFileValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGuidFileValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelGuid_MouseDown);
            // 
            // labelGuidFileName
            // 
            this.labelGuidFileName.AutoSize = true;
            this.labelGuidFileName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelGuidFileName.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGuidFileName.Location = new System.Drawing.Point(0, 0);
            this.labelGuidFileName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelGuidFileName.Name = "labelGuidFileName";
            this.labelGuidFileName.Size = new System.Drawing.Size(49, 22);
            this.labelGuidFileName.TabIndex = 19;
            this.labelGuidFileName.Text = "File:";
            this.labelGuidFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiDBaseDatabaseEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1076, 642);
            this.Controls.Add(this.panelGuid);
            this.Controls.Add(this.groupResources);
            this.Controls.Add(this.labelEncoding);
            this.Controls.Add(this.comboBoxCodePage);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.bePathData);
            this.Controls.Add(this.labelFilePath);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDBaseDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DBase Edit";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupResources.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.panelGuid.ResumeLayout(false);
            this.panelGuid.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        #region Fields
        private string originalName;
        private string oldValue;

        private Stimulsoft.Report.StiReport report;
        private bool isNameChanged;

        private System.ComponentModel.IContainer components;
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
        private Stimulsoft.Controls.StiLabel labelEncoding;
        private Stimulsoft.Controls.StiComboBox comboBoxCodePage;
        private Stimulsoft.Controls.StiHeaderPanel groupResources;
        private System.Windows.Forms.ScrollableControl listResources;
        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Controls.StiPanel panelGuid;
        private Stimulsoft.Controls.StiSampleLabel labelGuidWebValue;
        private Stimulsoft.Controls.StiLabel labelGuidWebName;
        private Stimulsoft.Controls.StiLabel labelGuidFolderSeparator;
        private Stimulsoft.Controls.StiSampleLabel labelGuidFolderValue;
        private Stimulsoft.Controls.StiLabel labelGuidFolderName;
        private Stimulsoft.Controls.StiLabel labelGuidFileSeparator;
        private Stimulsoft.Controls.StiSampleLabel labelGuidFileValue;
        private Stimulsoft.Controls.StiLabel labelGuidFileName;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion
    }
}
