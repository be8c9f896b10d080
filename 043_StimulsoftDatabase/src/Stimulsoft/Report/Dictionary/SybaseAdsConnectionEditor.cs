/*
 * A Windows Forms dialog collects an Advantage data path plus an optional user and password, and
 * builds a connection string from them. The path box's button opens a file picker for .add files,
 * and the radio buttons just enable or disable the credential boxes. Test and Ok both rebuild the
 * string through GetConnectionString, which also sets the data-dictionary flag. Callers read
 * ConnectionString and IsDataDict after Ok closes the dialog.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Report.Dictionary
{
    public class SybaseAdsConnectionEditor : StiForm
    {
        private IContainer components;
        private StiLabel labelServerName;
        private StiTextBox tAdsPassword;
        private StiLabel labelName;
        private StiLabel labelPassword;
        private StiTextBox tAdsUser;
        private StiButton bCancel;
        private StiButton bOk;
        private StiButton bTest;
        private StiRadioButton rbFreeTables;
        private StiRadioButton rbDataDictionary;
        private StiEditBox tAdsDataSource;
        private StiButtonPanel glButtons;
        private StiToolButton separatorButtons;

        /// <summary>
        /// Set only by GetConnectionString, from the path's suffix rather than from the radio
        /// buttons.
        /// </summary>
        private bool isDataDict;
        public bool IsDataDict
        {
            get
            {
                return isDataDict;
            }
        }

        /// <summary>
        /// Null until Test or Ok runs, then holds the last string built, even if the test failed.
        /// </summary>
        private string connectionString;
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        public SybaseAdsConnectionEditor()
        {
            this.InitializeComponent();

            this.DoScaling();
        }

        private void DoScaling()
        {
            this.tAdsDataSource.Image = StiReportDesignImages.Actions.FolderOpened(StiImageSize.Small, true);
        }

        private string GetConnectionString()
        {
            string dataSource = this.tAdsDataSource.Text;
            string catalog = "";
            // Reset on each call so that a path no longer ending in .add drops the catalog and
            // credentials.
            this.isDataDict = false;
            //Data dictionary
            if (dataSource.EndsWith(".add", StringComparison.InvariantCultureIgnoreCase))
            {
                // Example: C:\db\sales.add gives catalog "sales.add" and data source "C:\db", so
                // the result is "Data Source=C:\db;User ID=u;password=p;Initial
                // Catalog=sales.add;ServerType=REMOTE|LOCAL;".
                catalog = Path.GetFileName(dataSource);
                dataSource = Path.GetDirectoryName(dataSource);
                this.isDataDict = true;
            }

            connectionString = "Data Source=" + dataSource;
            // Other paths get only Data Source and ServerType, and any user or password typed in
            // is ignored.
            if (this.isDataDict)
            {
                connectionString += ";User ID=" + this.tAdsUser.Text;
                connectionString += ";password=" + this.tAdsPassword.Text;
                connectionString += ";Initial Catalog=" + catalog;
            }
            connectionString += ";ServerType=REMOTE|LOCAL;";
            return connectionString;
        }

        private void bTest_Click(object sender, EventArgs e)
        {
            try
            {
                var connector = StiSybaseAdsConnector.Get(GetConnectionString());
                using (DbConnection connection = connector.CreateConnection())
                {
                    // A failure while building, creating or opening goes to the catch, which logs
                    // and shows the exception and leaves the form open.
                    connector.OpenConnection(connection);
                    StiMessageBox.Show("Test OK!");
                    connector.CloseConnection(connection);
                }
            }
            catch (Exception ex)
            {
                StiLogService.Write(GetType(), ex);
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // bOk has no designer DialogResult, so setting one here closes the modal dialog only
            // after the string is stored.
            GetConnectionString();
            this.DialogResult = DialogResult.OK;
        }

        private void buttonEditFilePath_ButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Advantage Data Dictionaries (*.add)|*.add";
                ofd.RestoreDirectory = true;
                if (ofd.ShowDialog() == DialogResult.OK && ofd.FileName.Length > 0)
                {
                    this.tAdsDataSource.Text = ofd.FileName;
                }
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, and only rbDataDictionary's state is read.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDataDictionary.Checked)
            {
                tAdsUser.Enabled = true;
                tAdsPassword.Enabled = true;
            }
            else
            {
                tAdsUser.Enabled = false;
                tAdsPassword.Enabled = false;
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// rbDataDictionary starts checked, so the user and password boxes start enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelServerName = new StiLabel();
            this.tAdsUser = new StiTextBox();
            this.tAdsPassword = new StiTextBox();
            this.labelName = new StiLabel();
            this.labelPassword = new StiLabel();
            this.bCancel = new StiButton();
            this.bOk = new StiButton();
            this.bTest = new StiButton();
            this.rbFreeTables = new StiRadioButton();
            this.rbDataDictionary = new StiRadioButton();
            this.tAdsDataSource = new StiEditBox();
            this.glButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelServerName
            // 
            this.labelServerName.Location = new System.Drawing.Point(24, 24);
            this.labelServerName.Margin = new Padding(6, 0, 6, 0);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(176, 40);
            this.labelServerName.TabIndex = 6;
            this.labelServerName.Text = "Data Path";
            this.labelServerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tAdsUser
            // 
            this.tAdsUser.Location = new System.Drawing.Point(208, 88);
            this.tAdsUser.Margin = new Padding(6);
            this.tAdsUser.Name = "tAdsUser";
            this.tAdsUser.Size = new System.Drawing.Size(308, 48);
            this.tAdsUser.TabIndex = 1;
            // 
            // tAdsPassword
            // 
            this.tAdsPassword.Location = new System.Drawing.Point(208, 152);
            this.tAdsPassword.Margin = new Padding(6);
            this.tAdsPassword.Name = "tAdsPassword";
            this.tAdsPassword.PasswordChar = '*';
            this.tAdsPassword.Size = new System.Drawing.Size(308, 48);
            this.tAdsPassword.TabIndex = 2;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(26, 88);
            this.labelName.Margin = new Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(148, 40);
            this.labelName.TabIndex = 7;
            this.labelName.Text = "User Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(26, 152);
            this.labelPassword.Margin = new Padding(6, 0, 6, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(174, 40);
            this.labelPassword.TabIndex = 8;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.bCancel.Location = new System.Drawing.Point(622, 24);
            this.bCancel.Margin = new Padding(6);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(150, 52);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            this.bOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.bOk.Location = new System.Drawing.Point(456, 24);
            this.bOk.Margin = new Padding(6);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(150, 52);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "Ok";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bTest
            // 
            this.bTest.AutoWidth = true;
            this.bTest.Dock = System.Windows.Forms.DockStyle.Left;
            this.bTest.Location = new System.Drawing.Point(24, 24);
            this.bTest.Margin = new Padding(6);
            this.bTest.Name = "bTest";
            this.bTest.Size = new System.Drawing.Size(217, 52);
            this.bTest.TabIndex = 0;
            this.bTest.Text = "Test Connection";
            this.bTest.UseVisualStyleBackColor = true;
            this.bTest.Click += new System.EventHandler(this.bTest_Click);
            // 
            // rbFreeTables
            // 
            this.rbFreeTables.AutoWidth = true;
            this.rbFreeTables.Location = new System.Drawing.Point(208, 216);
            this.rbFreeTables.Margin = new Padding(6);
            this.rbFreeTables.Name = "rbFreeTables";
            this.rbFreeTables.Size = new System.Drawing.Size(165, 48);
            this.rbFreeTables.TabIndex = 3;
            this.rbFreeTables.Text = "Free Tables";
            this.rbFreeTables.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // rbDataDictionary
            // 
            this.rbDataDictionary.AutoWidth = true;
            this.rbDataDictionary.Checked = true;
            this.rbDataDictionary.Location = new System.Drawing.Point(208, 280);
            this.rbDataDictionary.Margin = new Padding(6);
            this.rbDataDictionary.Name = "rbDataDictionary";
            this.rbDataDictionary.Size = new System.Drawing.Size(197, 48);
            this.rbDataDictionary.TabIndex = 4;
            this.rbDataDictionary.TabStop = true;
            this.rbDataDictionary.Text = "Data Dictionary";
            this.rbDataDictionary.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // tAdsDataSource
            // 
            this.tAdsDataSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tAdsDataSource.Image = StiReportDesignImages.Actions.FolderOpened(StiImageSize.Small, true);
            this.tAdsDataSource.Location = new System.Drawing.Point(208, 24);
            this.tAdsDataSource.Margin = new Padding(4);
            this.tAdsDataSource.Name = "tAdsDataSource";
            this.tAdsDataSource.Size = new System.Drawing.Size(564, 48);
            this.tAdsDataSource.TabIndex = 0;
            this.tAdsDataSource.ButtonClick += new System.EventHandler(this.buttonEditFilePath_ButtonClick);
            // 
            // glButtons 
            // 
            this.glButtons.Controls.Add(this.bOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.bTest);
            this.glButtons.Controls.Add(this.bCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 347);
            this.glButtons.Margin = new Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(796, 100);
            this.glButtons.TabIndex = 5;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(606, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 13;
            // 
            // SybaseAdsConnectionEditor
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(796, 447);
            this.Controls.Add(this.tAdsUser);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.tAdsPassword);
            this.Controls.Add(this.tAdsDataSource);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.rbDataDictionary);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.rbFreeTables);
            this.Controls.Add(this.labelServerName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SybaseAdsConnectionEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sybase ADS";
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
