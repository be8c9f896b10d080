using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Intellisense;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Dialog of an SQL connection: its name, alias, connection string (highlighted as a connection
    /// string), whether the user name and password are asked before connecting, and for OData the
    /// protocol version. Test opens a connection with the entered string through the database's
    /// adapter and tells the result; Build, shown where the database has a builder of its connection
    /// string, opens that builder. The OK result is set only after the name passes validation.
    /// </summary>
    public class StiSqlDatabaseEditForm : StiForm
    {
        #region Fields
        private readonly StiReport report;
        private readonly StiSqlDatabase database;
        private readonly string originalName;
        private string oldValue;

        private ErrorProvider errorProvider;
        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiLabel labelConnectionString;
        private StiLabel labelNumberVersion;
        private StiButtonPanel panelButtons;
        private StiButton buttonTest;
        private StiButton buttonBuild;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        public StiTextBox tbName;
        public StiTextBox tbAlias;
        public StiSyntaxCodeTextBox textBoxConnectionString;
        public StiCheckBox checkBoxPromptUserNameAndPassword;
        public StiComboBox comboBoxNumberVersion;
        #endregion

        #region Methods
        private void Localize()
        {
            labelName.Text = Loc.GetCleaned("Report", "LabelName");
            labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            labelConnectionString.Text = Loc.GetCleaned("FormDatabaseEdit", "ConnectionString");
            labelNumberVersion.Text = Loc.GetCleaned("FormDatabaseEdit", "Version");
            checkBoxPromptUserNameAndPassword.Text = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");
            buttonTest.Text = StiLocalization.Get("DesignerFx", "TestConnection");
            buttonBuild.Text = StiLocalization.Get("Buttons", "Build");
            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Opens a connection with the entered connection string and returns the success text or
        /// the reason of the failure.
        /// </summary>
        internal string TestConnection()
        {
            try
            {
                return database.GetDataAdapter().TestConnection(textBoxConnectionString.SourceCode);
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        private void ButtonTest_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            var message = TestConnection();
            Cursor = Cursors.Default;

            MessageBox.Show(this, message, StiLocalization.Get("DesignerFx", "TestConnection"));
        }

        private void ButtonBuild_Click(object sender, EventArgs e)
        {
            textBoxConnectionString.SourceCode = database.EditConnectionString(textBoxConnectionString.SourceCode);
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (tbName.Focused)
                TextBoxName_Leave(null, null);

            if (tbName.Text.Trim().Length == 0)
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameRequire);
                tbName.Focus();
                return;
            }

            // A connection keeps its own name without clashing with itself.
            if (tbName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameExists(tbName.Text));
                tbName.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            oldValue = tbName.Text;
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            // The alias follows the name only while the user has not changed it.
            if (oldValue == tbAlias.Text)
                tbAlias.Text = tbName.Text;
        }

        private void InitializeComponent()
        {
            errorProvider = new ErrorProvider { ContainerControl = this };
            labelName = new StiLabel { Location = new Point(12, 12), Size = new Size(120, 20), TextAlign = ContentAlignment.MiddleLeft };
            labelAlias = new StiLabel { Location = new Point(12, 40), Size = new Size(120, 20), TextAlign = ContentAlignment.MiddleLeft };
            labelConnectionString = new StiLabel { Location = new Point(12, 68), Size = new Size(200, 20), TextAlign = ContentAlignment.MiddleLeft };
            tbName = new StiTextBox { Location = new Point(140, 12), Size = new Size(312, 20), TabIndex = 0, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            tbAlias = new StiTextBox { Location = new Point(140, 40), Size = new Size(312, 20), TabIndex = 1, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            textBoxConnectionString = new StiSyntaxCodeTextBox
            {
                Location = new Point(12, 92),
                Size = new Size(440, 120),
                TabIndex = 2,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Font = new Font("Courier New", 10f)
            };
            textBoxConnectionString.SetLanguage(StiCodeLanguage.ConnectionString);
            checkBoxPromptUserNameAndPassword = new StiCheckBox { Location = new Point(12, 220), Size = new Size(300, 20), TabIndex = 3, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            labelNumberVersion = new StiLabel { Location = new Point(12, 246), Size = new Size(120, 20), TextAlign = ContentAlignment.MiddleLeft, Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Visible = false };
            comboBoxNumberVersion = new StiComboBox { Location = new Point(140, 246), Size = new Size(80, 20), TabIndex = 4, DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Visible = false };
            comboBoxNumberVersion.Items.AddRange(new object[] { "3", "4" });
            comboBoxNumberVersion.SelectedIndex = 1;

            buttonTest = new StiButton { Location = new Point(12, 12), Size = new Size(120, 24), TabIndex = 5, Anchor = AnchorStyles.Top | AnchorStyles.Left };
            buttonBuild = new StiButton { Location = new Point(140, 12), Size = new Size(76, 24), TabIndex = 5, Anchor = AnchorStyles.Top | AnchorStyles.Left };
            buttonOk = new StiButton { Location = new Point(292, 12), Size = new Size(76, 24), TabIndex = 6, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonCancel = new StiButton { Location = new Point(376, 12), Size = new Size(76, 24), TabIndex = 7, Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            panelButtons = new StiButtonPanel { Dock = DockStyle.Bottom, Size = new Size(464, 48) };
            panelButtons.Controls.AddRange(new Control[] { buttonTest, buttonBuild, buttonOk, buttonCancel });

            tbName.Enter += TextBoxName_Enter;
            tbName.Leave += TextBoxName_Leave;
            buttonTest.Click += ButtonTest_Click;
            buttonBuild.Click += ButtonBuild_Click;
            buttonOk.Click += ButtonOk_Click;

            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(464, 324);
            MinimumSize = new Size(400, 300);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "StiSqlDatabaseEditForm";
            Controls.AddRange(new Control[] { labelName, tbName, labelAlias, tbAlias, labelConnectionString, textBoxConnectionString,
                checkBoxPromptUserNameAndPassword, labelNumberVersion, comboBoxNumberVersion, panelButtons });
        }
        #endregion

        public StiSqlDatabaseEditForm(StiReport report, StiSqlDatabase database, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            InitializeComponent();

            if (DesignMode) return;

            this.report = report;
            this.database = database;
            this.originalName = originalName;
            this.ShowIcon = false;

            // Only OData connections have a protocol version.
            labelNumberVersion.Visible = comboBoxNumberVersion.Visible = typeof(StiODataDatabase).IsInstanceOfType(database);
            buttonBuild.Visible = database.CanEditConnectionString;

            Localize();
        }
    }
}
