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
    /// Dialog of a NoSQL, HTTP or online-service connection, made from the database alone: its
    /// name, alias, connection string (which holds every setting of these connections) and whether
    /// the user name and password are asked. Test reads the schema with the entered string through
    /// the database's connector and tells the result. The OK result is set only with a name.
    /// </summary>
    public class StiNoSqlDatabaseEditForm : StiForm
    {
        #region Fields
        private readonly StiNoSqlDatabase database;
        private string oldValue;

        private ErrorProvider errorProvider;
        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiLabel labelConnectionString;
        private StiButtonPanel panelButtons;
        private StiButton buttonTest;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        public StiTextBox tbName;
        public StiTextBox tbAlias;
        public StiSyntaxCodeTextBox textBoxConnectionString;
        public StiCheckBox checkBoxPromptUserNameAndPassword;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ConnectionString
        {
            get
            {
                return textBoxConnectionString.SourceCode;
            }
            set
            {
                textBoxConnectionString.SourceCode = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            labelName.Text = Loc.GetCleaned("Report", "LabelName");
            labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            labelConnectionString.Text = Loc.GetCleaned("FormDatabaseEdit", "ConnectionString");
            checkBoxPromptUserNameAndPassword.Text = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");
            buttonTest.Text = StiLocalization.Get("DesignerFx", "TestConnection");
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

            buttonTest = new StiButton { Location = new Point(12, 12), Size = new Size(120, 24), TabIndex = 5, Anchor = AnchorStyles.Top | AnchorStyles.Left };
            buttonOk = new StiButton { Location = new Point(292, 12), Size = new Size(76, 24), TabIndex = 6, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonCancel = new StiButton { Location = new Point(376, 12), Size = new Size(76, 24), TabIndex = 7, Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            panelButtons = new StiButtonPanel { Dock = DockStyle.Bottom, Height = 48 };
            panelButtons.Controls.AddRange(new Control[] { buttonTest, buttonOk, buttonCancel });

            tbName.Enter += TextBoxName_Enter;
            tbName.Leave += TextBoxName_Leave;
            buttonTest.Click += ButtonTest_Click;
            buttonOk.Click += ButtonOk_Click;

            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(464, 300);
            MinimumSize = new Size(400, 300);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "StiNoSqlDatabaseEditForm";
            Controls.AddRange(new Control[] { labelName, tbName, labelAlias, tbAlias, labelConnectionString, textBoxConnectionString,
                checkBoxPromptUserNameAndPassword, panelButtons });
        }
        #endregion

        public StiNoSqlDatabaseEditForm(StiNoSqlDatabase database)
        {
            StiFormExt.InitializeNetCoreFont(this);
            InitializeComponent();

            if (DesignMode) return;

            this.database = database;
            this.ShowIcon = false;

            Localize();
        }
    }
}
