/*
 * A Windows Forms dialog that edits a SQL Server connection string through one
 * SqlConnectionStringBuilder. Assigning ConnectionString sets aside keywords the parse helper
 * reports as unsupported, loads the rest into the builder, then copies the builder's values into
 * the controls; reading it gives the builder's string with those keywords appended again. Control
 * event handlers write each edit straight back into the builder, and the lockChange flag mutes
 * some of them while values are being loaded. Server names are enumerated on a background task and
 * applied on the UI thread, while database names are fetched synchronously with sp_databases when
 * their drop-down opens.
 */
namespace Stimulsoft.Database.Connection
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    using Microsoft.Data.Sql;
    using Microsoft.Data.SqlClient;

    using Stimulsoft.Database.Connection.Helpers;
    using Stimulsoft.Controls;

    public class StiSqlConnectionStringForm : StiForm
    {
        #region Fields
        /// <summary>
        /// The one store of connection state: handlers write into it, ConnectionString reads from
        /// it, and the Advanced dialog receives its string.
        /// </summary>
        readonly SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
        /// <summary>
        /// True only while ConnectionStringToControl fills the authentication and credential
        /// controls, so their handlers do not write half-loaded values back into the builder.
        /// </summary>
        private bool lockChange;
        /// <summary>
        /// Set and cleared on the UI thread, so only one background server enumeration runs at a
        /// time.
        /// </summary>
        private bool isLookingForServerNames;
        /// <summary>
        /// Keywords kept outside the builder so that a later read of ConnectionString still
        /// contains them.
        /// </summary>
        private Dictionary<string, string> unsupportedKeywords = new Dictionary<string, string>();
        private readonly string refreshAvailableButtonText = "Refresh";
        private readonly string refreshInProgressButtonText = "Refreshing...";
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ConnectionString
        {
            get 
            {
                // The helper adds the stored keywords to the builder's output, so they come back
                // out even though the builder never parsed them.
                return StiSqlConnectionStringParseHelper.AppendKeywords(connectionStringBuilder.ConnectionString, unsupportedKeywords);
            }
            set 
            {
                // Taken before parsing, so the keywords are kept even when the builder rejects the
                // string below.
                unsupportedKeywords = StiSqlConnectionStringParseHelper.GetUnsupportedKeywords(value);
                try
                {
                    connectionStringBuilder.ConnectionString = value;
                }
                catch (Exception exception) when (exception is ArgumentException || exception is FormatException)
                {
                    // A string with any bad part would leave the builder unchanged; this fallback
                    // moves whatever properties it can into the builder instead.
                    StiSqlConnectionStringParseHelper.TryExtractValidPropertiesToBuilder(value, connectionStringBuilder);
                }

                // Refreshes the controls only after the builder holds the new values.
                ConnectionStringToControl();
            }
        }
        #endregion

        #region Control Helpers
        private void ConnectionStringToControl()
        {
            lockChange = true;

            this.radioButtonUseWindowsAuthentication.Checked = connectionStringBuilder.IntegratedSecurity;
            this.radioButtonUseSQLServerAuthentication.Checked = !connectionStringBuilder.IntegratedSecurity;

            this.textBoxUserName.Text = connectionStringBuilder.UserID;
            this.textBoxPassword.Text = connectionStringBuilder.Password;

            this.checkBoxSaveMyPassword.Checked = connectionStringBuilder.PersistSecurityInfo;

            // Released before the server name is set, so ComboBoxServerName_TextChanged runs and
            // enables the database group for a non-empty server.
            lockChange = false;

            this.comboBoxServerName.Text = connectionStringBuilder.DataSource;

            var initialCatalog = connectionStringBuilder.InitialCatalog;
            // A non-empty attach file selects file mode, and the catalog then fills the logical
            // name box rather than the database combo.
            if (connectionStringBuilder.AttachDBFilename != "")
            {
                this.comboBoxDatabaseName.Text = "";
                this.textBoxDatabaseFile.Text = connectionStringBuilder.AttachDBFilename;
                this.textBoxLogicalName.Text = initialCatalog;
                this.radioButtonAttachDatabaseFile.Checked = true;
            }
            else
            {
                this.textBoxDatabaseFile.Text = "";
                this.textBoxLogicalName.Text = "";
                this.comboBoxDatabaseName.Text = initialCatalog;
                this.radioButtonSelectOrEnterDatabaseName.Checked = true;
            }
            connectionStringBuilder.InitialCatalog = initialCatalog;
        }

        /// <summary>
        /// Can block while the network is searched, so it is called only from the background task.
        /// Each row becomes "server\instance", or just the server when InstanceName is empty; for
        /// example ServerName "HOST" with InstanceName "SQLEXPRESS" gives "HOST\SQLEXPRESS".
        /// </summary>
        private static List<string> GetSqlDataSourceNamesFromLocalNetwork()
        {
            var data = new List<string>();

            var instance = SqlDataSourceEnumerator.Instance;
            var table = instance.GetDataSources();
            foreach (DataRow row in table.Rows)
            {
                var servername = row["ServerName"].ToString();
                var instance2 = row["InstanceName"].ToString();
                if (instance2.Length > 0)
                {
                    data.Add(servername + "\\" + instance2);
                }
                else
                {
                    data.Add(servername);
                }
            }

            return data;
        }

        /// <summary>
        /// Runs sp_databases and collects the first column of the first result table. Any exception
        /// is swallowed, so a failed connection gives an empty or partly filled list rather than an
        /// error.
        /// </summary>
        private static List<string> GetListOfDatabaseNames(string connectionString)
        {
            var data = new List<string>();
            try
            {
                var connector = Stimulsoft.Base.StiMsSqlConnector.Get(connectionString);

                using (var cnn = connector.CreateConnection())
                using (var adapter = connector.CreateAdapter("sp_databases", cnn, CommandType.Text))
                {
                    Base.StiDataMonitor.Open(cnn);
                    cnn.Open();

                    var dataSet = new DataSet();

                    Base.StiDataMonitor.Create(adapter);
                    adapter.Fill(dataSet);

                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        data.Add(row[0].ToString());
                    }

                    Base.StiDataMonitor.Close(cnn);
                }
            }
            catch
            {
            }

            return data;
        }

        /// <summary>
        /// Disables the server combo and Refresh button, then enumerates on a thread-pool task; the
        /// later UI update puts them back.
        /// </summary>
        private void RefreshSqlServerNameList()
        {
            if (isLookingForServerNames)
                return;

            isLookingForServerNames = true;
            comboBoxServerName.Enabled = false;
            buttonRefresh.Enabled = false;
            buttonRefresh.Text = refreshInProgressButtonText;

            System.Threading.Tasks.Task.Run(() =>
            {
                // Stays null if enumeration throws, and the finally block then applies an empty
                // list, so the controls are re-enabled either way.
                List<string>? dataSourceNames = null;
                try
                {
                    dataSourceNames = GetSqlDataSourceNamesFromLocalNetwork();
                }
                finally
                {
                    // Skips the UI update once the form has been disposed.
                    if (!IsDisposed)
                    {
                        // Control properties must be set on the UI thread, so the result is
                        // marshalled back with BeginInvoke.
                        this.BeginInvoke(() =>
                        {
                            comboBoxServerName.DataSource = dataSourceNames ?? new List<string>();
                            buttonRefresh.Text = refreshAvailableButtonText;
                            buttonRefresh.Enabled = true;
                            comboBoxServerName.Enabled = true;

                            // Cleared last, inside the UI callback, so a second refresh cannot
                            // start before this one has been applied.
                            isLookingForServerNames = false;
                        });
                    }
                }
            });
        }

        private void ButtonAdvanced_Click(object sender, EventArgs e)
        {
            // The Advanced dialog gets the builder string without the unsupported keywords, so
            // they are captured here and added to its result. Assigning through the setter then
            // refreshes every control.
            var tempUnsupportedKeywords = unsupportedKeywords;
            using (var advancedDialog = new StiAdvancedPropertiesForm
            {
                ConnectionString = connectionStringBuilder.ConnectionString
            })
            {
                advancedDialog.ShowDialog();
                if (advancedDialog.DialogResult == DialogResult.OK)
                    ConnectionString = StiSqlConnectionStringParseHelper.AppendKeywords(advancedDialog.ConnectionString, tempUnsupportedKeywords);
            }
        }
        #endregion

        #region Event Handlers
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void This_OKClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshSqlServerNameList();
        }
        /// <summary>
        /// DataSource is null only until the first enumeration has been applied, so only the first
        /// drop-down starts a search on its own; later searches need the Refresh button.
        /// </summary>
        private void ComboBoxServerName_DropDown(object sender, EventArgs e)
        {
            if (comboBoxServerName.DataSource == null)
                RefreshSqlServerNameList();
        }

        /// <summary>
        /// The database group is enabled only while a server name is entered. The builder's
        /// DataSource changes only for non-empty text, so clearing the box keeps the previous
        /// value.
        /// </summary>
        private void ComboBoxServerName_TextChanged(object sender, EventArgs e)
        {
            if (lockChange)
                return;

            var serverNameNotEmpty = false;
            if (comboBoxServerName.Text.Length > 0)
                serverNameNotEmpty = true;

            this.groupBoxConnectToDatabaseName.Enabled = serverNameNotEmpty;
            this.radioButtonSelectOrEnterDatabaseName.Enabled = serverNameNotEmpty;
            this.radioButtonAttachDatabaseFile.Enabled = serverNameNotEmpty;
            this.comboBoxDatabaseName.Enabled = serverNameNotEmpty;

            if (serverNameNotEmpty)
                connectionStringBuilder.DataSource = this.comboBoxServerName.Text;

            if (this.radioButtonUseWindowsAuthentication.Checked)
                connectionStringBuilder.IntegratedSecurity = true;
        }

        /// <summary>
        /// Wired only to the SQL Server radio button, but the paired Windows button unchecks it, so
        /// this runs on both switches. Controls are enabled before the lockChange check so they
        /// follow the radios during loading as well.
        /// </summary>
        private void RadioButtonSQLServer_CheckedChanged(object sender, EventArgs e)
        {
            this.labelUserName.Enabled = this.radioButtonUseSQLServerAuthentication.Checked;
            this.labelPassword.Enabled = this.radioButtonUseSQLServerAuthentication.Checked;
            this.textBoxUserName.Enabled = this.radioButtonUseSQLServerAuthentication.Checked;
            this.textBoxPassword.Enabled = this.radioButtonUseSQLServerAuthentication.Checked;
            this.checkBoxSaveMyPassword.Enabled = this.radioButtonUseSQLServerAuthentication.Checked;

            if (lockChange)
                return;

            // Windows authentication clears the stored credentials; switching back copies the text
            // boxes again, since they still hold what was typed.
            if (this.radioButtonUseWindowsAuthentication.Checked)
            {
                connectionStringBuilder.IntegratedSecurity = true;
                connectionStringBuilder.UserID = string.Empty;
                connectionStringBuilder.Password = string.Empty;
            }
            else
            {
                connectionStringBuilder.IntegratedSecurity = false;
                connectionStringBuilder.UserID = this.textBoxUserName.Text;
                connectionStringBuilder.Password = this.textBoxPassword.Text;
            }

            if (this.radioButtonUseWindowsAuthentication.Checked)
                connectionStringBuilder.IntegratedSecurity = true;
        }

        private void TextBoxUserName_TextChanged(object sender, EventArgs e)
        {
            if (lockChange)
                return;

            connectionStringBuilder.UserID = this.textBoxUserName.Text;
        }

        private void TextBoxPassword_TextChanged(object sender, EventArgs e)
        {
            if (lockChange)
                return;

            connectionStringBuilder.Password = this.textBoxPassword.Text;
        }

        /// <summary>
        /// Not muted by lockChange, so during loading it writes the loaded value back unchanged.
        /// </summary>
        private void CheckBoxSaveMyPasword_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxSaveMyPassword.Checked)
                connectionStringBuilder.PersistSecurityInfo = true;
            else
                connectionStringBuilder.PersistSecurityInfo = false;
        }

        /// <summary>
        /// Uses the full ConnectionString, unsupported keywords included, and connects on the UI
        /// thread, so the drop-down waits until the query finishes or fails.
        /// </summary>
        private void ComboBoxDatabaseName_DropDown(object sender, EventArgs e)
        {
            comboBoxDatabaseName.DataSource = GetListOfDatabaseNames(this.ConnectionString);
        }

        /// <summary>
        /// Not muted by lockChange, which is why ConnectionStringToControl saves and restores
        /// InitialCatalog.
        /// </summary>
        private void ComboBoxDatabaseName_TextChanged(object sender, EventArgs e)
        {
            connectionStringBuilder.InitialCatalog = comboBoxDatabaseName.Text;
        }

        /// <summary>
        /// Wired only to the attach radio button, whose checked state flips with the paired name
        /// button, so one handler sets up both modes.
        /// </summary>
        private void RadioButtonDatabaseFile_CheckedChanged(object sender, EventArgs e)
        {
            this.labelLogicalName.Enabled = this.radioButtonAttachDatabaseFile.Checked;
            this.comboBoxDatabaseName.Enabled = !this.radioButtonAttachDatabaseFile.Checked;
            this.textBoxDatabaseFile.Enabled = this.radioButtonAttachDatabaseFile.Checked;
            this.textBoxLogicalName.Enabled = this.radioButtonAttachDatabaseFile.Checked;
            this.buttonBrowseFile.Enabled = this.radioButtonAttachDatabaseFile.Checked;
        }

        private void TextBoxLogicalName_TextChanged(object sender, EventArgs e)
        {
            connectionStringBuilder.InitialCatalog = textBoxLogicalName.Text;
        }

        /// <summary>
        /// An empty box also clears AttachDBFilename, which is how loading a string in name mode
        /// removes a previous file.
        /// </summary>
        private void TextBoxDatabaseFile_TextChanged(object sender, EventArgs e)
        {
            connectionStringBuilder.AttachDBFilename = textBoxDatabaseFile.Text;
        }

        private void ButtonBrowseFile_Click(object sender, EventArgs e)
        {
            this.openFileDialog.ShowDialog();
        }

        /// <summary>
        /// FileOk is raised only when the user confirms a file, and the path then reaches the
        /// builder through TextBoxDatabaseFile_TextChanged.
        /// </summary>
        private void OpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.textBoxDatabaseFile.Text = this.openFileDialog.FileName;
        }
        #endregion

        #region Constructor
        public StiSqlConnectionStringForm()
        {
            this.DoubleBuffered = true;
            Application.EnableVisualStyles();
            this.InitializeComponent();

            this.ShowIcon = false;
            this.buttonRefresh.Text = this.refreshAvailableButtonText;
            // Matches the designer, where Windows authentication starts checked, so a new form's
            // builder and radio buttons agree before any string is assigned.
            this.connectionStringBuilder.IntegratedSecurity = true;
        }
        #endregion

        #region Windows Form Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.StiComboBox comboBoxServerName;
        private Stimulsoft.Controls.StiButton buttonRefresh;
        private Stimulsoft.Controls.StiTextBox textBoxUserName;
        private Stimulsoft.Controls.StiLabel labelUserName;
        private Stimulsoft.Controls.StiTextBox textBoxPassword;
        private Stimulsoft.Controls.StiLabel labelPassword;
        private Stimulsoft.Controls.StiButton buttonBrowseFile;
        private Stimulsoft.Controls.StiTextBox textBoxDatabaseFile;
        private Stimulsoft.Controls.StiComboBox comboBoxDatabaseName;
        private Stimulsoft.Controls.StiTextBox textBoxLogicalName;
        private Stimulsoft.Controls.StiLabel labelLogicalName;
        private Stimulsoft.Controls.StiButton buttonAdvanced;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonOK;
        private OpenFileDialog openFileDialog;
        private StiButtonPanel glButtons;
        private StiGroupBox groupBoxLogOnToTheServer;
        private StiGroupBox groupBoxConnectToDatabaseName;
        private StiCheckBox checkBoxSaveMyPassword;
        private StiRadioButton radioButtonUseSQLServerAuthentication;
        private StiRadioButton radioButtonUseWindowsAuthentication;
        private StiRadioButton radioButtonAttachDatabaseFile;
        private StiRadioButton radioButtonSelectOrEnterDatabaseName;
        private Stimulsoft.Controls.StiLabel labelServerName;
        private StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiLabel labelFileName;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxServerName = new Stimulsoft.Controls.StiComboBox();
            this.buttonRefresh = new Stimulsoft.Controls.StiButton();
            this.labelServerName = new Stimulsoft.Controls.StiLabel();
            this.groupBoxLogOnToTheServer = new Stimulsoft.Controls.StiGroupBox();
            this.checkBoxSaveMyPassword = new Stimulsoft.Controls.StiCheckBox();
            this.textBoxUserName = new Stimulsoft.Controls.StiTextBox();
            this.labelPassword = new Stimulsoft.Controls.StiLabel();
            this.labelUserName = new Stimulsoft.Controls.StiLabel();
            this.textBoxPassword = new Stimulsoft.Controls.StiTextBox();
            this.radioButtonUseSQLServerAuthentication = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonUseWindowsAuthentication = new Stimulsoft.Controls.StiRadioButton();
            this.groupBoxConnectToDatabaseName = new Stimulsoft.Controls.StiGroupBox();
            this.labelFileName = new Stimulsoft.Controls.StiLabel();
            this.textBoxLogicalName = new Stimulsoft.Controls.StiTextBox();
            this.labelLogicalName = new Stimulsoft.Controls.StiLabel();
            this.buttonBrowseFile = new Stimulsoft.Controls.StiButton();
            this.textBoxDatabaseFile = new Stimulsoft.Controls.StiTextBox();
            this.radioButtonAttachDatabaseFile = new Stimulsoft.Controls.StiRadioButton();
            this.comboBoxDatabaseName = new Stimulsoft.Controls.StiComboBox();
            this.radioButtonSelectOrEnterDatabaseName = new Stimulsoft.Controls.StiRadioButton();
            this.buttonAdvanced = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonOK = new Stimulsoft.Controls.StiButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.groupBoxLogOnToTheServer.SuspendLayout();
            this.groupBoxConnectToDatabaseName.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxServerName
            // 
            this.comboBoxServerName.Location = new System.Drawing.Point(12, 33);
            this.comboBoxServerName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(262, 24);
            this.comboBoxServerName.TabIndex = 0;
            this.comboBoxServerName.DropDown += new System.EventHandler(this.ComboBoxServerName_DropDown);
            this.comboBoxServerName.TextChanged += new System.EventHandler(this.ComboBoxServerName_TextChanged);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.FixedHeight = true;
            this.buttonRefresh.Location = new System.Drawing.Point(282, 32);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(74, 26);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.ButtonRefresh_Click);
            // 
            // labelServerName
            // 
            this.labelServerName.AutoSize = true;
            this.labelServerName.Location = new System.Drawing.Point(12, 12);
            this.labelServerName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(69, 13);
            this.labelServerName.TabIndex = 0;
            this.labelServerName.Text = "Server Name";
            this.labelServerName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // groupBoxLogOnToTheServer
            // 
            this.groupBoxLogOnToTheServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxLogOnToTheServer.Controls.Add(this.checkBoxSaveMyPassword);
            this.groupBoxLogOnToTheServer.Controls.Add(this.textBoxUserName);
            this.groupBoxLogOnToTheServer.Controls.Add(this.labelPassword);
            this.groupBoxLogOnToTheServer.Controls.Add(this.labelUserName);
            this.groupBoxLogOnToTheServer.Controls.Add(this.textBoxPassword);
            this.groupBoxLogOnToTheServer.Controls.Add(this.radioButtonUseSQLServerAuthentication);
            this.groupBoxLogOnToTheServer.Controls.Add(this.radioButtonUseWindowsAuthentication);
            this.groupBoxLogOnToTheServer.Location = new System.Drawing.Point(12, 65);
            this.groupBoxLogOnToTheServer.Name = "groupBoxLogOnToTheServer";
            this.groupBoxLogOnToTheServer.Size = new System.Drawing.Size(344, 192);
            this.groupBoxLogOnToTheServer.TabIndex = 2;
            this.groupBoxLogOnToTheServer.TabStop = false;
            this.groupBoxLogOnToTheServer.Text = "Log on to the server";
            // 
            // checkBoxSaveMyPassword
            // 
            this.checkBoxSaveMyPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSaveMyPassword.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxSaveMyPassword.Enabled = false;
            this.checkBoxSaveMyPassword.Location = new System.Drawing.Point(100, 156);
            this.checkBoxSaveMyPassword.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBoxSaveMyPassword.Name = "checkBoxSaveMyPassword";
            this.checkBoxSaveMyPassword.Size = new System.Drawing.Size(232, 24);
            this.checkBoxSaveMyPassword.TabIndex = 4;
            this.checkBoxSaveMyPassword.Text = "Save my password";
            this.checkBoxSaveMyPassword.CheckedChanged += new System.EventHandler(this.CheckBoxSaveMyPasword_CheckedChanged);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserName.Enabled = false;
            this.textBoxUserName.Location = new System.Drawing.Point(100, 89);
            this.textBoxUserName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(232, 24);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.TextBoxUserName_TextChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 125);
            this.labelPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(79, 20);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(12, 92);
            this.labelUserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(84, 20);
            this.labelUserName.TabIndex = 2;
            this.labelUserName.Text = "User Name";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Enabled = false;
            this.textBoxPassword.Location = new System.Drawing.Point(100, 123);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(232, 24);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.TextBoxPassword_TextChanged);
            // 
            // radioButtonUseSQLServerAuthentication
            // 
            this.radioButtonUseSQLServerAuthentication.Location = new System.Drawing.Point(12, 56);
            this.radioButtonUseSQLServerAuthentication.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioButtonUseSQLServerAuthentication.Name = "radioButtonUseSQLServerAuthentication";
            this.radioButtonUseSQLServerAuthentication.Size = new System.Drawing.Size(304, 24);
            this.radioButtonUseSQLServerAuthentication.TabIndex = 1;
            this.radioButtonUseSQLServerAuthentication.Text = "Use SQL Server Authentication";
            this.radioButtonUseSQLServerAuthentication.CheckedChanged += new System.EventHandler(this.RadioButtonSQLServer_CheckedChanged);
            // 
            // radioButtonUseWindowsAuthentication
            // 
            this.radioButtonUseWindowsAuthentication.Checked = true;
            this.radioButtonUseWindowsAuthentication.Location = new System.Drawing.Point(12, 23);
            this.radioButtonUseWindowsAuthentication.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioButtonUseWindowsAuthentication.Name = "radioButtonUseWindowsAuthentication";
            this.radioButtonUseWindowsAuthentication.Size = new System.Drawing.Size(304, 24);
            this.radioButtonUseWindowsAuthentication.TabIndex = 0;
            this.radioButtonUseWindowsAuthentication.TabStop = true;
            this.radioButtonUseWindowsAuthentication.Text = "Use Windows Authentication";
            // 
            // groupBoxConnectToDatabaseName
            // 
            this.groupBoxConnectToDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxConnectToDatabaseName.Controls.Add(this.labelFileName);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.textBoxLogicalName);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.labelLogicalName);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.buttonBrowseFile);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.textBoxDatabaseFile);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.radioButtonAttachDatabaseFile);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.comboBoxDatabaseName);
            this.groupBoxConnectToDatabaseName.Controls.Add(this.radioButtonSelectOrEnterDatabaseName);
            this.groupBoxConnectToDatabaseName.Enabled = false;
            this.groupBoxConnectToDatabaseName.Location = new System.Drawing.Point(12, 266);
            this.groupBoxConnectToDatabaseName.Name = "groupBoxConnectToDatabaseName";
            this.groupBoxConnectToDatabaseName.Size = new System.Drawing.Size(344, 199);
            this.groupBoxConnectToDatabaseName.TabIndex = 3;
            this.groupBoxConnectToDatabaseName.TabStop = false;
            this.groupBoxConnectToDatabaseName.Text = "Connect to a database name";
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(12, 129);
            this.labelFileName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(70, 13);
            this.labelFileName.TabIndex = 7;
            this.labelFileName.Text = "File Name";
            // 
            // textBoxLogicalName
            // 
            this.textBoxLogicalName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLogicalName.Enabled = false;
            this.textBoxLogicalName.Location = new System.Drawing.Point(100, 158);
            this.textBoxLogicalName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxLogicalName.Name = "textBoxLogicalName";
            this.textBoxLogicalName.Size = new System.Drawing.Size(232, 24);
            this.textBoxLogicalName.TabIndex = 5;
            this.textBoxLogicalName.TextChanged += new System.EventHandler(this.TextBoxLogicalName_TextChanged);
            // 
            // labelLogicalName
            // 
            this.labelLogicalName.Location = new System.Drawing.Point(12, 164);
            this.labelLogicalName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLogicalName.Name = "labelLogicalName";
            this.labelLogicalName.Size = new System.Drawing.Size(76, 13);
            this.labelLogicalName.TabIndex = 6;
            this.labelLogicalName.Text = "Logical Name";
            // 
            // buttonBrowseFile
            // 
            this.buttonBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseFile.Enabled = false;
            this.buttonBrowseFile.FixedHeight = true;
            this.buttonBrowseFile.Location = new System.Drawing.Point(268, 122);
            this.buttonBrowseFile.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonBrowseFile.Name = "buttonBrowseFile";
            this.buttonBrowseFile.Size = new System.Drawing.Size(64, 26);
            this.buttonBrowseFile.TabIndex = 4;
            this.buttonBrowseFile.Text = "Browse...";
            this.buttonBrowseFile.UseVisualStyleBackColor = true;
            this.buttonBrowseFile.Click += new System.EventHandler(this.ButtonBrowseFile_Click);
            // 
            // textBoxDatabaseFile
            // 
            this.textBoxDatabaseFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDatabaseFile.Enabled = false;
            this.textBoxDatabaseFile.Location = new System.Drawing.Point(100, 123);
            this.textBoxDatabaseFile.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxDatabaseFile.Name = "textBoxDatabaseFile";
            this.textBoxDatabaseFile.Size = new System.Drawing.Size(160, 24);
            this.textBoxDatabaseFile.TabIndex = 3;
            this.textBoxDatabaseFile.TextChanged += new System.EventHandler(this.TextBoxDatabaseFile_TextChanged);
            // 
            // radioButtonAttachDatabaseFile
            // 
            this.radioButtonAttachDatabaseFile.Enabled = false;
            this.radioButtonAttachDatabaseFile.Location = new System.Drawing.Point(12, 89);
            this.radioButtonAttachDatabaseFile.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioButtonAttachDatabaseFile.Name = "radioButtonAttachDatabaseFile";
            this.radioButtonAttachDatabaseFile.Size = new System.Drawing.Size(145, 24);
            this.radioButtonAttachDatabaseFile.TabIndex = 2;
            this.radioButtonAttachDatabaseFile.TabStop = true;
            this.radioButtonAttachDatabaseFile.Text = "Attach a Database File";
            this.radioButtonAttachDatabaseFile.CheckedChanged += new System.EventHandler(this.RadioButtonDatabaseFile_CheckedChanged);
            // 
            // comboBoxDatabaseName
            // 
            this.comboBoxDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDatabaseName.Enabled = false;
            this.comboBoxDatabaseName.Location = new System.Drawing.Point(100, 56);
            this.comboBoxDatabaseName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxDatabaseName.Name = "comboBoxDatabaseName";
            this.comboBoxDatabaseName.Size = new System.Drawing.Size(232, 24);
            this.comboBoxDatabaseName.TabIndex = 1;
            this.comboBoxDatabaseName.DropDown += new System.EventHandler(this.ComboBoxDatabaseName_DropDown);
            this.comboBoxDatabaseName.TextChanged += new System.EventHandler(this.ComboBoxDatabaseName_TextChanged);
            // 
            // radioButtonSelectOrEnterDatabaseName
            // 
            this.radioButtonSelectOrEnterDatabaseName.Checked = true;
            this.radioButtonSelectOrEnterDatabaseName.Enabled = false;
            this.radioButtonSelectOrEnterDatabaseName.Location = new System.Drawing.Point(12, 23);
            this.radioButtonSelectOrEnterDatabaseName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioButtonSelectOrEnterDatabaseName.Name = "radioButtonSelectOrEnterDatabaseName";
            this.radioButtonSelectOrEnterDatabaseName.Size = new System.Drawing.Size(193, 24);
            this.radioButtonSelectOrEnterDatabaseName.TabIndex = 0;
            this.radioButtonSelectOrEnterDatabaseName.TabStop = true;
            this.radioButtonSelectOrEnterDatabaseName.Text = "Select or Enter a Database Name";
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.AutoWidth = true;
            this.buttonAdvanced.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAdvanced.Location = new System.Drawing.Point(12, 12);
            this.buttonAdvanced.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(80, 26);
            this.buttonAdvanced.TabIndex = 0;
            this.buttonAdvanced.Text = "Advanced";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.ButtonAdvanced_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(281, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.Location = new System.Drawing.Point(198, 12);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 26);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.This_OKClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Microsoft SQL Server Databases (*.mdf)|*.mdf|All files (*.*)|*.*";
            this.openFileDialog.Title = "Select SQL Server Database File";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.OpenFileDialog_FileOk);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOK);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Controls.Add(this.buttonAdvanced);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 477);
            this.glButtons.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(368, 50);
            this.glButtons.TabIndex = 4;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(273, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 13;
            // 
            // StiSqlConnectionStringForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(368, 527);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.groupBoxConnectToDatabaseName);
            this.Controls.Add(this.groupBoxLogOnToTheServer);
            this.Controls.Add(this.labelServerName);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.comboBoxServerName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSqlConnectionStringForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQL Connection";
            this.groupBoxLogOnToTheServer.ResumeLayout(false);
            this.groupBoxConnectToDatabaseName.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
