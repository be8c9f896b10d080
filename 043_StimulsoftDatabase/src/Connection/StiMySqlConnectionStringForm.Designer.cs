namespace Stimulsoft.Database.Connection
{
    partial class StiMySqlConnectionStringForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonOK = new Stimulsoft.Controls.StiButton();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.labelServer = new Stimulsoft.Controls.StiLabel();
            this.labelPassword = new Stimulsoft.Controls.StiLabel();
            this.labelDatabase = new Stimulsoft.Controls.StiLabel();
            this.labelUserName = new Stimulsoft.Controls.StiLabel();
            this.groupProperties = new Stimulsoft.Controls.StiGroupLine();
            this.textBoxPort = new Stimulsoft.Controls.StiTextBox();
            this.labelPort = new Stimulsoft.Controls.StiLabel();
            this.textBoxUserName = new Stimulsoft.Controls.StiTextBox();
            this.textBoxServer = new Stimulsoft.Controls.StiTextBox();
            this.textBoxDatabase = new Stimulsoft.Controls.StiTextBox();
            this.textBoxPassword = new Stimulsoft.Controls.StiTextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.glButtons.SuspendLayout();
            this.groupProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.ControlTheme = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(281, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.ControlTheme = null;
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.Location = new System.Drawing.Point(198, 12);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 26);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOK);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 185);
            this.glButtons.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(368, 50);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.ControlTheme = null;
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Image = null;
            this.separatorButtons.Location = new System.Drawing.Point(273, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 1;
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(12, 12);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(124, 25);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Server";
            this.labelServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 148);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(124, 25);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(12, 80);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(124, 25);
            this.labelDatabase.TabIndex = 2;
            this.labelDatabase.Text = "Database";
            this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(12, 114);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(124, 25);
            this.labelUserName.TabIndex = 3;
            this.labelUserName.Text = "User Name";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupProperties
            // 
            this.groupProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupProperties.Controls.Add(this.textBoxPort);
            this.groupProperties.Controls.Add(this.labelPort);
            this.groupProperties.Controls.Add(this.labelUserName);
            this.groupProperties.Controls.Add(this.textBoxUserName);
            this.groupProperties.Controls.Add(this.labelDatabase);
            this.groupProperties.Controls.Add(this.labelPassword);
            this.groupProperties.Controls.Add(this.textBoxServer);
            this.groupProperties.Controls.Add(this.labelServer);
            this.groupProperties.Controls.Add(this.textBoxDatabase);
            this.groupProperties.Controls.Add(this.textBoxPassword);
            this.groupProperties.LinePosition = Stimulsoft.Controls.StiLinePosition.Center;
            this.groupProperties.Location = new System.Drawing.Point(0, 0);
            this.groupProperties.Name = "groupProperties";
            this.groupProperties.Size = new System.Drawing.Size(368, 185);
            this.groupProperties.TabIndex = 0;
            this.groupProperties.TabStop = false;
            // 
            // textBoxPort
            // 
            this.textBoxPort.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxPort.ControlTheme = null;
            this.textBoxPort.Location = new System.Drawing.Point(152, 46);
            this.textBoxPort.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.ShowNullState = false;
            this.textBoxPort.Size = new System.Drawing.Size(204, 24);
            this.textBoxPort.TabIndex = 1;
            this.textBoxPort.TextChanged += new System.EventHandler(this.TextBoxPort_TextChanged);
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(12, 46);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(124, 25);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Port";
            this.labelPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxUserName.ControlTheme = null;
            this.textBoxUserName.Location = new System.Drawing.Point(152, 114);
            this.textBoxUserName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.ShowNullState = false;
            this.textBoxUserName.Size = new System.Drawing.Size(204, 24);
            this.textBoxUserName.TabIndex = 3;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.TextBoxUserName_TextChanged);
            // 
            // textBoxServer
            // 
            this.textBoxServer.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxServer.ControlTheme = null;
            this.textBoxServer.Location = new System.Drawing.Point(152, 12);
            this.textBoxServer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.ShowNullState = false;
            this.textBoxServer.Size = new System.Drawing.Size(204, 24);
            this.textBoxServer.TabIndex = 0;
            this.textBoxServer.TextChanged += new System.EventHandler(this.TextBoxServer_TextChanged);
            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxDatabase.ControlTheme = null;
            this.textBoxDatabase.Location = new System.Drawing.Point(152, 80);
            this.textBoxDatabase.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.ShowNullState = false;
            this.textBoxDatabase.Size = new System.Drawing.Size(204, 24);
            this.textBoxDatabase.TabIndex = 2;
            this.textBoxDatabase.TextChanged += new System.EventHandler(this.TextBoxDatabase_TextChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxPassword.ControlTheme = null;
            this.textBoxPassword.Location = new System.Drawing.Point(152, 148);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.ShowNullState = false;
            this.textBoxPassword.Size = new System.Drawing.Size(204, 24);
            this.textBoxPassword.TabIndex = 4;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.TextBoxPassword_TextChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(Stimulsoft.Controls.StiErrorProviderHelper.GetIcon(Stimulsoft.Controls.StiControlImages.SystemParts.Warning(default(Stimulsoft.Base.StiImageSize), true))));
            // 
            // StiMySqlConnectionStringForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(368, 235);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.groupProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiMySqlConnectionStringForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MySQL Connection";
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.groupProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Fields
        private Stimulsoft.Controls.StiButton buttonOK;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiLabel labelUserName;
        private Stimulsoft.Controls.StiLabel labelDatabase;
        private Stimulsoft.Controls.StiLabel labelPassword;
        private Stimulsoft.Controls.StiLabel labelServer;
        private Stimulsoft.Controls.StiGroupLine groupProperties;
        private Stimulsoft.Controls.StiTextBox textBoxUserName;
        private Stimulsoft.Controls.StiTextBox textBoxServer;
        private Stimulsoft.Controls.StiTextBox textBoxDatabase;
        private Stimulsoft.Controls.StiTextBox textBoxPassword;
        private Stimulsoft.Controls.StiTextBox textBoxPort;
        private Stimulsoft.Controls.StiLabel labelPort;
        private System.Windows.Forms.ErrorProvider errorProvider;
        #endregion
    }
}
