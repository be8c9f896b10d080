/*
 * Collects a name, an alias and a file path for a DuckDB connection, and validates the name before
 * closing with OK. A non-null originalName marks edit mode. Browsing for a file proposes a unique
 * name only in create mode, and only before any key was pressed in the name or alias box. The
 * alias follows the name while the two still match. Clicking OK rejects an empty name or one
 * already used by another connection, and otherwise sets DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiDuckDbDatabaseEditForm : StiForm
    {
        #region Methods
        public StiDuckDbDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();

            // In the Windows Forms designer the constructor stops after building the controls, so
            // no report data is touched.
            if (this.DesignMode) return;

            DoScaling();
            ShowIcon = false;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.report = report;
            this.originalName = originalName;

            Localize();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelFilePath.Text = Loc.GetCleaned("FormDatabaseEdit", "PathToData");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void DoScaling()
        {
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }
        #endregion

        #region Properties
        private bool IsEditMode()
        {
            return this.originalName != null;
        }
        #endregion

        #region Handlers
        private void TextBoxPathData_ButtonClick(object sender, EventArgs e)
        {
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.Filter = "DuckDB Database (*.duckdb;*.db;*.ddb)|*.duckdb;*.db;*.ddb|All Files (*.*)|*.*";
                // The current path is preselected only if it points to an existing file.
                if (!string.IsNullOrEmpty(this.bePathData.Text) && File.Exists(this.bePathData.Text))
                    openDialog.FileName = this.bePathData.Text;

                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    var file = Path.GetFileNameWithoutExtension(openDialog.FileName).Normalize();
                    if (!this.isNameChanged && !this.IsEditMode())
                        this.tbName.Text = StiNameCreation.CreateConnectionName(this.report, file);

                    // Copies the name into the alias on every successful browse, including in edit
                    // mode.
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = openDialog.FileName;
                }
            }
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            // Remembers the name as it was on entry; the Leave handler uses it to decide whether
            // the alias is still linked to the name.
            this.oldValue = this.tbName.Text;
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            // With name and alias both "Db1", renaming to "Sales" sets the alias to "Sales". An
            // alias of "Custom" would be left unchanged.
            if (this.oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press in the name or alias box, navigation keys included, marks the name as
            // user-chosen, so browsing stops proposing one.
            this.isNameChanged = true;
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // OK can be triggered by Enter through AcceptButton while the name box still has
            // focus, before Leave fires, so the alias sync is run here by hand.
            if (this.tbName.Focused)
                TextBoxName_Leave(null, null);

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return;
            }
            // Keeping the original name in edit mode is allowed. Any other name must not belong to
            // an existing connection in the report.
            if (this.tbName.Text != this.originalName &&
                StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                this.tbName.Focus();
                return;
            }

            // Setting DialogResult closes the modal form. The early returns above keep it open
            // with the error icon shown.
            this.DialogResult = DialogResult.OK;
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }
        #endregion

        #region Fields
        private string originalName;
        /// <summary>
        /// Set by any key press in the name or alias box, and never reset.
        /// </summary>
        private bool isNameChanged;
        private string oldValue;
        private StiReport report;
        #endregion

        #region Designer
        private IContainer components;
        private StiLabel labelName;
        public StiTextBox tbName;
        private StiLabel labelAlias;
        public StiTextBox tbAlias;
        private StiLabel labelFilePath;
        public StiEditBox bePathData;
        private StiPanel panelPathHint;
        private StiLabel labelHintFileName;
        private StiSampleLabel labelHintFileValue;
        private StiButtonPanel glButtons;
        private StiButton btOk;
        private StiButton btCancel;
        private StiToolButton separatorButtons;
        private ErrorProvider errorProvider;

        protected override void Dispose(bool disposing)
        {
            // The components container owns the error provider, so disposing it releases that too.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelName = new StiLabel();
            this.tbName = new StiTextBox();
            this.labelAlias = new StiLabel();
            this.tbAlias = new StiTextBox();
            this.labelFilePath = new StiLabel();
            this.bePathData = new StiEditBox();
            this.panelPathHint = new StiPanel();
            this.labelHintFileValue = new StiSampleLabel();
            this.labelHintFileName = new StiLabel();
            this.glButtons = new StiButtonPanel();
            this.btOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.btCancel = new StiButton();
            this.errorProvider = new ErrorProvider(this.components);
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelPathHint.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new Point(24, 27);
            this.labelName.Margin = new Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(262, 38);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(304, 24);
            this.tbName.Margin = new Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(748, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new EventHandler(this.TextBoxName_Enter);
            this.tbName.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.tbName.Leave += new EventHandler(this.TextBoxName_Leave);
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new Point(24, 92);
            this.labelAlias.Margin = new Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new Size(262, 38);
            this.labelAlias.TabIndex = 7;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAlias.Location = new Point(304, 88);
            this.tbAlias.Margin = new Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new Size(748, 48);
            this.tbAlias.TabIndex = 1;
            this.tbAlias.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            // 
            // labelFilePath
            // 
            this.labelFilePath.Location = new Point(24, 155);
            this.labelFilePath.Margin = new Padding(6, 0, 6, 0);
            this.labelFilePath.Name = "labelFilePath";
            this.labelFilePath.Size = new Size(262, 38);
            this.labelFilePath.TabIndex = 8;
            this.labelFilePath.Text = "Path to Data";
            this.labelFilePath.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // bePathData
            // 
            this.bePathData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.bePathData.ButtonIconKind = StiButtonIconKind.Ellipsis;
            this.bePathData.Location = new Point(304, 152);
            this.bePathData.Margin = new Padding(6);
            this.bePathData.Name = "bePathData";
            this.bePathData.Size = new Size(748, 48);
            this.bePathData.TabIndex = 2;
            this.bePathData.ButtonClick += new EventHandler(this.TextBoxPathData_ButtonClick);
            // 
            // panelPathHint
            // 
            this.panelPathHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelPathHint.Controls.Add(this.labelHintFileValue);
            this.panelPathHint.Controls.Add(this.labelHintFileName);
            this.panelPathHint.Location = new Point(304, 202);
            this.panelPathHint.Margin = new Padding(6);
            this.panelPathHint.Name = "panelPathHint";
            this.panelPathHint.Size = new Size(748, 37);
            this.panelPathHint.TabIndex = 20;
            // 
            // labelHintFileValue
            // 
            this.labelHintFileValue.AutoSize = true;
            this.labelHintFileValue.Dock = DockStyle.Left;
            this.labelHintFileValue.Font = new Font("Arial", 6.75F);
            this.labelHintFileValue.Location = new Point(49, 0);
            this.labelHintFileValue.Margin = new Padding(6, 0, 6, 0);
            this.labelHintFileValue.Name = "labelHintFileValue";
            this.labelHintFileValue.Size = new Size(150, 22);
            this.labelHintFileValue.TabIndex = 1;
            this.labelHintFileValue.Text = "c:\\database.duckdb";
            this.labelHintFileValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelHintFileName
            // 
            this.labelHintFileName.AutoSize = true;
            this.labelHintFileName.Dock = DockStyle.Left;
            this.labelHintFileName.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            this.labelHintFileName.Location = new Point(0, 0);
            this.labelHintFileName.Margin = new Padding(6, 0, 6, 0);
            this.labelHintFileName.Name = "labelHintFileName";
            this.labelHintFileName.Size = new Size(49, 22);
            this.labelHintFileName.TabIndex = 0;
            this.labelHintFileName.Text = "File:";
            this.labelHintFileName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Location = new Point(736, 24);
            this.btOk.Margin = new Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(886, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Location = new Point(902, 24);
            this.btCancel.Margin = new Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new Point(0, 220);
            this.glButtons.Margin = new Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new Size(1076, 100);
            this.glButtons.TabIndex = 12;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // StiDuckDbDatabaseEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(1076, 350);
            this.Controls.Add(this.panelPathHint);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.bePathData);
            this.Controls.Add(this.labelFilePath);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDuckDbDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DuckDB Edit";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelPathHint.ResumeLayout(false);
            this.panelPathHint.PerformLayout();
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
