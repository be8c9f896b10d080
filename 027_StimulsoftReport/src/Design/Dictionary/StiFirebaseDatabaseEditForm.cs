/*
 * Collects a name, an alias, an auth secret and a base path for a Firebase connection in a
 * report's dictionary. The constructor builds the controls, stores the report and the original
 * connection name, then localizes the captions and swaps in the warning icon. While the name box
 * keeps focus, the alias follows the name for as long as the two were equal. The OK click checks
 * the name before it sets DialogResult, so the form stays open with an error marker on an empty or
 * taken name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Loc = Stimulsoft.Base.Localization.Loc;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Provides an editing form for creating or modifying a Firebase database connection used by a report.
    /// </summary>
    /// <remarks>StiFirebaseDatabaseEditForm displays UI controls for entering the database name, alias, authentication secret, and base
    /// path. It supports both creation of new Firebase connections and editing existing ones. Before accepting, the form
    /// checks that a name is provided and is not already used by another connection, and displays error indicators for
    /// missing or duplicate names.</remarks>
    public class StiFirebaseDatabaseEditForm : StiForm
    {
        #region Fields
        private StiReport report;

        /// <summary>
        /// Holds the name text from when tbName gained focus, so Leave can tell whether the alias
        /// still matched the old name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Null when a new connection is being created; otherwise it is the existing name, which
        /// may be kept without counting as a duplicate.
        /// </summary>
        private string originalName = null;

        private StiButtonPanel glButtons;
        private StiButton btOk;
        private StiButton btCancel;
        private StiLabel labelAlias;
        private StiLabel labelName;
        private StiLabel labelAuthSecret;
        private StiLabel labelBasePath;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private StiToolButton separatorButtons;
        public StiTextBox tbAlias;
        public StiTextBox tbName;
        public StiTextBox textBoxAuthSecret;
        public StiTextBox textBoxBasePath;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelAuthSecret.Text = Loc.Get("FormDatabaseEdit", "DatabaseSecret");
            this.labelBasePath.Text = Loc.Get("PropertyMain", "DataUrl");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void DoScaling()
        {
            // Replaces the icon that InitializeComponent loaded with the helper's warning icon.
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            oldValue = tbName.Text;
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            // The alias is changed only if it still equals the name as it was on entering. For
            // example, name "Db1" and alias "Db1" with the name typed as "Sales" give alias
            // "Sales", but a custom alias "Orders" is kept.
            if (oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }
        #endregion

        #region Handlers
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The OK click can come through the AcceptButton while tbName still has focus and
            // before Leave has run, so the alias is synced here first.
            if (tbName.Focused) TextBoxName_Leave(null, null);
            // A name made only of whitespace counts as empty.
            if (tbName.Text.Trim().Length == 0)
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameRequire);
                tbName.Focus();
                return;
            }
            else if (tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                // The duplicate check runs only when the name differs from originalName, by
                // case-sensitive string comparison, so an edited connection may keep its own name.
                errorProvider.SetError(tbName, StiFieldChecker.NameExists(tbName.Text));
                tbName.Focus();
                return;
            }

            // This is reached only after both checks pass; the early returns leave DialogResult
            // unset.
            this.DialogResult = DialogResult.OK;
        }

        private void This_Load(object sender, EventArgs e)
        {
            tbName.Focus();
        }
        #endregion
        /// <summary>
        /// Creates an edit form for a database connection.
        /// </summary>
        public StiFirebaseDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();

            // In the designer, the report, the original name, localization and scaling are all
            // skipped.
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
            // components owns the errorProvider, so it is disposed here.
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
            this.labelAuthSecret = new Stimulsoft.Controls.StiLabel();
            this.textBoxAuthSecret = new Stimulsoft.Controls.StiTextBox();
            this.labelBasePath = new Stimulsoft.Controls.StiLabel();
            this.textBoxBasePath = new Stimulsoft.Controls.StiTextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 288);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1090, 100);
            this.glButtons.TabIndex = 4;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(750, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(900, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(916, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(24, 91);
            this.labelAlias.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(268, 38);
            this.labelAlias.TabIndex = 7;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(304, 88);
            this.tbAlias.Margin = new System.Windows.Forms.Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(460, 48);
            this.tbAlias.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 27);
            this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(268, 38);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(304, 24);
            this.tbName.Margin = new System.Windows.Forms.Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(460, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new System.EventHandler(this.TextBoxName_Enter);
            this.tbName.Leave += new System.EventHandler(this.TextBoxName_Leave);
            // 
            // labelAuthSecret
            // 
            this.labelAuthSecret.Location = new System.Drawing.Point(24, 156);
            this.labelAuthSecret.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelAuthSecret.Name = "labelAuthSecret";
            this.labelAuthSecret.Size = new System.Drawing.Size(268, 38);
            this.labelAuthSecret.TabIndex = 8;
            this.labelAuthSecret.Text = "Auth Secret";
            this.labelAuthSecret.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxAuthSecret
            // 
            this.textBoxAuthSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAuthSecret.Location = new System.Drawing.Point(304, 152);
            this.textBoxAuthSecret.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxAuthSecret.Name = "textBoxAuthSecret";
            this.textBoxAuthSecret.Size = new System.Drawing.Size(762, 48);
            this.textBoxAuthSecret.TabIndex = 2;
            // 
            // labelBasePath
            // 
            this.labelBasePath.Location = new System.Drawing.Point(24, 220);
            this.labelBasePath.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelBasePath.Name = "labelBasePath";
            this.labelBasePath.Size = new System.Drawing.Size(268, 38);
            this.labelBasePath.TabIndex = 9;
            this.labelBasePath.Text = "Dataset";
            this.labelBasePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxBasePath
            // 
            this.textBoxBasePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBasePath.Location = new System.Drawing.Point(304, 216);
            this.textBoxBasePath.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxBasePath.Name = "textBoxBasePath";
            this.textBoxBasePath.Size = new System.Drawing.Size(762, 48);
            this.textBoxBasePath.TabIndex = 3;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = ((System.Drawing.Icon)(Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico")));
            // 
            // StiFirebaseDatabaseEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1090, 388);
            this.Controls.Add(this.labelBasePath);
            this.Controls.Add(this.textBoxBasePath);
            this.Controls.Add(this.labelAuthSecret);
            this.Controls.Add(this.textBoxAuthSecret);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiFirebaseDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiDataWorldDatabaseEditForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            this.glButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
