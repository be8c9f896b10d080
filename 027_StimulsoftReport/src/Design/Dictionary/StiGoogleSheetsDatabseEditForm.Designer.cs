using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    partial class StiGoogleSheetsDatabseEditForm
    {
        private System.ComponentModel.IContainer components;

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiGoogleSheetsDatabseEditForm));
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.labelAlias = new System.Windows.Forms.Label();
            this.tbAlias = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelClientId = new System.Windows.Forms.Label();
            this.textBoxClientId = new System.Windows.Forms.TextBox();
            this.labelClientSecret = new System.Windows.Forms.Label();
            this.textBoxClientSecret = new System.Windows.Forms.TextBox();
            this.labelSpreadsheetId = new System.Windows.Forms.Label();
            this.textBoxSpreadsheetId = new System.Windows.Forms.TextBox();
            this.checkBoxFirstRowIsHeader = new System.Windows.Forms.CheckBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            this.glButtons.BackColor = System.Drawing.Color.White;
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.glButtons.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.glButtons.Location = new System.Drawing.Point(0, 196);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(545, 46);
            this.glButtons.TabIndex = 7;
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(377, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 24);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.OnOkClick);
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(458, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.labelAlias.ForeColor = System.Drawing.Color.DimGray;
            this.labelAlias.Location = new System.Drawing.Point(12, 44);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(134, 20);
            this.labelAlias.TabIndex = 11;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(152, 44);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(230, 20);
            this.tbAlias.TabIndex = 9;
            this.labelName.ForeColor = System.Drawing.Color.DimGray;
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(134, 20);
            this.labelName.TabIndex = 10;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(152, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(230, 20);
            this.tbName.TabIndex = 8;
            this.tbName.Enter += new System.EventHandler(this.OnNameEnter);
            this.tbName.Leave += new System.EventHandler(this.OnNameLeave);
            this.labelClientId.ForeColor = System.Drawing.Color.DimGray;
            this.labelClientId.Location = new System.Drawing.Point(12, 76);
            this.labelClientId.Name = "labelClientId";
            this.labelClientId.Size = new System.Drawing.Size(134, 20);
            this.labelClientId.TabIndex = 13;
            this.labelClientId.Text = "Client Id";
            this.labelClientId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxClientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxClientId.Location = new System.Drawing.Point(152, 76);
            this.textBoxClientId.Name = "textBoxClientId";
            this.textBoxClientId.Size = new System.Drawing.Size(371, 20);
            this.textBoxClientId.TabIndex = 12;
            this.labelClientSecret.ForeColor = System.Drawing.Color.DimGray;
            this.labelClientSecret.Location = new System.Drawing.Point(12, 108);
            this.labelClientSecret.Name = "labelClientSecret";
            this.labelClientSecret.Size = new System.Drawing.Size(134, 20);
            this.labelClientSecret.TabIndex = 15;
            this.labelClientSecret.Text = "Client Secret";
            this.labelClientSecret.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxClientSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxClientSecret.Location = new System.Drawing.Point(152, 108);
            this.textBoxClientSecret.Name = "textBoxClientSecret";
            this.textBoxClientSecret.Size = new System.Drawing.Size(371, 20);
            this.textBoxClientSecret.TabIndex = 14;
            this.labelSpreadsheetId.ForeColor = System.Drawing.Color.DimGray;
            this.labelSpreadsheetId.Location = new System.Drawing.Point(12, 140);
            this.labelSpreadsheetId.Name = "labelSpreadsheetId";
            this.labelSpreadsheetId.Size = new System.Drawing.Size(134, 20);
            this.labelSpreadsheetId.TabIndex = 17;
            this.labelSpreadsheetId.Text = "Spreadsheet Id";
            this.labelSpreadsheetId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxSpreadsheetId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSpreadsheetId.Location = new System.Drawing.Point(152, 140);
            this.textBoxSpreadsheetId.Name = "textBoxSpreadsheetId";
            this.textBoxSpreadsheetId.Size = new System.Drawing.Size(371, 20);
            this.textBoxSpreadsheetId.TabIndex = 16;
            this.checkBoxFirstRowIsHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxFirstRowIsHeader.Checked = true;
            this.checkBoxFirstRowIsHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFirstRowIsHeader.Location = new System.Drawing.Point(152, 166);
            this.checkBoxFirstRowIsHeader.Name = "checkBoxFirstRowIsHeader";
            this.checkBoxFirstRowIsHeader.Size = new System.Drawing.Size(334, 24);
            this.checkBoxFirstRowIsHeader.TabIndex = 18;
            this.checkBoxFirstRowIsHeader.Text = "First Row is Header";
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(545, 242);
            this.Controls.Add(this.checkBoxFirstRowIsHeader);
            this.Controls.Add(this.labelSpreadsheetId);
            this.Controls.Add(this.textBoxSpreadsheetId);
            this.Controls.Add(this.labelClientSecret);
            this.Controls.Add(this.textBoxClientSecret);
            this.Controls.Add(this.labelClientId);
            this.Controls.Add(this.textBoxClientId);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiGoogleSheetsDatabseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiGoogleSheetsDatabseEditForm";
            this.glButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Fields
        private StiGroupLine glButtons;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label labelAlias;
        public System.Windows.Forms.TextBox tbAlias;
        private System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label labelClientId;
        public System.Windows.Forms.TextBox textBoxClientId;
        private System.Windows.Forms.Label labelClientSecret;
        public System.Windows.Forms.TextBox textBoxClientSecret;
        private System.Windows.Forms.Label labelSpreadsheetId;
        public System.Windows.Forms.TextBox textBoxSpreadsheetId;
        public System.Windows.Forms.CheckBox checkBoxFirstRowIsHeader;
        private System.Windows.Forms.ErrorProvider errorProvider;
        #endregion
    }
}
