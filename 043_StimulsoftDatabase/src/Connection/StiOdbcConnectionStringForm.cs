/*
 * A modal dialog that produces an ODBC connection string either from a data source name picked in
 * a combo box or from a string typed or built with the ODBC driver manager's own connect dialog.
 * The DSN list comes from odbc32.dll through P/Invoke, loaded on the first drop-down or on
 * Refresh, and picking a name writes "dsn=<name>" into the text box. Build opens the driver
 * manager's connect dialog and copies the completed string into that same text box. Only OK copies
 * the text box into the field that ConnectionString returns, so callers read it after ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Database.Connection
{
	#region StiOdbcConnectionStringForm
	public class StiOdbcConnectionStringForm : StiForm
    {
        #region Fields
        private StiButton buttonOK;
        private StiButton buttonCancel;
        private StiTextBox textBoxConnectionString;
        private StiButton buttonRefresh;
        private StiButton buttonBuild;
        private StiComboBox comboBoxDataSourceName;
        private StiRadioButton radioButtonDataSourceName;
        private Container components = null;
        private StiRadioButton radioButtonConnectionString;
        /// <summary>
        /// Text saved by OK; the constructor sets it to "" so ConnectionString can still be read
        /// after Cancel and yields an empty string.
        /// </summary>
        private string connectionString;

        private const UInt16 SQL_HANDLE_ENV = 1;
        private const Int16 SQL_SUCCESS = 0;
        private const Int16 SQL_SUCCESS_WITH_INFO = 1;
        private const Int16 SQL_NO_DATA = 100;

        private const int SQL_ATTR_ODBC_VERSION = 200;
        private const int SQL_OV_ODBC3 = 3;
        private const Int16 SQL_FETCH_NEXT = 1;
        private const Int16 SQL_FETCH_FIRST = 2;
        private StiButtonPanel glButtons;
        private StiLabel label1;
        private StiToolButton separatorButtons;
        /// <summary>
        /// Character capacity of the DSN name buffer passed to SQLDataSources; the description
        /// buffer uses 128.
        /// </summary>
        private const int MAX_DSN_LENGTH = 32;
        #endregion Fields

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ConnectionString
        {
            // Returns the value saved by OK, not the live text box contents.
            get
            {
                return this.connectionString.ToString();
            }
            set
            {
                // An empty value leaves the dialog in its default DSN mode; any other value is
                // shown in the text box and selects the connection-string option.
                if (value != String.Empty)
                {
                    this.textBoxConnectionString.Text = value;
                    this.radioButtonConnectionString.Checked = true;
                }
            }
        }
        #endregion

        #region Methods

        #region ODBC API Stubs

        /// <summary>
        /// Overload with 16-bit lengths and an IntPtr handle, used by GetOdbcDataSources when
        /// pointers are 4 bytes.
        /// </summary>
        [DllImport("odbc32.dll", EntryPoint = "SQLDataSources", CharSet = CharSet.Ansi)]
        private static extern Int16 SQLDataSources(
            IntPtr EnvironmentHandle,
            Int16 Direction,
            StringBuilder ServerName,
            Int16 BufferLength1,
            ref Int16 NameLength1Ptr,
            StringBuilder Description,
            Int16 BufferLength2,
            ref Int16 NameLength2Ptr);

        /// <summary>
        /// Same entry point declared with long parameters; only the branch for pointers wider than
        /// 4 bytes uses it, together with the ref long SQLAllocEnv overload.
        /// </summary>
        [DllImport("odbc32.dll", EntryPoint = "SQLDataSources", CharSet = CharSet.Ansi)]
        private static extern int SQLDataSources(
			long EnvHandle,
			long Direction,
			StringBuilder ServerName,
			long ServerNameBufferLenIn,
			ref long ServerNameBufferLenOut,
			StringBuilder Driver,
			long DriverBufferLenIn,
			ref long DriverBufferLenOut);

        [DllImport("odbc32.dll", CharSet = CharSet.Unicode)]
        private static extern short SQLAllocHandle(
           UInt16 HandleType,
           Int32 InputHandle,
           out IntPtr OutputHandle);

        [DllImport("odbc32.dll", SetLastError = true)]
        private static extern short SQLSetEnvAttr(
           IntPtr envHandle,
           UInt16 attribute,
           IntPtr attrValue,
           Int32 stringLength);

        [DllImport("odbc32.dll", CharSet = CharSet.Unicode)]
        private static extern short SQLFreeHandle(
           UInt16 HandleType,
           IntPtr InputHandle);

        /// <summary>
        /// Writes the completed connection string into szConnStrOut and its length into
        /// pcbConnStrOut; hwnd is the owner window for any dialog the driver manager shows.
        /// </summary>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        internal static extern short SQLDriverConnect(
            IntPtr hdbc,
            IntPtr hwnd,
            string szConnStrIn,
            short cbConnStrIn,
            StringBuilder szConnStrOut,
            short cbConnStrOutMax,
            out short pcbConnStrOut,
            ushort fDriverCompletion);

        /// <summary>
        /// Used by GetConnectionString; the handle it returns is released by SQLFreeEnv.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern Int16 SQLAllocEnv(out IntPtr EnvironmentHandle);

        [DllImport("odbc32.dll", EntryPoint = "SQLAllocEnv")]
        private static extern short SQLAllocEnv(ref long EnvHandle);

        [DllImport("odbc32.dll")]
        private static extern Int16 SQLAllocConnect(
            IntPtr EnvironmentHandle,
            out IntPtr ConnectionHandle);

        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 SQLDisconnect(IntPtr ConnectionHandle);

        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int16 SQLFreeConnect(IntPtr ConnectionHandle);

        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int16 SQLFreeEnv(IntPtr EnvironmentHandle);
        #endregion

        /// <summary>
        /// True for return codes 0 and 1 only, because clearing bit 0 must leave zero: for rc = 1,
        /// 1 &amp; ~1 = 0 gives true; for SQL_NO_DATA, 100 &amp; ~1 = 100 gives false; -1 also
        /// leaves a nonzero value.
        /// </summary>
        internal static bool SQL_SUCCEEDED(Int16 rc)
        {
            return ((rc & (~1)) == 0);
        }

        /// <summary>
        /// Returns the sorted names of the data sources the driver manager reports and drops their
        /// descriptions. IntPtr.Size picks the branch, so a 32-bit process takes the handle-based
        /// path and any other process the long-based one.
        /// </summary>
        private ArrayList GetOdbcDataSources()
        {
            ArrayList arrayList = new ArrayList();
            StringBuilder serverName = new StringBuilder(MAX_DSN_LENGTH);
            StringBuilder description = new StringBuilder(128);
            IntPtr EnvironmentHandle = IntPtr.Zero;
            Int16 result = 0;

            if (IntPtr.Size == 4)
            {
                Int16 len1 = 0;
                Int16 len2 = 0;

                try
                {
                    // The environment must exist and be set to ODBC 3 before SQLDataSources is
                    // called; each failure throws, and the finally block still frees a handle that
                    // was allocated.
                    result = SQLAllocHandle(
                        (UInt16)SQL_HANDLE_ENV,
                        0,
                        out EnvironmentHandle);
                    if (result != SQL_SUCCESS && result != SQL_SUCCESS_WITH_INFO)
                    {
                        throw new Exception("Could not allocate ODBC Environment handle");
                    }

                    result = SQLSetEnvAttr(
                        EnvironmentHandle,
                        (UInt16)SQL_ATTR_ODBC_VERSION,
                        (IntPtr)SQL_OV_ODBC3,
                        0);
                    if (result != SQL_SUCCESS && result != SQL_SUCCESS_WITH_INFO)
                    {
                        throw new Exception("Could not setup ODBC Environment handle");
                    }

                    // SQL_FETCH_FIRST starts the enumeration; SQL_NO_DATA here means there are no
                    // data sources and leaves the list empty without throwing.
                    result = SQLDataSources(
                            EnvironmentHandle,
                            SQL_FETCH_FIRST,
                            serverName,
                            (short)serverName.Capacity,
                            ref len1,
                            description,
                            (short)description.Capacity,
                            ref len2);
                    if (result != SQL_SUCCESS && result != SQL_SUCCESS_WITH_INFO && result != SQL_NO_DATA)
                    {
                        throw new Exception("Error getting ODBC Data Sources");
                    }

                    // Each pass stores the name already fetched and then asks for the next one;
                    // with sources A and B, FIRST returns A, NEXT returns B, and the next NEXT
                    // returns 100, which ends the loop.
                    while (result == SQL_SUCCESS || result == SQL_SUCCESS_WITH_INFO)
                    {
                        arrayList.Add(serverName.ToString());
                        result = SQLDataSources(
                            EnvironmentHandle,
                            SQL_FETCH_NEXT,
                            serverName,
                            (short)serverName.Capacity,
                            ref len1,
                            description,
                            (short)description.Capacity,
                            ref len2);
                        if (result != SQL_SUCCESS && result != SQL_SUCCESS_WITH_INFO && result != SQL_NO_DATA)
                        {
                            throw new Exception("Error getting ODBC Data Sources");
                        }
                    }
                }
                finally
                {
                    // Runs whether enumeration finished or threw; a failure to free the handle
                    // throws from here.
                    if (EnvironmentHandle != IntPtr.Zero)
                    {
                        result = SQLFreeHandle((UInt16)SQL_HANDLE_ENV, EnvironmentHandle);
                        if (result != SQL_SUCCESS && result != SQL_SUCCESS_WITH_INFO)
                        {
                            throw new Exception("Could not free ODBC Environment handle");
                        }
                    }
                }
            }
            else
            {
                long EnvHandle = 0L;
                // A return of -1 skips enumeration and yields an empty list.
                if (SQLAllocEnv(ref EnvHandle) != -1)
                {
                    long SQL_RET;
                    long ServerNameBufferLenOut = 0L;
                    long DriverBufferLenOut = 0L;
                    SQL_RET = SQLDataSources(EnvHandle, SQL_FETCH_FIRST, serverName,
                        serverName.Capacity, ref ServerNameBufferLenOut, description,
                        description.Capacity, ref DriverBufferLenOut);

                    // Only SQL_SUCCESS continues here, so SQL_SUCCESS_WITH_INFO or SQL_NO_DATA
                    // ends the list.
                    while (SQL_RET == SQL_SUCCESS)
                    {
                        arrayList.Add(serverName.ToString());
                        SQL_RET = SQLDataSources(EnvHandle, SQL_FETCH_NEXT, serverName,
                            serverName.Capacity, ref ServerNameBufferLenOut, description,
                            description.Capacity, ref DriverBufferLenOut);
                    }
                }
            }
            // ArrayList.Sort uses the default comparer, so the combo box lists names in
            // culture-sensitive string order.
            arrayList.Sort();
            return arrayList;
        }

        /// <summary>
        /// Opens the driver manager's connect dialog with an empty input string, owned by this
        /// form, and returns the completed connection string, or "" when nothing was written back.
        /// The connection is dropped right away, and only the string is kept.
        /// </summary>
        private string GetConnectionString()
        {
            string connString = "";
            IntPtr EnvironmentHandle = IntPtr.Zero;
            IntPtr ConnectionHandle = IntPtr.Zero;
            Int16 result = 0;
            try
            {
                SQL_SUCCEEDED(SQLAllocEnv(out EnvironmentHandle));
                SQL_SUCCEEDED(SQLAllocConnect(EnvironmentHandle, out ConnectionHandle));
                string inputStr = "";

                // The 1024 passed to SQLDriverConnect matches this capacity and is the buffer size
                // the driver writes up to.
                StringBuilder outputBuilder = new StringBuilder(1024);
                short outlength = 0;

                result = SQLDriverConnect(ConnectionHandle, this.Handle, inputStr,
                    (short)inputStr.Length, outputBuilder, 1024, out outlength, 2);

                // SQL_NO_DATA means the user cancelled, so only a real failure retries with the
                // parent form as owner; a form without a parent skips the retry.
                if (!SQL_SUCCEEDED(result) && result != SQL_NO_DATA && this.ParentForm != null)
                {
                    // Try one more time with the parent window handle
                    result = SQLDriverConnect(ConnectionHandle, this.ParentForm.Handle, null, 0,
                        outputBuilder, 1024, out outlength, 2);
                }

                SQLDisconnect(ConnectionHandle);
                // outlength stays 0 when the dialog produced no string, so the caller gets "" and
                // leaves the text box unchanged.
                if (outlength > 0)
                    connString = outputBuilder.ToString();
            }
            finally
            {
                // The connection handle is freed before the environment it was allocated from, as
                // ODBC requires.
                if (ConnectionHandle != IntPtr.Zero)
                    SQLFreeConnect(ConnectionHandle);

                if (EnvironmentHandle != IntPtr.Zero)
                    SQLFreeEnv(EnvironmentHandle);
            }
            return connString;
        }
        #endregion

        #region Methods.Form
        public StiOdbcConnectionStringForm()
        {
            this.DoubleBuffered = true;
            Application.EnableVisualStyles();
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            this.connectionString = "";
            this.ShowIcon = false;
        }

        protected override void Dispose(bool disposing)
        {	
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// The DSN radio button starts checked while the text box and Build start disabled, which
		/// matches the state radioButtonDataSourceName_CheckedChanged sets for DSN mode; OK and
		/// Cancel serve as the form's accept and cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
            this.radioButtonConnectionString = new StiRadioButton();
            this.radioButtonDataSourceName = new StiRadioButton();
            this.comboBoxDataSourceName = new StiComboBox();
            this.buttonBuild = new StiButton();
            this.buttonRefresh = new StiButton();
            this.textBoxConnectionString = new StiTextBox();
            this.buttonOK = new StiButton();
            this.buttonCancel = new StiButton();
            this.glButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.label1 = new StiLabel();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonConnectionString
            // 
            this.radioButtonConnectionString.Location = new System.Drawing.Point(24, 193);
            this.radioButtonConnectionString.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonConnectionString.Name = "radioButtonConnectionString";
            this.radioButtonConnectionString.Size = new System.Drawing.Size(630, 48);
            this.radioButtonConnectionString.TabIndex = 3;
            this.radioButtonConnectionString.Text = "Use Connection String";
            // 
            // radioButtonDataSourceName
            // 
            this.radioButtonDataSourceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonDataSourceName.Checked = true;
            this.radioButtonDataSourceName.Location = new System.Drawing.Point(24, 65);
            this.radioButtonDataSourceName.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonDataSourceName.Name = "radioButtonDataSourceName";
            this.radioButtonDataSourceName.Size = new System.Drawing.Size(616, 48);
            this.radioButtonDataSourceName.TabIndex = 0;
            this.radioButtonDataSourceName.TabStop = true;
            this.radioButtonDataSourceName.Text = "Use User or System Data Source Name";
            this.radioButtonDataSourceName.CheckedChanged += new System.EventHandler(this.radioButtonDataSourceName_CheckedChanged);
            // 
            // comboBoxDataSourceName
            // 
            this.comboBoxDataSourceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDataSourceName.Location = new System.Drawing.Point(68, 129);
            this.comboBoxDataSourceName.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxDataSourceName.Name = "comboBoxDataSourceName";
            this.comboBoxDataSourceName.Size = new System.Drawing.Size(444, 48);
            this.comboBoxDataSourceName.TabIndex = 1;
            this.comboBoxDataSourceName.DropDown += new System.EventHandler(this.comboBoxDataSourceName_DropDown);
            this.comboBoxDataSourceName.TextChanged += new System.EventHandler(this.comboBoxDataSourceName_TextChanged);
            // 
            // buttonBuild
            // 
            this.buttonBuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBuild.Enabled = false;
            this.buttonBuild.FixedHeight = true;
            this.buttonBuild.Location = new System.Drawing.Point(528, 255);
            this.buttonBuild.Margin = new System.Windows.Forms.Padding(4);
            this.buttonBuild.Name = "buttonBuild";
            this.buttonBuild.Size = new System.Drawing.Size(150, 52);
            this.buttonBuild.TabIndex = 5;
            this.buttonBuild.Text = "Build";
            this.buttonBuild.UseVisualStyleBackColor = true;
            this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.FixedHeight = true;
            this.buttonRefresh.Location = new System.Drawing.Point(528, 127);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(4);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(150, 52);
            this.buttonRefresh.TabIndex = 2;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // textBoxConnectionString
            // 
            this.textBoxConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxConnectionString.Enabled = false;
            this.textBoxConnectionString.Location = new System.Drawing.Point(68, 257);
            this.textBoxConnectionString.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxConnectionString.Name = "textBoxConnectionString";
            this.textBoxConnectionString.Size = new System.Drawing.Size(444, 48);
            this.textBoxConnectionString.TabIndex = 4;
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.Location = new System.Drawing.Point(362, 24);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(150, 52);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(528, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOK);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 330);
            this.glButtons.Margin = new System.Windows.Forms.Padding(4);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(702, 100);
            this.glButtons.TabIndex = 6;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(512, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 25);
            this.label1.TabIndex = 2;
            this.label1.Text = "Data Source Specification";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiOdbcConnectionStringForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(702, 430);
            this.Controls.Add(this.radioButtonConnectionString);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButtonDataSourceName);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.comboBoxDataSourceName);
            this.Controls.Add(this.buttonBuild);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.textBoxConnectionString);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(698, 296);
            this.Name = "StiOdbcConnectionStringForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ODBC Connection";
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion 

		#region Handlers
		/// <summary>
		/// DSN mode enables the combo box and Refresh; the other mode enables the text box and
		/// Build.
		/// </summary>
		private void radioButtonDataSourceName_CheckedChanged(object sender, EventArgs e)
		{
            bool dsnChecked = this.radioButtonDataSourceName.Checked;

			this.textBoxConnectionString.Enabled = !dsnChecked;
			this.buttonBuild.Enabled = !dsnChecked;
			this.comboBoxDataSourceName.Enabled = dsnChecked;
			this.buttonRefresh.Enabled = dsnChecked;
		}

		/// <summary>
		/// Reloads the list on every click, picking up data sources added since the first load.
		/// </summary>
		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			this.comboBoxDataSourceName.DataSource = GetOdbcDataSources();
		}

		/// <summary>
		/// Loads the list only when the drop-down opens with no items, so later changes need
		/// Refresh.
		/// </summary>
		private void comboBoxDataSourceName_DropDown(object sender, EventArgs e)
		{
			if (this.comboBoxDataSourceName.Items.Count <= 0)
			{
				this.comboBoxDataSourceName.DataSource = GetOdbcDataSources();
			}
		}

		/// <summary>
		/// An empty result, for example from a cancelled driver dialog, keeps the text box as it
		/// was.
		/// </summary>
		private void buttonBuild_Click(object sender, EventArgs e)
		{
			string connStr = GetConnectionString();

			if (connStr.Length > 0)
			{
				this.textBoxConnectionString.Text = connStr;
			}
		}

        /// <summary>
        /// Leaves the connectionString field untouched, so ConnectionString returns whatever it
        /// held before the dialog opened.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

		/// <summary>
		/// The text box contents become the result whichever mode is selected.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.connectionString = this.textBoxConnectionString.Text;
            this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Keeps the text box in step with the DSN choice, so picking Sales gives "dsn=Sales"; this
		/// overwrites any string typed or built earlier.
		/// </summary>
		private void comboBoxDataSourceName_TextChanged(object sender, System.EventArgs e)
		{
			this.textBoxConnectionString.Text = "dsn=" + this.comboBoxDataSourceName.Text;
		}
		#endregion
    }
	#endregion
}
