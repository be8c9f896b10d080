/*
 * A modal Windows Forms dialog that shows a remote store as a tree and either opens a report from
 * it or saves the current report into it, depending on the StiCloudDialogMode passed to the
 * constructor. Each remote action follows one pattern. DisableActions runs first. A
 * BackgroundWorker then logs in on the shared provider, makes one call and logs out, recording an
 * error message or a login failure in locals. RunWorkerCompleted reports the result on the UI
 * thread and calls EnableActions. After each change the tree is rebuilt by Build, and the
 * selection is restored by ResourceId. Credentials and two toggles are kept in StiSettings: read
 * at construction, written on close.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report;

namespace Stimulsoft.Cloud.GoogleDocs
{
    #region StiCloudDialog
	/// <summary>
	/// Callers set Report before showing the form. Save modes serialise it, and open modes load
	/// downloaded content into it. After DialogResult.OK, Document holds the opened or uploaded
	/// entry, with CollectionEntry set to the folder that was selected at click time.
	/// </summary>
	internal class StiCloudDialogForm : Form
	{
		#region Properties
        /// <summary>
        /// Gets or sets a designed report.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
            }
        }

        /// <summary>
        /// Gets or sets a selected document.
        /// </summary>
        public StiDocumentEntry Document
        {
            get
            {
                return this.document;
            }
            set
            {
                this.document = value;
            }
        }

        /// <summary>
        /// Setting a new value also copies it into the file name box. Re-assigning the same value
        /// leaves the box alone, so text the user typed is kept. The getter returns the last
        /// assigned value, not the box; buttonSave_Click reads the box directly.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                if (this.fileName != value)
                {
                    this.fileName = value;
                    this.textBoxFileName.Text = value;
                }
            }
        }

        /// <summary>
        /// Read live from the text box, so a name completed by buttonLogin_Click, or typed after
        /// construction, is what Login sends.
        /// </summary>
        public string UserName
        {
            get
            {
                return this.textBoxUserName.Text;
            }
        }

        public string Password
        {
            get
            {
                return this.textBoxPassword.Text;
            }
        }

        /// <summary>
        /// Each get and set calls StiSettings.Load first. The value sits in the GoogleDocs section
        /// and passes through StiCryptProvider.Encrypt on the way in and Decrypt on the way out.
        /// When nothing is stored, an empty string is handed to Decrypt. A set saves the settings
        /// immediately.
        /// </summary>
        private string StoredUserName
        {
            get
            {
                Stimulsoft.Report.StiSettings.Load();
                return StiCryptProvider.Decrypt(Stimulsoft.Report.StiSettings.GetStr("GoogleDocs", "UserName", String.Empty));
            }
            set
            {
                Stimulsoft.Report.StiSettings.Load();
                Stimulsoft.Report.StiSettings.Set("GoogleDocs", "UserName", StiCryptProvider.Encrypt(value));
                Stimulsoft.Report.StiSettings.Save();
            }
        }

        /// <summary>
        /// Same storage scheme as StoredUserName, under the Password key of the same section.
        /// </summary>
        private string StoredPassword
        {
            get
            {
                Stimulsoft.Report.StiSettings.Load();
                return StiCryptProvider.Decrypt(Stimulsoft.Report.StiSettings.GetStr("GoogleDocs", "Password", String.Empty));
            }
            set
            {
                Stimulsoft.Report.StiSettings.Load();
                Stimulsoft.Report.StiSettings.Set("GoogleDocs", "Password", StiCryptProvider.Encrypt(value));
                Stimulsoft.Report.StiSettings.Save();
            }
        }
		#endregion

        #region Constructor
        /// <summary>
        /// mode decides which bottom button and which panels are shown, and which entry types Build
        /// keeps in the tree.
        /// </summary>
        public StiCloudDialogForm(StiCloudDialogMode mode)
        {
            this.InitializeComponent();
            // Inside the designer the constructor stops after building controls, so no settings
            // are read and no listing is started.
            if (this.DesignMode) return;

            if (Stimulsoft.Report.StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.dialogMode = mode;

            // Both boxes are prefilled from stored settings. If either is empty, Login skips the
            // provider call. If the provider then reports it is not logged in, the first Build
            // treats that as a login failure and opens the account panel.
            this.textBoxUserName.Text = this.StoredUserName;
            this.textBoxPassword.Text = this.StoredPassword;
            this.Icon = Stimulsoft.Report.StiAppIcons.GetDesignerIcon();

            this.provider = new StiGoogleDocsProvider();
            // Progress is subscribed only while the window handle exists, because
            // provider_Progress posts through BeginInvoke, which needs a handle. The subscription
            // is removed again when the handle is destroyed.
            this.HandleCreated += (a, b) => { this.provider.Progress += this.provider_Progress; };
            this.HandleDestroyed += (a, b) => { this.provider.Progress -= this.provider_Progress; };


            this.Localize();

            // lockBuild suppresses Build while the toggles are restored. Setting
            // buttonShowAllFiles.Checked raises CheckedChanged, which would otherwise start a
            // listing before rootNode is created further down.
            this.lockBuild = true;

            Stimulsoft.Report.StiSettings.Load();
            // The keys use the form's Name, set in InitializeComponent. They match what
            // StiCloudDialogForm_FormClosed writes.
            this.buttonShowAllFiles.Checked = Stimulsoft.Report.StiSettings.GetBool(this.Name, "ShowAllFiles", false);
            this.checkBoxSaveAccountSettings.Checked = Stimulsoft.Report.StiSettings.GetBool(this.Name, "SaveAccountSettings", false);

            this.lockBuild = false;

            // The root node carries no StiDocumentEntry in Tag. Because of that, GetFolder treats
            // it as no folder, and CheckStates disables Open and Delete for it. BeforeLabelEdit
            // blocks renaming it because it has no Parent.
            this.rootNode = new TreeNode(Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Root"));
            this.rootNode.ImageKey = this.rootNode.SelectedImageKey = "root";
            this.treeViewFiles.Nodes.Add(this.rootNode);
            // Build(null) lists everything without reselecting anything. It runs asynchronously,
            // so the mode-specific layout below is applied before the listing arrives.
            this.Build(null);

            // Open modes show Open and hide the file name panel; save modes do the reverse. A mode
            // outside these four keeps the InitializeComponent defaults, where both buttons and
            // the panel are visible.
            if (mode == StiCloudDialogMode.OpenReport || mode == StiCloudDialogMode.OpenDocument)
            {
                this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "OpenFile");
                this.buttonOpen.Visible = true;
                this.buttonSave.Visible = false;
                this.panelFileName.Visible = false;
            }
            else if (mode == StiCloudDialogMode.SaveReport || mode == StiCloudDialogMode.SaveDocument)
            {
                this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "SaveFile");
                this.buttonOpen.Visible = false;
                this.buttonSave.Visible = true;
                this.panelFileName.Visible = true;
            }

            this.buttonCancel.Focus();

            // Build has already called DisableActions, so controlsDisabled is true here. This call
            // only applies the visibility switches; Open, Save and Delete are enabled when the
            // listing completes.
            this.CheckStates();
        }
		#endregion

		#region Methods
        private void ThisHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Stimulsoft.Report.Help.StiHelpProvider.ShowHelpViewer("user-manual/reports_designer_google_docs.htm");
        }
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // A non-empty name without an @ gets a fixed mail domain appended, so a bare account
            // name becomes a full address. A name that already contains @ is left as typed.
            if (this.textBoxUserName.Text.Length > 0 && !this.textBoxUserName.Text.Contains("@")) this.textBoxUserName.Text += "@gmail.com";
            // Build() re-lists with the new credentials and tries to keep the current selection.
            // The account panel closes at once and reopens through ShowAccountSettings if the
            // login fails.
            this.Build();
            this.buttonAccountSettings.Checked = false;
        }

        /// <summary>
        /// Runs whichever of Open or Save is both visible and enabled. In each of the four modes
        /// handled by the constructor only one of them is visible.
        /// </summary>
        private void treeViewFiles_DoubleClick(object sender, EventArgs e)
        {
            if (this.buttonOpen.Visible && this.buttonOpen.Enabled) this.buttonOpen_Click(sender, e);
            if (this.buttonSave.Visible && this.buttonSave.Enabled) this.buttonSave_Click(sender, e);
        }

        /// <summary>
        /// Raised by the provider, possibly on the worker thread. BeginInvoke posts RefreshStatus
        /// to the UI thread without waiting. Any exception, for example when the label's handle no
        /// longer exists, is swallowed here rather than passed back into the provider.
        /// </summary>
        private void provider_Progress(object sender, EventArgs e)
        {
            try
            {
                this.labelStatus.BeginInvoke(new MethodInvoker(this.RefreshStatus));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the toolbar toggle in step with the panel. Assigning Checked its current value
        /// raises no CheckedChanged, so this handler and buttonCreateNewCollection_CheckedChanged
        /// do not call each other forever.
        /// </summary>
        private void panelCreateNewFolder_VisibleChanged(object sender, EventArgs e)
        {
            this.buttonCreateNewCollection.Checked = this.panelCreateNewFolder.Visible;
        }

        /// <summary>
        /// A filter change needs a full re-list, because the filter is applied only while nodes are
        /// created in Build(entries, nodes). The selection is kept by ResourceId.
        /// </summary>
        private void buttonShowAllFiles_CheckedChanged(object sender, EventArgs e)
        {
            this.Build();
        }

        /// <summary>
        /// Creates a collection named from the text box under the folder GetFolder finds. When the
        /// root or a top-level file is selected, that folder is null and null is passed to Create.
        /// </summary>
        private void buttonCreateCollection_Click(object sender, EventArgs e)
        {
            this.buttonCreateNewCollection.Checked = false;
            this.DisableActions();
            StiDocumentEntry folderEntry = null;
            // The worker's results live in locals shared with the completion handler. error holds
            // any exception message, and loginFailed is set when the provider is not logged in
            // after Login. The UI is touched only in RunWorkerCompleted, which runs on the UI
            // thread.
            using (var bw = new BackgroundWorker())
            {
                this.labelStatus.Visible = true;
                string error = null;
                bool loginFailed = false;
                // The parent is captured before the worker starts, so the target folder is fixed
                // at click time even if the selection changes meanwhile.
                var parent = this.GetFolder();

                bw.DoWork += (a, b) =>
                {
                    try
                    {
                        // Login and Logout bracket each request, so no session is held between
                        // actions. If the provider call throws, Logout is not reached.
                        this.Login();
                        if (this.provider.IsLogged)
                        {
                            folderEntry = this.provider.Create(parent, this.textBoxCollectionName.Text, true);
                            this.Logout();
                        }
                        else
                        {
                            loginFailed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                    }
                };

                bw.RunWorkerAsync();
                bw.RunWorkerCompleted += (a, b) =>
                {
                    if (error != null) MessageBox.Show(this, error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    this.labelStatus.Visible = false;
                    // On success the tree is rebuilt with the new collection selected. After an
                    // error or a login failure no re-list happens.
                    if (folderEntry != null) this.Build(folderEntry.ResourceId);
                    this.EnableActions();
                    // The timer delays opening the account panel until after EnableActions has
                    // run.
                    if (loginFailed) this.ShowAccountSettings();
                };
            }
        }

        /// <summary>
        /// Opening the panel fills in a localized default name only when the box is empty. It also
        /// closes the account panel, so only one of the two panels is open at a time.
        /// </summary>
        private void buttonCreateNewCollection_CheckedChanged(object sender, EventArgs e)
        {
            this.panelCreateNewFolder.Visible = this.buttonCreateNewCollection.Checked;
            if (this.buttonCreateNewCollection.Checked)
            {
                if (this.textBoxCollectionName.Text.Length == 0) this.textBoxCollectionName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Collection");
                this.textBoxCollectionName.Focus();
                this.buttonAccountSettings.Checked = false;
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The root node has no entry in Tag, so entry is null there and nothing is asked or
            // deleted.
            var entry = this.treeViewFiles.SelectedNode.Tag as StiDocumentEntry;
            if (entry != null &&
                MessageBox.Show(this, string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "questionRemoveItem"), entry.Title), this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The next sibling's ResourceId is remembered, so that after the re-list the
                // selection moves to the item that followed the deleted one. With no entry
                // sibling, selectedID stays null and Build leaves the root selected.
                string selectedID = null;
                if (this.treeViewFiles.SelectedNode.NextNode != null && this.treeViewFiles.SelectedNode.NextNode.Tag is StiDocumentEntry)
                    selectedID = (this.treeViewFiles.SelectedNode.NextNode.Tag as StiDocumentEntry).ResourceId;
                this.DisableActions();
                using (var bw = new BackgroundWorker())
                {
                    this.labelStatus.Visible = true;
                    string error = null;
                    bool loginFailed = false;
                    bw.DoWork += (a, b) =>
                    {
                        try
                        {
                            this.Login();
                            if (this.provider.IsLogged)
                            {
                                this.provider.Delete(entry);
                                this.Logout();
                            }
                            else
                            {
                                loginFailed = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex.Message;
                        }
                    };

                    bw.RunWorkerAsync();
                    bw.RunWorkerCompleted += (a, b) =>
                    {
                        if (error != null)
                        {
                            MessageBox.Show(this, error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        this.labelStatus.Visible = false;
                        // The tree is re-listed even after an error, so it shows what the store
                        // currently holds.
                        this.Build(selectedID);
                        this.EnableActions();
                        if (loginFailed) this.ShowAccountSettings();
                    };
                }
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.Build();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            var entry = this.treeViewFiles.SelectedNode.Tag as StiDocumentEntry;
            // The folder is taken before the download. For a selected file it is the parent
            // collection, and it later becomes Document.CollectionEntry.
            var folderEntry = this.GetFolder();

            bool isEntry = false;
            // isEntry marks an entry that fits neither the mode's type nor the text or generic
            // file types, and such an entry needs confirmation before download. In OpenReport
            // mode, an entry that is none of IsReportTemplate, IsText or IsFile asks first, while
            // a text entry opens without asking.
            if (this.dialogMode == StiCloudDialogMode.OpenReport && !entry.IsReportTemplate && !entry.IsText && !entry.IsFile) isEntry = true;
            if (this.dialogMode == StiCloudDialogMode.OpenDocument && !entry.IsReportDocument && !entry.IsText && !entry.IsFile) isEntry = true;

            if (!isEntry || (isEntry && MessageBox.Show(this,
                string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "questionOpenThisFile"), entry.Title), this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes))
            {
                this.DisableActions();
                string content = null;
                using (var bw = new BackgroundWorker())
                {
                    this.labelStatus.Visible = true;
                    string error = null;
                    bool loginFailed = false;
                    bw.DoWork += (a, b) =>
                    {
                        try
                        {
                            this.Login();
                            if (this.provider.IsLogged)
                            {
                                content = this.provider.Download(entry);
                                this.Logout();
                            }
                            else
                            {
                                loginFailed = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex.Message;
                        }
                    };

                    bw.RunWorkerAsync();
                    bw.RunWorkerCompleted += (a, b) =>
                    {
                        if (error != null)
                        {
                            MessageBox.Show(this, error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            // Content is dropped after an error, so nothing is loaded into Report.
                            content = null;
                        }
                        this.labelStatus.Visible = false;
                        var loadingResult = false;
                        if (content != null) 
                        {
                            // The same loader serves both open modes; it accepts packed or plain
                            // content.
                            loadingResult = this.LoadReportTemplate(content);
                        }

                        this.EnableActions();
                        if (loginFailed) this.ShowAccountSettings();
                        // A failed load that is not due to login picks its message by mode.
                        // OpenReport gets the template wording; any other mode gets the document
                        // wording.
                        if (!loadingResult && !loginFailed)
                        {
                            var message = this.dialogMode == StiCloudDialogMode.OpenReport
                                ? Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "ReportTemplateFormatNotRecognized")
                                : Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "ReportDocumentFormatNotRecognized");

                            MessageBox.Show(this, String.Format(message, entry.Title), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);                            
                        }
                        else if (loadingResult)
                        {
                            // Report has already been replaced by LoadReportTemplate. Setting
                            // DialogResult closes the modal form with OK.
                            this.Document = entry;
                            this.Document.CollectionEntry = folderEntry;
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                    };
                }
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            string fileName = this.textBoxFileName.Text;
            // A null, empty or whitespace-only name falls back to StiCloudDialog.GetFileName for
            // the report and mode.
            if (string.IsNullOrEmpty(fileName) || (fileName.Trim().Length == 0)) fileName = StiCloudDialog.GetFileName(this.report, this.dialogMode);
            // The report is packed to a string on the UI thread before the worker starts. This
            // happens in both save modes.
            var selectedContent = this.report.SavePackedReportToString();
            var selectedEntry = this.treeViewFiles.SelectedNode != null ? this.treeViewFiles.SelectedNode.Tag as StiDocumentEntry : null;
            StiDocumentEntry entryForOverride = null;
            // Overwriting is offered only when a non-collection entry is selected and its Title
            // equals the chosen name exactly (ordinal, case-sensitive). With Sales selected and
            // the name kept as Sales, the user is asked. Typing sales instead leaves
            // entryForOverride null, and null is passed to Upload.
            if (selectedEntry != null && !selectedEntry.IsCollection && selectedEntry.Title == fileName)
            {
                var result = MessageBox.Show(
                    this,
                    string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "questionOverrideItem"), selectedEntry.Title),
                    this.Text,
                    MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    entryForOverride = selectedEntry;
                }
                else
                {
                    // Declining returns before DisableActions, so the form stays fully usable.
                    return;
                }
            }

            this.DisableActions();
            var folderEntry = this.GetFolder();
            using (var bw = new BackgroundWorker())
            {
                this.labelStatus.Visible = true;
                string error = null;
                bool loginFailed = false;
                bw.DoWork += (a, b) =>
                {
                    try
                    {
                        this.Login();
                        if (this.provider.IsLogged)
                        {
                            // Upload's return value replaces selectedEntry, so Document refers to
                            // the entry the provider returned rather than to the tree node's
                            // entry.
                            selectedEntry = this.provider.Upload(entryForOverride, folderEntry, selectedContent, fileName);
                            this.Logout();
                        }
                        else
                        {
                            loginFailed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                    }
                };

                bw.RunWorkerAsync();
                bw.RunWorkerCompleted += (a, b) =>
                {
                    if (error != null)
                    {
                        MessageBox.Show(this, error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                    this.labelStatus.Visible = false;
                    this.EnableActions();
                    if (loginFailed) this.ShowAccountSettings();
                    // Document and DialogResult are set only when there was no error and no login
                    // failure.
                    if (error == null && !loginFailed)
                    {
                        this.Document = selectedEntry;
                        this.Document.CollectionEntry = folderEntry;
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                };
            }
        }

        private void treeViewFiles_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Recomputes Open and Delete enablement for the new selection.
            this.CheckStates();

            if (this.dialogMode == StiCloudDialogMode.SaveDocument || this.dialogMode == StiCloudDialogMode.SaveReport)
            {
                // In save modes a selected file's title is copied into the name box. Saving then
                // matches that title and triggers the overwrite question in buttonSave_Click.
                if (this.treeViewFiles.SelectedNode != null && this.treeViewFiles.SelectedNode.Tag is StiDocumentEntry && !((StiDocumentEntry)this.treeViewFiles.SelectedNode.Tag).IsCollection)
                {
                    this.textBoxFileName.Text = ((StiDocumentEntry)this.treeViewFiles.SelectedNode.Tag).Title;
                }
            }
        }

        private void treeViewFiles_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The root is the only node without a Parent, so it can never be renamed. Every node
            // is blocked while StiCloudDialog.AllowRename is off.
            if (e.Node.Parent == null || !StiCloudDialog.AllowRename) e.CancelEdit = true;
        }

        private void treeViewFiles_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label (edit cancelled) or a blank one is rejected, and the node keeps its old
            // text.
            if (e.Label == null || e.Label.Trim().Length == 0)
            {
                e.CancelEdit = true;
                return;
            }
            var entry = e.Node.Tag as StiDocumentEntry;
            this.DisableActions();
            // The handler returns while the rename is still running. The node already shows the
            // new text, and the tree is not rebuilt afterwards.
            using (var bw = new BackgroundWorker())
            {
                this.labelStatus.Visible = true;
                string error = null;
                bool loginFailed = false;
                bw.DoWork += (a, b) =>
                {
                    try
                    {
                        this.Login();
                        if (this.provider.IsLogged)
                        {
                            this.provider.Rename(entry, e.Label);
                            this.Logout();
                        }
                        else
                        {
                            loginFailed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                        e.CancelEdit = true;
                    }
                };

                bw.RunWorkerAsync();
                bw.RunWorkerCompleted += (a, b) =>
                {
                    if (error != null)
                    {
                        MessageBox.Show(this, error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                    this.labelStatus.Visible = false;
                    this.EnableActions();
                    if (loginFailed) this.ShowAccountSettings();
                };
            }
        }

        private void StiFileOpenForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so these keys reach it before the focused control. F5
            // re-lists, and Escape closes the form.
            if (e.KeyCode == Keys.F5)
            {
                this.buttonRefresh_Click(sender, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonAccountSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Showing the account panel closes the create-collection panel, mirroring
            // buttonCreateNewCollection_CheckedChanged.
            this.panelAccountSettings.Visible = this.buttonAccountSettings.Checked;
            if (this.buttonAccountSettings.Checked)
            {
                this.textBoxUserName.Focus();
                this.buttonCreateNewCollection.Checked = false;
            }
        }

        private void buttonCreateCollectionCancel_Click(object sender, EventArgs e)
        {
            this.buttonCreateNewCollection.Checked = false;
        }

        private void buttonLoginCancel_Click(object sender, EventArgs e)
        {
            this.buttonAccountSettings.Checked = false;
        }

        private void StiCloudDialogForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both toggles are stored under the form's Name. The next constructor reads them back
            // from there.
            Stimulsoft.Report.StiSettings.Load();
            Stimulsoft.Report.StiSettings.Set(this.Name, "ShowAllFiles", this.buttonShowAllFiles.Checked);
            Stimulsoft.Report.StiSettings.Set(this.Name, "SaveAccountSettings", this.checkBoxSaveAccountSettings.Checked);
            Stimulsoft.Report.StiSettings.Save();

            // Either stores the current credentials or clears the stored ones. Clearing means the
            // next dialog starts with empty boxes and must log in again. Each Stored setter loads
            // and saves the settings on its own.
            if (this.checkBoxSaveAccountSettings.Checked)
            {
                this.StoredUserName = this.textBoxUserName.Text;
                this.StoredPassword = this.textBoxPassword.Text;
            }
            else
            {
                this.StoredUserName = String.Empty;
                this.StoredPassword = String.Empty;
            }
        }

        private void timerAccountSettings_Tick(object sender, EventArgs e)
        {
            // ShowAccountSettings starts the timer, and the first tick stops it before opening the
            // panel. This gives one delayed opening per call, 500 ms as set in
            // InitializeComponent.
            this.timerAccountSettings.Stop();
            this.buttonAccountSettings.Checked = true;
        }
		#endregion

		#region Private Methods

        private void Localize()
        {
            // All captions come from the Cloud section of StiLocalization and replace the English
            // defaults from InitializeComponent.
            this.checkBoxSaveAccountSettings.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "SaveAccountSettings");
            this.labelUserName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "labelUserName");
            this.labelPassword.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "labelPassword");
            this.labelCollectionName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "labelCollectionName");
            this.labelFileName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "labelFileName");
            this.buttonDelete.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "DeleteFile");
            this.buttonRefresh.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "RefreshList");
            this.buttonCreateNewCollection.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "CreateNewCollection");
            this.buttonAccountSettings.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "AccountSettings");
            this.buttonCreateCollection.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Create");
            this.buttonCreateCollectionCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Cancel");
            this.buttonLogin.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Login");
            this.buttonLoginCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Cancel");
            this.buttonCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Cancel");
            this.buttonOpen.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Open");
            this.buttonSave.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Save");
            this.buttonShowAllFiles.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "ShowAllFiles");
        }

        private void Login()
        {
            // With either box empty no provider call is made. The caller then checks IsLogged and
            // counts false as a login failure.
            if (string.IsNullOrEmpty(this.UserName) || string.IsNullOrEmpty(this.Password)) return;                
            this.provider.Login(this.UserName, this.Password);
        }

        private void Logout()
        {
            this.provider.Logout();
        }

        /// <summary>
        /// Returns the selected collection, else the selected item's parent collection, else null.
        /// With the root selected it returns null. For a file inside collection A it returns A. For
        /// a file directly under the root it returns null, because the root's Tag is not an entry.
        /// </summary>
        private StiDocumentEntry GetFolder()
        {
            if (this.treeViewFiles.SelectedNode == null) return null;
            var entry = this.treeViewFiles.SelectedNode.Tag as StiDocumentEntry;
            if (entry != null && entry.IsCollection) return entry;
            if (this.treeViewFiles.SelectedNode.Parent == null) return null;
            entry = this.treeViewFiles.SelectedNode.Parent.Tag as StiDocumentEntry;
            if (entry != null && entry.IsCollection) return entry;
            return null;
        }

        private void RefreshStatus()
        {
            // Runs on the UI thread through provider_Progress and shows the provider's current
            // StatusString.
            this.labelStatus.Text = this.provider.StatusString;
        }

        private void Build()
        {
            if (this.lockBuild) return;
            // The selection is carried by ResourceId rather than by node, because Build(string)
            // recreates every node.
            var selectedEntry = this.treeViewFiles.SelectedNode != null ? this.treeViewFiles.SelectedNode.Tag as StiDocumentEntry : null;
            var selectedID = selectedEntry != null ? selectedEntry.ResourceId : null;
            this.Build(selectedID);
        }

        private void Build(string selectedEntryID)
        {
            // lockBuild is true only inside the constructor while the toggles are restored.
            if (this.lockBuild) return;
            // Fetches the full entry list in the worker. On completion it clears and refills the
            // root's children on the UI thread.
            this.DisableActions();
            List<StiDocumentEntry> entries = null;
            using (var bw = new BackgroundWorker())
            {
                this.labelStatus.Visible = true;
                string error = null;
                bool loginFailed = false;
                bw.DoWork += (a, b) =>
                {
                    try
                    {
                        this.Login();
                        if (this.provider.IsLogged)
                        {
                            entries = this.provider.GetDocs();
                            this.Logout();
                        }
                        else
                        {
                            loginFailed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                    }
                };

                bw.RunWorkerAsync();
                bw.RunWorkerCompleted += (a, b) =>
                {
                    // The children are cleared even when the listing failed, so after an error or
                    // a login failure only the root remains.
                    this.rootNode.Nodes.Clear();
                    if (entries != null)
                    {
                        this.Build(entries, this.rootNode.Nodes);
                        // The root is selected first, so an ID that is not found leaves the root
                        // selected. SelectedNode then searches the whole tree.
                        this.treeViewFiles.SelectedNode = this.rootNode;
                        this.rootNode.Expand();
                        if (selectedEntryID!= null) SelectedNode(this.treeViewFiles.Nodes, selectedEntryID);
                    }
                    if (error != null)
                    {
                        MessageBox.Show(this, error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                    this.labelStatus.Visible = false;
                    this.EnableActions();
                    if (loginFailed) this.ShowAccountSettings();
                };
            }
        }

        private void Build(List<StiDocumentEntry> entries, TreeNodeCollection treeNodes)
        {
            // Collections are always kept. Every entry is kept while Show All Files is checked.
            // Otherwise templates are kept in the report modes and report documents in the
            // document modes. A skipped entry's Documents are skipped with it. In OpenReport mode,
            // a collection holding one template and one report document yields the collection with
            // only the template under it.
            foreach (var entry in entries)
            {
                if (entry.IsCollection || this.buttonShowAllFiles.Checked ||
                            (entry.IsReportTemplate && (this.dialogMode == StiCloudDialogMode.OpenReport || this.dialogMode == StiCloudDialogMode.SaveReport)) ||
                            (entry.IsReportDocument && (this.dialogMode == StiCloudDialogMode.OpenDocument || this.dialogMode == StiCloudDialogMode.SaveDocument)))
                {
                    var newNode = new TreeNode(entry.Title);
                    newNode.Tag = entry;
                    newNode.ImageKey = newNode.SelectedImageKey = entry.GetImageKey();
                    treeNodes.Add(newNode);
                    // Recursing into entry.Documents for each kept entry lets collections nest to
                    // any depth.
                    this.Build(entry.Documents, newNode.Nodes);
                }
            }
        }

        private void CheckStates()
        {
            // Visibility always follows the static StiCloudDialog switches. The actions separator
            // shows when at least one of create, delete or refresh is visible.
            this.buttonAccountSettings.Visible = this.separatorAccountSettings.Visible = StiCloudDialog.AllowAccountSettings;
            this.buttonCreateNewCollection.Visible = StiCloudDialog.AllowCreateNewCollection;
            this.buttonDelete.Visible = StiCloudDialog.AllowDelete;
            this.buttonRefresh.Visible = StiCloudDialog.AllowRefresh;
            this.separatorActions.Visible = this.buttonCreateNewCollection.Visible || this.buttonDelete.Visible || this.buttonRefresh.Visible;
            this.buttonShowAllFiles.Visible = StiCloudDialog.AllowShowAllFiles;
            // Enablement is recomputed only while no request runs. A selection change during a
            // request cannot re-enable buttons that DisableActions turned off.
            if (!this.controlsDisabled)
            {
                var entry = this.treeViewFiles.SelectedNode != null ? this.treeViewFiles.SelectedNode.Tag as StiDocumentEntry : null;
                // Open needs a non-collection entry, and Save is always enabled. Delete needs any
                // entry, so the root cannot be deleted.
                this.buttonOpen.Enabled = (entry != null) && !entry.IsCollection;
                this.buttonSave.Enabled = true;
                this.buttonDelete.Enabled = (entry != null);
            }
        }

        private void DisableActions()
        {
            // Every input is disabled for the length of one request. controlsDisabled makes
            // CheckStates leave enablement alone until EnableActions clears it.
            this.buttonAccountSettings.Enabled = false;
            this.buttonCreateCollection.Enabled = false;
            this.buttonCreateCollectionCancel.Enabled = false;
            this.buttonCreateNewCollection.Enabled = false;
            this.buttonDelete.Enabled = false;
            this.buttonLogin.Enabled = false;
            this.buttonLoginCancel.Enabled = false;
            this.buttonOpen.Enabled = false;
            this.buttonRefresh.Enabled = false;
            this.buttonSave.Enabled = false;
            this.buttonShowAllFiles.Enabled = false;
            this.textBoxCollectionName.Enabled = false;
            this.textBoxFileName.Enabled = false;
            this.textBoxPassword.Enabled = false;
            this.textBoxUserName.Enabled = false;
            this.controlsDisabled = true;
            this.CheckStates();
        }

        private void EnableActions()
        {
            // Every control is enabled first. controlsDisabled is cleared before CheckStates, so
            // that CheckStates narrows Open, Save and Delete back to what the selection allows.
            this.buttonAccountSettings.Enabled = true;
            this.buttonCreateCollection.Enabled = true;
            this.buttonCreateCollectionCancel.Enabled = true;
            this.buttonCreateNewCollection.Enabled = true;
            this.buttonDelete.Enabled = true;
            this.buttonLogin.Enabled = true;
            this.buttonLoginCancel.Enabled = true;
            this.buttonOpen.Enabled = true;
            this.buttonRefresh.Enabled = true;
            this.buttonSave.Enabled = true;
            this.buttonShowAllFiles.Enabled = true;
            this.textBoxCollectionName.Enabled = true;
            this.textBoxFileName.Enabled = true;
            this.textBoxPassword.Enabled = true;
            this.textBoxUserName.Enabled = true;
            this.controlsDisabled = false;
            this.CheckStates();
        }

        private void ShowAccountSettings()
        {
            // Stop and then Start restarts the interval, so several calls in quick succession open
            // the panel only once.
            this.timerAccountSettings.Stop();
            this.timerAccountSettings.Start();
        }

        private void SelectedNode(TreeNodeCollection nodes, string resourseID)
        {
            // Depth-first search by ResourceId. The return ends only the current level, so outer
            // levels keep searching sibling subtrees. A later match with the same ID therefore
            // replaces the selection.
            foreach (TreeNode node in nodes)
            {
                var entry = node.Tag as StiDocumentEntry;
                if (entry != null && entry.ResourceId == resourseID)
                {
                    this.treeViewFiles.SelectedNode = node;
                    return;
                }
                this.SelectedNode(node.Nodes, resourseID);
            }
        }

        private bool LoadReportTemplate(string content)
        {
            // Each format is parsed into a throwaway StiReport first, so content that fails to
            // parse throws before Report is touched. Packed content is tried first, then plain
            // content, and false is returned when both fail.
            var testReport = new StiReport();
            try
            {
                testReport.LoadPackedReportFromString(content);
                this.Report.LoadPackedReportFromString(content);
                return true;
            }
            catch
            {
                try
                {
                    testReport.LoadFromString(content);
                    this.Report.LoadFromString(content);
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }
        #endregion

		#region Keys
        private static byte[] bytesKey = Encoding.ASCII.GetBytes("Provider");
		#endregion

		#region Designer fields
        /// <summary>
        /// True between DisableActions and EnableActions; CheckStates reads it.
        /// </summary>
        private bool controlsDisabled;
        private bool lockBuild;
        /// <summary>
        /// One provider instance serves the whole form. Every request logs in and out on it, and
        /// the Progress handler is attached to it.
        /// </summary>
        private StiGoogleDocsProvider provider;
        /// <summary>
        /// The permanent top node of the tree; Build only replaces its children.
        /// </summary>
        private TreeNode rootNode;
        private StiCloudDialogMode dialogMode;
        private StiReport report;
        private StiDocumentEntry document;
        /// <summary>
        /// Backing field of FileName only. Saving reads the text box instead.
        /// </summary>
        private string fileName;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeViewFiles;
        private System.Windows.Forms.ImageList imageListTypes;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelCreateNewFolder;
        private System.Windows.Forms.Button buttonCreateCollection;
        private System.Windows.Forms.Label labelCollectionName;
        private System.Windows.Forms.TextBox textBoxCollectionName;
        private System.Windows.Forms.ToolStrip toolbarActions;
        private System.Windows.Forms.ToolStripButton buttonCreateNewCollection;
        private System.Windows.Forms.ToolStripSeparator separatorAccountSettings;
        private System.Windows.Forms.ToolStripSeparator separatorActions;
        private System.Windows.Forms.ToolStripButton buttonShowAllFiles;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripButton buttonDelete;
        private System.Windows.Forms.ToolStripButton buttonRefresh;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ToolStripButton buttonAccountSettings;
        private System.Windows.Forms.Panel panelAccountSettings;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Button buttonCreateCollectionCancel;
        private System.Windows.Forms.Button buttonLoginCancel;
        private System.Windows.Forms.Panel panelFileName;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.TextBox textBoxFileName;
        private Timer timerAccountSettings;
        private CheckBox checkBoxSaveAccountSettings;
		#endregion

		#region Designer code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiCloudDialogForm));
            this.treeViewFiles = new System.Windows.Forms.TreeView();
            this.imageListTypes = new System.Windows.Forms.ImageList(this.components);
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelCreateNewFolder = new System.Windows.Forms.Panel();
            this.buttonCreateCollectionCancel = new System.Windows.Forms.Button();
            this.buttonCreateCollection = new System.Windows.Forms.Button();
            this.labelCollectionName = new System.Windows.Forms.Label();
            this.textBoxCollectionName = new System.Windows.Forms.TextBox();
            this.toolbarActions = new System.Windows.Forms.ToolStrip();
            this.buttonAccountSettings = new System.Windows.Forms.ToolStripButton();
            this.separatorAccountSettings = new System.Windows.Forms.ToolStripSeparator();
            this.buttonCreateNewCollection = new System.Windows.Forms.ToolStripButton();
            this.buttonDelete = new System.Windows.Forms.ToolStripButton();
            this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
            this.separatorActions = new System.Windows.Forms.ToolStripSeparator();
            this.buttonShowAllFiles = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelAccountSettings = new System.Windows.Forms.Panel();
            this.checkBoxSaveAccountSettings = new System.Windows.Forms.CheckBox();
            this.buttonLoginCancel = new System.Windows.Forms.Button();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.panelFileName = new System.Windows.Forms.Panel();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.timerAccountSettings = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panelCreateNewFolder.SuspendLayout();
            this.toolbarActions.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelAccountSettings.SuspendLayout();
            this.panelFileName.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewFiles.HideSelection = false;
            this.treeViewFiles.ImageIndex = 0;
            this.treeViewFiles.ImageList = this.imageListTypes;
            this.treeViewFiles.LabelEdit = true;
            this.treeViewFiles.Location = new System.Drawing.Point(4, 4);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.SelectedImageIndex = 0;
            this.treeViewFiles.ShowRootLines = false;
            this.treeViewFiles.Size = new System.Drawing.Size(562, 270);
            this.treeViewFiles.TabIndex = 1;
            this.treeViewFiles.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewFiles_BeforeLabelEdit);
            this.treeViewFiles.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewFiles_AfterLabelEdit);
            this.treeViewFiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFiles_AfterSelect);
            this.treeViewFiles.DoubleClick += new System.EventHandler(this.treeViewFiles_DoubleClick);
            // 
            // imageListTypes
            // 
            this.imageListTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTypes.ImageStream")));
            this.imageListTypes.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTypes.Images.SetKeyName(0, "drawing");
            this.imageListTypes.Images.SetKeyName(1, "file");
            this.imageListTypes.Images.SetKeyName(2, "form");
            this.imageListTypes.Images.SetKeyName(3, "image");
            this.imageListTypes.Images.SetKeyName(4, "msexcel");
            this.imageListTypes.Images.SetKeyName(5, "mspowerpoint");
            this.imageListTypes.Images.SetKeyName(6, "msword");
            this.imageListTypes.Images.SetKeyName(7, "pdf");
            this.imageListTypes.Images.SetKeyName(8, "presentation");
            this.imageListTypes.Images.SetKeyName(9, "spreadsheet");
            this.imageListTypes.Images.SetKeyName(10, "text");
            this.imageListTypes.Images.SetKeyName(11, "collection");
            this.imageListTypes.Images.SetKeyName(12, "root");
            this.imageListTypes.Images.SetKeyName(13, "reportdocument");
            this.imageListTypes.Images.SetKeyName(14, "reporttemplate");
            this.imageListTypes.Images.SetKeyName(15, "close");
            this.imageListTypes.Images.SetKeyName(16, "closeover");
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Location = new System.Drawing.Point(455, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(108, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpen.Location = new System.Drawing.Point(341, 5);
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(108, 23);
            this.buttonOpen.TabIndex = 0;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(341, 5);
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(108, 23);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelStatus);
            this.panel1.Controls.Add(this.treeViewFiles);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 200);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(571, 278);
            this.panel1.TabIndex = 4;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.BackColor = System.Drawing.SystemColors.Window;
            this.labelStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelStatus.Location = new System.Drawing.Point(8, 247);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(551, 23);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.Visible = false;
            // 
            // panelCreateNewFolder
            // 
            this.panelCreateNewFolder.Controls.Add(this.buttonCreateCollectionCancel);
            this.panelCreateNewFolder.Controls.Add(this.buttonCreateCollection);
            this.panelCreateNewFolder.Controls.Add(this.labelCollectionName);
            this.panelCreateNewFolder.Controls.Add(this.textBoxCollectionName);
            this.panelCreateNewFolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCreateNewFolder.Location = new System.Drawing.Point(0, 25);
            this.panelCreateNewFolder.Name = "panelCreateNewFolder";
            this.panelCreateNewFolder.Size = new System.Drawing.Size(571, 61);
            this.panelCreateNewFolder.TabIndex = 1;
            this.panelCreateNewFolder.Visible = false;
            this.panelCreateNewFolder.VisibleChanged += new System.EventHandler(this.panelCreateNewFolder_VisibleChanged);
            // 
            // buttonCreateCollectionCancel
            // 
            this.buttonCreateCollectionCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreateCollectionCancel.Location = new System.Drawing.Point(358, 32);
            this.buttonCreateCollectionCancel.UseVisualStyleBackColor = true;
            this.buttonCreateCollectionCancel.Name = "buttonCreateCollectionCancel";
            this.buttonCreateCollectionCancel.Size = new System.Drawing.Size(108, 23);
            this.buttonCreateCollectionCancel.TabIndex = 2;
            this.buttonCreateCollectionCancel.Text = "Cancel";
            this.buttonCreateCollectionCancel.Click += new System.EventHandler(this.buttonCreateCollectionCancel_Click);
            // 
            // buttonCreateCollection
            // 
            this.buttonCreateCollection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreateCollection.Location = new System.Drawing.Point(244, 32);
            this.buttonCreateCollection.UseVisualStyleBackColor = true;
            this.buttonCreateCollection.Name = "buttonCreateCollection";
            this.buttonCreateCollection.Size = new System.Drawing.Size(108, 23);
            this.buttonCreateCollection.TabIndex = 1;
            this.buttonCreateCollection.Text = "Create";
            this.buttonCreateCollection.Click += new System.EventHandler(this.buttonCreateCollection_Click);
            // 
            // labelCollectionName
            // 
            this.labelCollectionName.Location = new System.Drawing.Point(4, 8);
            this.labelCollectionName.Name = "labelCollectionName";
            this.labelCollectionName.Size = new System.Drawing.Size(160, 47);
            this.labelCollectionName.TabIndex = 3;
            this.labelCollectionName.Text = "Collection Name";
            // 
            // textBoxCollectionName
            // 
            this.textBoxCollectionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCollectionName.Location = new System.Drawing.Point(170, 6);
            this.textBoxCollectionName.Name = "textBoxCollectionName";
            this.textBoxCollectionName.Size = new System.Drawing.Size(296, 20);
            this.textBoxCollectionName.TabIndex = 0;
            // 
            // toolbarActions
            // 
            this.toolbarActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAccountSettings,
            this.separatorAccountSettings,
            this.buttonCreateNewCollection,
            this.buttonDelete,
            this.buttonRefresh,
            this.separatorActions,
            this.buttonShowAllFiles});
            this.toolbarActions.Location = new System.Drawing.Point(0, 0);
            this.toolbarActions.Name = "toolbarActions";
            this.toolbarActions.Padding = new System.Windows.Forms.Padding(0);
            this.toolbarActions.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolbarActions.Size = new System.Drawing.Size(571, 25);
            this.toolbarActions.TabIndex = 0;
            this.toolbarActions.Text = "toolStrip1";
            // 
            // buttonAccountSettings
            // 
            this.buttonAccountSettings.CheckOnClick = true;
            this.buttonAccountSettings.Image = ((System.Drawing.Image)(resources.GetObject("buttonAccountSettings.Image")));
            this.buttonAccountSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonAccountSettings.Name = "buttonAccountSettings";
            this.buttonAccountSettings.Size = new System.Drawing.Size(117, 22);
            this.buttonAccountSettings.Text = "Account Settings";
            this.buttonAccountSettings.CheckedChanged += new System.EventHandler(this.buttonAccountSettings_CheckedChanged);
            // 
            // separatorAccountSettings
            // 
            this.separatorAccountSettings.Name = "separatorAccountSettings";
            this.separatorAccountSettings.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonCreateNewCollection
            // 
            this.buttonCreateNewCollection.CheckOnClick = true;
            this.buttonCreateNewCollection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonCreateNewCollection.Image = ((System.Drawing.Image)(resources.GetObject("buttonCreateNewCollection.Image")));
            this.buttonCreateNewCollection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonCreateNewCollection.Name = "buttonCreateNewCollection";
            this.buttonCreateNewCollection.Size = new System.Drawing.Size(23, 22);
            this.buttonCreateNewCollection.Text = "Create New Collection";
            this.buttonCreateNewCollection.CheckedChanged += new System.EventHandler(this.buttonCreateNewCollection_CheckedChanged);
            // 
            // buttonDelete
            // 
            this.buttonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(23, 22);
            this.buttonDelete.Text = "toolStripButton1";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
            this.buttonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(23, 22);
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // separatorActions
            // 
            this.separatorActions.Name = "separatorActions";
            this.separatorActions.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonShowAllFiles
            // 
            this.buttonShowAllFiles.CheckOnClick = true;
            this.buttonShowAllFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonShowAllFiles.Image = ((System.Drawing.Image)(resources.GetObject("buttonShowAllFiles.Image")));
            this.buttonShowAllFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonShowAllFiles.Name = "buttonShowAllFiles";
            this.buttonShowAllFiles.Size = new System.Drawing.Size(83, 22);
            this.buttonShowAllFiles.Text = "Show All Files";
            this.buttonShowAllFiles.CheckedChanged += new System.EventHandler(this.buttonShowAllFiles_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonOpen);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 511);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(571, 34);
            this.panel2.TabIndex = 4;
            // 
            // panelAccountSettings
            // 
            this.panelAccountSettings.Controls.Add(this.checkBoxSaveAccountSettings);
            this.panelAccountSettings.Controls.Add(this.buttonLoginCancel);
            this.panelAccountSettings.Controls.Add(this.buttonLogin);
            this.panelAccountSettings.Controls.Add(this.labelPassword);
            this.panelAccountSettings.Controls.Add(this.textBoxPassword);
            this.panelAccountSettings.Controls.Add(this.labelUserName);
            this.panelAccountSettings.Controls.Add(this.textBoxUserName);
            this.panelAccountSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAccountSettings.Location = new System.Drawing.Point(0, 86);
            this.panelAccountSettings.Name = "panelAccountSettings";
            this.panelAccountSettings.Size = new System.Drawing.Size(571, 114);
            this.panelAccountSettings.TabIndex = 0;
            this.panelAccountSettings.Visible = false;
            // 
            // checkBoxSaveAccountSettings
            // 
            this.checkBoxSaveAccountSettings.Location = new System.Drawing.Point(170, 58);
            this.checkBoxSaveAccountSettings.Name = "checkBoxSaveAccountSettings";
            this.checkBoxSaveAccountSettings.Size = new System.Drawing.Size(296, 22);
            this.checkBoxSaveAccountSettings.TabIndex = 2;
            this.checkBoxSaveAccountSettings.Text = "Save Account Settings";
            this.checkBoxSaveAccountSettings.UseVisualStyleBackColor = true;
            // 
            // buttonLoginCancel
            // 
            this.buttonLoginCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLoginCancel.Location = new System.Drawing.Point(358, 83);
            this.buttonLoginCancel.Name = "buttonLoginCancel";
            this.buttonLoginCancel.UseVisualStyleBackColor = true;
            this.buttonLoginCancel.Size = new System.Drawing.Size(108, 23);
            this.buttonLoginCancel.TabIndex = 4;
            this.buttonLoginCancel.Text = "Cancel";
            this.buttonLoginCancel.Click += new System.EventHandler(this.buttonLoginCancel_Click);
            // 
            // buttonLogin
            // 
            this.buttonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLogin.Location = new System.Drawing.Point(244, 83);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Size = new System.Drawing.Size(108, 23);
            this.buttonLogin.TabIndex = 3;
            this.buttonLogin.Text = "Login";
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(4, 32);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(160, 20);
            this.labelPassword.TabIndex = 5;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(170, 32);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(296, 20);
            this.textBoxPassword.TabIndex = 1;
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(4, 6);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(160, 20);
            this.labelUserName.TabIndex = 3;
            this.labelUserName.Text = "User Name";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserName.Location = new System.Drawing.Point(170, 6);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(296, 20);
            this.textBoxUserName.TabIndex = 0;
            // 
            // panelFileName
            // 
            this.panelFileName.Controls.Add(this.labelFileName);
            this.panelFileName.Controls.Add(this.textBoxFileName);
            this.panelFileName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFileName.Location = new System.Drawing.Point(0, 478);
            this.panelFileName.Name = "panelFileName";
            this.panelFileName.Size = new System.Drawing.Size(571, 33);
            this.panelFileName.TabIndex = 3;
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(4, 6);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(160, 20);
            this.labelFileName.TabIndex = 7;
            this.labelFileName.Text = "File Name";
            this.labelFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileName.Location = new System.Drawing.Point(170, 6);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(296, 20);
            this.textBoxFileName.TabIndex = 6;
            // 
            // timerAccountSettings
            // 
            this.timerAccountSettings.Interval = 500;
            this.timerAccountSettings.Tick += new System.EventHandler(this.timerAccountSettings_Tick);
            // 
            // StiCloudDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(571, 545);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelFileName);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelAccountSettings);
            this.Controls.Add(this.panelCreateNewFolder);
            this.Controls.Add(this.toolbarActions);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "StiCloudDialogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Open File";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ThisHelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StiCloudDialogForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiFileOpenForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panelCreateNewFolder.ResumeLayout(false);
            this.panelCreateNewFolder.PerformLayout();
            this.toolbarActions.ResumeLayout(false);
            this.toolbarActions.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panelAccountSettings.ResumeLayout(false);
            this.panelAccountSettings.PerformLayout();
            this.panelFileName.ResumeLayout(false);
            this.panelFileName.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
		#endregion

	}
	#endregion
}
