/*
 * Edits a MySQL connection string in a dialog. Setting ConnectionString parses it into the nested
 * builder and copies the server, port, database, user and password values into the text boxes
 * while initializingControls is raised, so the change handlers do not write them back. After that,
 * each edit in a text box is written to the matching builder property, and the getter returns the
 * builder's string. The port box is checked on every change, and its error text decides whether OK
 * closes the dialog.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

using StiKeyword = Stimulsoft.Database.StiConnectionStringBuilderBase.KeywordAttribute;
#endregion

namespace Stimulsoft.Database.Connection
{
    public partial class StiMySqlConnectionStringForm : StiForm
    {
        #region Nested Classes
        /// <summary>
        /// Holds the five values shown in the dialog. Each StiKeyword attribute names one key that
        /// belongs to the property below it, so the different spellings of the same setting are
        /// listed together.
        /// </summary>
        private class MySqlConnectionStringBuilder : StiConnectionStringBuilderBase
        {
            [StiKeyword("Server")]
            [StiKeyword("Host")]
            [StiKeyword("Data Source")]
            [StiKeyword("DataSource")]
            public string Server { get; set; }

            [StiKeyword("Port")]
            public string Port { get; set; }

            [StiKeyword("Database")]
            [StiKeyword("Initial Catalog")]
            public string Database { get; set; }

            [StiKeyword("UserId")]
            [StiKeyword("User Id")]
            [StiKeyword("Username")]
            [StiKeyword("Uid")]
            [StiKeyword("User name")]
            [StiKeyword("User")]
            public string Username { get; set; }

            [StiKeyword("Pwd")]
            [StiKeyword("Password")]
            [StiKeyword("Password1")]
            [StiKeyword("pwd1")]
            public string Password { get; set; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Raised only while the ConnectionString setter fills the text boxes; the handlers check
        /// it so they do not write those values back into the builder.
        /// </summary>
        private bool initializingControls;
        private readonly MySqlConnectionStringBuilder connectionStringBuilder = new MySqlConnectionStringBuilder();
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ConnectionString
        {
            get { return this.connectionStringBuilder.ConnectionString; }
            set
            {
                // The builder is loaded first, so the text boxes below read the newly parsed
                // values and not the previous ones.
                this.connectionStringBuilder.ConnectionString = value;

                this.initializingControls = true;
                {
                    this.textBoxServer.Text = this.connectionStringBuilder.Server;
                    this.textBoxPort.Text = this.connectionStringBuilder.Port;
                    this.textBoxDatabase.Text = this.connectionStringBuilder.Database;
                    this.textBoxUserName.Text = this.connectionStringBuilder.Username;
                    this.textBoxPassword.Text = this.connectionStringBuilder.Password;
                }
                this.initializingControls = false;
            }
        }
        #endregion

        #region Methods
        private void ScaleIcons()
        {
            // Must run after InitializeComponent has created the provider and assigned its warning
            // icon; both sides are resized to StiScaleUI.I16.
            this.errorProvider.Icon = StiIconUtils.ResizeIcon(this.errorProvider.Icon, StiScaleUI.I16, StiScaleUI.I16);
        }

        private void TextBoxServer_TextChanged(object sender, EventArgs e)
        {
            if (this.initializingControls) return;
            this.connectionStringBuilder.Server = this.textBoxServer.Text;
        }

        /// <summary>
        /// Empty text, or a whole number from 1 to 65535, is stored and clears the error. A number
        /// outside that range, such as 70000, is rewritten as 65535 (0 becomes 1); the new text
        /// fires this handler again and then passes through the valid branch. Text that is not a
        /// number is flagged with the localized error but still stored. This includes a number too
        /// large for int, such as 99999999999.
        /// </summary>
        private void TextBoxPort_TextChanged(object sender, EventArgs e)
        {
            var isEmpty = string.IsNullOrWhiteSpace(this.textBoxPort.Text);
            var port = 0;
            var parsable = !isEmpty && int.TryParse(this.textBoxPort.Text, out port);
            var correct = parsable && 1 <= port && port <= ushort.MaxValue;
            if (isEmpty || correct)
            {
                if (this.initializingControls) return;
                this.connectionStringBuilder.Port = this.textBoxPort.Text;
                this.errorProvider.SetError(this.textBoxPort, string.Empty);
                return;
            }

            // mysql port sanity
            if (parsable)
            {
                // While the setter fills the boxes, the value is only flagged and not clamped, so
                // loading a string does not change its port.
                if (this.initializingControls)
                {
                    this.errorProvider.SetError(this.textBoxPort, StiLocalization.Get("Errors", "NotCorrectFormat"));
                    return;
                }
                port = Math.Max(1, Math.Min(port, ushort.MaxValue));
                this.textBoxPort.Text = port.ToString(CultureInfo.InvariantCulture);
                return;
            }

            // error handling
            this.errorProvider.SetError(this.textBoxPort, StiLocalization.Get("Errors", "NotCorrectFormat"));

            if (this.initializingControls) return;
            this.connectionStringBuilder.Port = this.textBoxPort.Text;
        }

        private void TextBoxDatabase_TextChanged(object sender, EventArgs e)
        {
            if (this.initializingControls) return;
            this.connectionStringBuilder.Database = this.textBoxDatabase.Text;
        }

        private void TextBoxUserName_TextChanged(object sender, EventArgs e)
        {
            if (this.initializingControls) return;
            this.connectionStringBuilder.Username = this.textBoxUserName.Text;
        }

        private void TextBoxPassword_TextChanged(object sender, EventArgs e)
        {
            if (this.initializingControls) return;
            this.connectionStringBuilder.Password = this.textBoxPassword.Text;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Only the port box is ever given an error, so OK closes the dialog only when that
            // error is empty; otherwise the dialog stays open.
            if (this.errorProvider.GetError(this.textBoxPort).Equals(string.Empty))
                this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Constructor
        public StiMySqlConnectionStringForm()
        {
            this.DoubleBuffered = true;

            Application.EnableVisualStyles();

            this.InitializeComponent();
            this.ScaleIcons();

            this.errorProvider.SetIconAlignment(this.textBoxPort, ErrorIconAlignment.MiddleLeft);
        }
        #endregion
    }
}
