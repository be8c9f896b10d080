/*
 * Runs a modal Windows Forms dialog for editing a BigQuery connection: name, alias, project ID,
 * dataset ID and the service account key as JSON text. The constructor stores the report and the
 * connection's original name, then localizes the labels and sets the images. The key can be loaded
 * from a .json file, which also fills a blank project ID from the key's "project_id" field. OK
 * checks the fields in a fixed order and sets DialogResult only when every check passes. The
 * public text boxes and Base64EncodedAuthSecret expose the entered values, the key as Base64 of
 * its UTF-8 bytes.
 */
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dictionary
{
	public class StiBigQueryDatabaseEditForm : StiForm
	{
		#region Methods

		public StiBigQueryDatabaseEditForm(StiReport report, string originalName)
		{
			StiFormExt.InitializeNetCoreFont(this);

			DoubleBuffered = true;

			InitializeComponent();

			// The form designer hosts the form without a report, so all runtime setup is skipped
			// there.
			if (DesignMode) return;

			this.report = report;
			this.originalName = originalName;

			ShowIcon = false;

			if (StiOptions.Appearance.ShowFormsHelp)
			{
				HelpButton = true;
			}

			Localize();
			DoScaling();
		}

        public void Localize()
		{
			labelName.Text = Loc.GetCleaned("Report", "LabelName");
			labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            // These three labels use fixed English text, and that text also appears in the
            // required-field errors raised on OK.
            labelServiceAccountKey.Text = "Service Account Key File";
            labelProjectId.Text = "Project ID";
            labelDatasetId.Text = "Dataset ID";

            btOk.Text = StiLocalization.Get("Buttons", "Ok");
			btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

		}

		private void DoScaling()
		{
            // Replaces the images and the error icon that InitializeComponent assigned with ones
            // taken from the designer's image sets.
            btOpenServiceAccountKeyFile.Image = StiReportDesignImages.Actions.OpenFile();

            errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }
		#endregion

		#region Handlers
		private void TextBoxName_Enter(object sender, System.EventArgs e)
		{
			// Keeps the name as it was on entering the box, so Leave can tell whether the alias
			// still mirrors it.
			oldValue = tbName.Text;
		}

		private void TextBoxName_Leave(object sender, System.EventArgs e)
		{
			// The alias follows the name only if it equalled the old name. For example, name and
			// alias "BigQuery1" renamed to "Sales" gives alias "Sales", but alias "My data" is
			// left alone.
			if (oldValue == tbAlias.Text)
			{
				tbAlias.Text = tbName.Text;
			}
		}

        void ButtonOpenServiceAccountKeyFile_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = "json";
                ofd.Filter = "JSON files|*.json";
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    tbServiceAccountKey.Lines = File.ReadAllLines(ofd.FileName);

                    // A project ID the user typed takes precedence, so it is filled only when
                    // blank or whitespace.
                    if (string.IsNullOrEmpty(tbProjectId.Text?.Trim()))
                    {
                        try
                        {
                            // Only the top-level "project_id" is read; text that is not valid JSON
                            // throws a JsonException, which is swallowed and leaves the project ID
                            // empty.
                            var projectId = JObject.Parse(this.tbServiceAccountKey.Text)["project_id"]?.ToString();
                            if (!string.IsNullOrEmpty(projectId?.Trim()))
                            {
                                this.tbProjectId.Text = projectId ?? this.tbProjectId.Text;
                            }
                        }
                        catch (JsonException) { }
                    }
                }
            }
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
		}

		private void This_OkClick(object sender, System.EventArgs e)
		{
            // Pressing Enter triggers OK through AcceptButton while the name box can still have
            // focus, so the alias sync from Leave is run here first.
            if (tbName.Focused) TextBoxName_Leave(null, null);

            // Checks run as key, project ID, dataset ID, name, then uniqueness; the first failure
            // shows its error, moves focus and keeps the dialog open.
            if (this.tbServiceAccountKey.Text.Trim().Length == 0)
            {
                var errorString = string.Format(StiLocalization.Get("Errors", "FieldRequire"), labelServiceAccountKey.Text);
                errorProvider.SetError(this.tbServiceAccountKey, errorString);
                this.btOpenServiceAccountKeyFile.Focus();
                return;
            }
            if (this.tbProjectId.Text.Trim().Length == 0)
            {
                var errorString = string.Format(StiLocalization.Get("Errors", "FieldRequire"), labelProjectId.Text);
                errorProvider.SetError(this.tbProjectId, errorString);
                this.tbProjectId.Focus();
                return;
            }

            if (this.tbDatasetId.Text.Trim().Length == 0)
            {
                var errorString = string.Format(StiLocalization.Get("Errors", "FieldRequire"), labelDatasetId.Text);
                errorProvider.SetError(this.tbDatasetId, errorString);
                this.tbDatasetId.Focus();
                return;
            }

            if (tbName.Text.Trim().Length == 0)
			{
				errorProvider.SetError(tbName, StiFieldChecker.NameRequire);
				tbName.Focus();
				return;
			}

			// The name is compared with originalName so that an unchanged connection is not
			// reported as a duplicate of itself.
			if ((tbName.Text != originalName) && (StiNameCreation.IsConnectionNameExists(report, tbName.Text)))
			{
				errorProvider.SetError(tbName, StiFieldChecker.NameExists(tbName.Text));
				tbName.Focus();
				return;
			}

			DialogResult = DialogResult.OK;
		}

		private void This_Load(object sender, System.EventArgs e)
		{
			tbName.Focus();
        }

        /// <summary>
        /// Hidden so the form designer never serializes the key into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Base64EncodedAuthSecret
        {
            get
            {
                // Example: key text "{}" gives the UTF-8 bytes 7B 7D, which encode to "e30=".
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(this.tbServiceAccountKey.Text));
            }
            set
            {
                try
                {
                    // A null value is read as empty and clears the key; text that is not valid
                    // Base64 clears it too.
                    var base64EncodedBytes = Convert.FromBase64String(value ?? string.Empty);
                    this.tbServiceAccountKey.Text = Encoding.UTF8.GetString(base64EncodedBytes);
                }
                catch (System.FormatException)
                {
                    this.tbServiceAccountKey.Text = string.Empty;
                }
            }
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the error provider, so disposing it releases the provider as
                // well.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelAlias = new Stimulsoft.Controls.StiLabel();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            this.labelServiceAccountKey = new Stimulsoft.Controls.StiLabel();
            this.labelProjectId = new Stimulsoft.Controls.StiLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.labelDatasetId = new Stimulsoft.Controls.StiLabel();
            this.tbServiceAccountKey = new Stimulsoft.Controls.StiTextBox();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.tbDatasetId = new Stimulsoft.Controls.StiTextBox();
            this.tbProjectId = new Stimulsoft.Controls.StiTextBox();
            this.tbAlias = new Stimulsoft.Controls.StiTextBox();
            this.tbName = new Stimulsoft.Controls.StiTextBox();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btOpenServiceAccountKeyFile = new Stimulsoft.Controls.StiButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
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
            // labelServiceAccountKey
            // 
            this.labelServiceAccountKey.Location = new System.Drawing.Point(24, 280);
            this.labelServiceAccountKey.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelServiceAccountKey.Name = "labelServiceAccountKey";
            this.labelServiceAccountKey.Size = new System.Drawing.Size(268, 46);
            this.labelServiceAccountKey.TabIndex = 8;
            this.labelServiceAccountKey.Text = "Service Account Key";
            this.labelServiceAccountKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelProjectId
            // 
            this.labelProjectId.Location = new System.Drawing.Point(24, 155);
            this.labelProjectId.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelProjectId.Name = "labelProjectId";
            this.labelProjectId.Size = new System.Drawing.Size(268, 38);
            this.labelProjectId.TabIndex = 9;
            this.labelProjectId.Text = "Project ID";
            this.labelProjectId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = ((System.Drawing.Icon)(Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico")));
            // 
            // labelDatasetId
            // 
            this.labelDatasetId.Location = new System.Drawing.Point(24, 219);
            this.labelDatasetId.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelDatasetId.Name = "labelDatasetId";
            this.labelDatasetId.Size = new System.Drawing.Size(268, 38);
            this.labelDatasetId.TabIndex = 13;
            this.labelDatasetId.Text = "Dataset ID";
            this.labelDatasetId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbServiceAccountKey
            // 
            this.tbServiceAccountKey.AcceptsReturn = true;
            this.tbServiceAccountKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tbServiceAccountKey.Location = new System.Drawing.Point(304, 280);
            this.tbServiceAccountKey.Margin = new System.Windows.Forms.Padding(4);
            this.tbServiceAccountKey.Multiline = true;
            this.tbServiceAccountKey.Name = "tbServiceAccountKey";
            this.tbServiceAccountKey.Size = new System.Drawing.Size(872, 373);
            this.tbServiceAccountKey.TabIndex = 4;
            this.tbServiceAccountKey.WordWrap = false;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(922, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(1088, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // tbDatasetId
            // 
            this.tbDatasetId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDatasetId.Location = new System.Drawing.Point(304, 216);
            this.tbDatasetId.Margin = new System.Windows.Forms.Padding(6);
            this.tbDatasetId.Name = "tbDatasetId";
            this.tbDatasetId.Size = new System.Drawing.Size(934, 48);
            this.tbDatasetId.TabIndex = 3;
            // 
            // tbProjectId
            // 
            this.tbProjectId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProjectId.Location = new System.Drawing.Point(304, 152);
            this.tbProjectId.Margin = new System.Windows.Forms.Padding(6);
            this.tbProjectId.Name = "tbProjectId";
            this.tbProjectId.Size = new System.Drawing.Size(934, 48);
            this.tbProjectId.TabIndex = 2;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(304, 88);
            this.tbAlias.Margin = new System.Windows.Forms.Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(632, 48);
            this.tbAlias.TabIndex = 1;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(304, 24);
            this.tbName.Margin = new System.Windows.Forms.Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(632, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new System.EventHandler(this.TextBoxName_Enter);
            this.tbName.Leave += new System.EventHandler(this.TextBoxName_Leave);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 675);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1262, 100);
            this.glButtons.TabIndex = 6;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1072, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btOpenServiceAccountKeyFile
            // 
            this.btOpenServiceAccountKeyFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOpenServiceAccountKeyFile.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.OpenFile();
            this.btOpenServiceAccountKeyFile.Location = new System.Drawing.Point(1186, 280);
            this.btOpenServiceAccountKeyFile.Margin = new System.Windows.Forms.Padding(6);
            this.btOpenServiceAccountKeyFile.Name = "btOpenServiceAccountKeyFile";
            this.btOpenServiceAccountKeyFile.Size = new System.Drawing.Size(52, 52);
            this.btOpenServiceAccountKeyFile.TabIndex = 5;
            this.btOpenServiceAccountKeyFile.UseVisualStyleBackColor = true;
            this.btOpenServiceAccountKeyFile.Click += new System.EventHandler(this.ButtonOpenServiceAccountKeyFile_Click);
            // 
            // StiBigQueryDatabaseEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1262, 775);
            this.Controls.Add(this.btOpenServiceAccountKeyFile);
            this.Controls.Add(this.tbServiceAccountKey);
            this.Controls.Add(this.labelDatasetId);
            this.Controls.Add(this.tbDatasetId);
            this.Controls.Add(this.labelProjectId);
            this.Controls.Add(this.tbProjectId);
            this.Controls.Add(this.labelServiceAccountKey);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiBigQueryDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiBigQueryDatabaseEditForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #region Fields

        /// <summary>
        /// Used only for the connection-name existence check on OK.
        /// </summary>
        private StiReport report;
		private string oldValue;
		private string originalName;
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiButton btCancel;
        private Stimulsoft.Controls.StiLabel labelAlias;
        /// <summary>
        /// The alias, name, project ID and dataset ID boxes are public, but the key box is reached
        /// only through Base64EncodedAuthSecret.
        /// </summary>
        public Stimulsoft.Controls.StiTextBox tbAlias;
        private Stimulsoft.Controls.StiLabel labelName;
        public Stimulsoft.Controls.StiTextBox tbName;
        private Stimulsoft.Controls.StiLabel labelServiceAccountKey;
        private Stimulsoft.Controls.StiLabel labelProjectId;
        public Stimulsoft.Controls.StiTextBox tbProjectId;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Stimulsoft.Controls.StiLabel labelDatasetId;
        public Stimulsoft.Controls.StiTextBox tbDatasetId;
        private Stimulsoft.Controls.StiTextBox tbServiceAccountKey;
        private Stimulsoft.Controls.StiButton btOpenServiceAccountKeyFile;
        private Stimulsoft.Controls.StiToolButton separatorButtons;

        #endregion
    }
}
