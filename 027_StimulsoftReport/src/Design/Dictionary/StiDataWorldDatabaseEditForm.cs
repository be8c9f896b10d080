using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Help;
using Loc = Stimulsoft.Base.Localization.Loc;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The form of a data.world connection (written from the data editors that open it): name, alias, the dataset's
    /// owner and name, the token, and whether to sign in through OAuth 2.0 for a new token once OK is pressed.
    /// </summary>
    public class StiDataWorldDatabaseEditForm : StiForm
    {
        #region Fields
        private StiReport report;

        private string oldValue;
        private string originalName = null;

        private StiButtonPanel glButtons;
        private StiButton btOk;
        private StiButton btCancel;
        private StiLabel labelAlias;
        private StiLabel labelName;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private StiToolButton separatorButtons;
        public StiTextBox tbAlias;
        public StiTextBox tbName;
        private StiLabel labelOwner;
        public StiTextBox textBoxOwner;
        private StiLabel labelDatabase;
        public StiTextBox textBoxDatabase;
        private StiLabel labelToken;
        public StiTextBox textBoxToken;
        public StiCheckBox checkBoxOAuthv2;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelOwner.Text = Loc.Get("FormDatabaseEdit", "Owner");
            this.labelDatabase.Text = Loc.Get("FormDatabaseEdit", "Database");
            this.labelToken.Text = Loc.Get("FormDatabaseEdit", "Token");
            this.checkBoxOAuthv2.Text = "OAuth 2.0";

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void DoScaling()
        {
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            oldValue = tbName.Text;
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }
        #endregion

        #region Handlers
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }

        /// <summary>
        /// A name is needed, and one that no other connection of the report has.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            if (tbName.Focused) TextBoxName_Leave(null, null);
            if (tbName.Text.Trim().Length == 0)
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameRequire);
                tbName.Focus();
                return;
            }
            else if (tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameExists(tbName.Text));
                tbName.Focus();
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void This_Load(object sender, EventArgs e)
        {
            tbName.Focus();
        }
        #endregion

        public StiDataWorldDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();

            if (this.DesignMode) return;

            this.report = report;
            this.originalName = originalName;

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.Localize();
            this.DoScaling();
        }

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
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.labelAlias = new Stimulsoft.Controls.StiLabel();
            this.tbAlias = new Stimulsoft.Controls.StiTextBox();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            this.tbName = new Stimulsoft.Controls.StiTextBox();
            this.labelOwner = new Stimulsoft.Controls.StiLabel();
            this.textBoxOwner = new Stimulsoft.Controls.StiTextBox();
            this.labelDatabase = new Stimulsoft.Controls.StiLabel();
            this.textBoxDatabase = new Stimulsoft.Controls.StiTextBox();
            this.labelToken = new Stimulsoft.Controls.StiLabel();
            this.textBoxToken = new Stimulsoft.Controls.StiTextBox();
            this.checkBoxOAuthv2 = new Stimulsoft.Controls.StiCheckBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1090, 100);
            this.glButtons.TabIndex = 20;
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.labelAlias.Location = new System.Drawing.Point(24, 91);
            this.labelAlias.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(268, 38);
            this.labelAlias.TabIndex = 7;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tbAlias.Location = new System.Drawing.Point(304, 88);
            this.tbAlias.Margin = new System.Windows.Forms.Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(460, 48);
            this.tbAlias.TabIndex = 1;
            this.labelName.Location = new System.Drawing.Point(24, 27);
            this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(268, 38);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tbName.Location = new System.Drawing.Point(304, 24);
            this.tbName.Margin = new System.Windows.Forms.Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(460, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new System.EventHandler(this.TextBoxName_Enter);
            this.tbName.Leave += new System.EventHandler(this.TextBoxName_Leave);
            this.labelOwner.Location = new System.Drawing.Point(24, 156);
            this.labelOwner.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelOwner.Name = "labelOwner";
            this.labelOwner.Size = new System.Drawing.Size(268, 38);
            this.labelOwner.TabIndex = 8;
            this.labelOwner.Text = "Owner";
            this.labelOwner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxOwner.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxOwner.Location = new System.Drawing.Point(304, 152);
            this.textBoxOwner.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxOwner.Name = "textBoxOwner";
            this.textBoxOwner.Size = new System.Drawing.Size(762, 48);
            this.textBoxOwner.TabIndex = 2;
            this.labelDatabase.Location = new System.Drawing.Point(24, 220);
            this.labelDatabase.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(268, 38);
            this.labelDatabase.TabIndex = 9;
            this.labelDatabase.Text = "Database";
            this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxDatabase.Location = new System.Drawing.Point(304, 216);
            this.textBoxDatabase.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new System.Drawing.Size(762, 48);
            this.textBoxDatabase.TabIndex = 3;
            this.labelToken.Location = new System.Drawing.Point(24, 284);
            this.labelToken.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelToken.Name = "labelToken";
            this.labelToken.Size = new System.Drawing.Size(268, 38);
            this.labelToken.TabIndex = 10;
            this.labelToken.Text = "Token";
            this.labelToken.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxToken.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxToken.Location = new System.Drawing.Point(304, 280);
            this.textBoxToken.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.Size = new System.Drawing.Size(762, 48);
            this.textBoxToken.TabIndex = 4;
            this.checkBoxOAuthv2.Location = new System.Drawing.Point(304, 344);
            this.checkBoxOAuthv2.Name = "checkBoxOAuthv2";
            this.checkBoxOAuthv2.Size = new System.Drawing.Size(460, 38);
            this.checkBoxOAuthv2.TabIndex = 5;
            this.checkBoxOAuthv2.Text = "OAuth 2.0";
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1090, 498);
            this.Controls.Add(this.labelOwner);
            this.Controls.Add(this.textBoxOwner);
            this.Controls.Add(this.labelDatabase);
            this.Controls.Add(this.textBoxDatabase);
            this.Controls.Add(this.labelToken);
            this.Controls.Add(this.textBoxToken);
            this.Controls.Add(this.checkBoxOAuthv2);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataWorldDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            this.glButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
