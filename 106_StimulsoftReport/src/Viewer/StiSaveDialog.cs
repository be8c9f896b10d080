/*
 * Saves the viewer's current report to a file the user picks and, when asked, mails that file.
 * Save lets a global event handle the save first, then shows a file dialog opened in the last used
 * folder. A name ending in .mdx opens a non-modal password window whose Closed handler supplies
 * the key; other names go straight to SaveDocument. SaveDocument opens the file, picks the save
 * service from the chosen filter, runs it on a background worker while the UI keeps pumping
 * messages, and lets the progress window stop it through OnSaving. Clear then resets every field
 * and drops the viewer, so one instance serves one save.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer
{
    public class StiSaveDialog
    {
        #region Fields
        private StiWpfViewerControl viewerControl;
        private bool sendEMail = false;
        /// <summary>
        /// Password passed to an encrypted save service; set only from the password window.
        /// </summary>
        private string key = string.Empty;
        /// <summary>
        /// Opened by SaveDocument, closed there and again in Clear if still held.
        /// </summary>
        private FileStream file;

        StiDocumentSLService service;
        string fileName, path;
        int filterIndex;
        /// <summary>
        /// isStoped, saveFailed and saveError are written during the worker's run and read on the
        /// calling thread after the worker has finished.
        /// </summary>
        bool isStoped;
        bool saveFailed;
        Exception saveError;
        #endregion

        #region Methods
        public void Save()
        {
            // The lock is held for the whole call and released in finally, even when saving is
            // cancelled or throws. Clear drops viewerControl, so the viewer is kept here.
            StiWpfViewerControl viewer = viewerControl;
            viewer.lockRefreshViewer = true;
            try
            {
                isStoped = false;
                saveFailed = false;
                if (viewerControl.CurrentReport != null)
                {
                    viewerControl.CloseEditor();

                    // A true result means a handler has taken care of saving, so no dialog is
                    // shown.
                    bool result = StiOptions.Engine.GlobalEvents.InvokeSavingDocumentInViewer(viewerControl.CurrentReport);
                    if (result)
                        return;

                    SaveFileDialog sfd = new SaveFileDialog();

                    #region Set last path for folder
                    StiSettings.Load();
                    // A path fixed in the options takes precedence over the one stored in
                    // settings, and either is used only if the folder exists.
                    path = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                    if ((path == null) || (path.Length == 0))
                        path = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);
                    if ((path != null) && (path.Length > 0) && (Directory.Exists(path))) sfd.InitialDirectory = path;
                    #endregion

                    sfd.Filter = StiSLService.GetDocumentFilters(StiSLActions.Save);
                    sfd.RestoreDirectory = true;
                    sfd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
                    // Proposes the alias when no report file was loaded, otherwise the loaded
                    // file's name without its extension.
                    sfd.FileName = viewerControl.LoadedReportFileName == null ? viewerControl.CurrentReport.ReportAlias : Path.GetFileNameWithoutExtension(viewerControl.LoadedReportFileName);

                    #region Set Default Extension
                    sfd.DefaultExt = "mdc";
                    #endregion

                    if (sfd.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(sfd.FileName))
                    {
                        #region Save last path for folder
                        // The chosen folder is remembered only when no path is fixed in the
                        // options.
                        path = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                        if ((path == null) || (path.Length == 0))
                        {
                            StiSettings.Load();
                            StiSettings.Set("Viewer", "ReportSaveLoadPath",
                                Path.GetDirectoryName(sfd.FileName));
                            StiSettings.Save();
                        }
                        #endregion

                        fileName = sfd.FileName;
                        filterIndex = sfd.FilterIndex;
                        // Only a name whose last four characters are exactly .mdx in lower case
                        // asks for a password. The window is shown non-modally, so Save returns
                        // and releases the refresh lock before the password is given, and
                        // SaveDocument runs later from window_Closed.
                        if (sfd.FileName.Substring(sfd.FileName.Length - 4, 4) == ".mdx")
                        {
                            StiSavePasswordWindow window = new StiSavePasswordWindow();
                            window.Closed += new EventHandler(window_Closed);
                            window.Show();
                        }
                        else
                        {
                            SaveDocument();
                        }
                    }
                }
            }
            finally
            {
                viewer.lockRefreshViewer = false;
            }
        }

        private void SaveDocument()
        {
            // A read-only file of that name is made writable, and FileMode.Create truncates it.
            StiFileUtils.ProcessReadOnly(fileName);
            file = new System.IO.FileStream(fileName, FileMode.Create);

            // FilterIndex starts at 1, so the filter entry maps to the service one position lower
            // in the save service list.
            this.service = StiSLService.GetDocumentSLServices(StiSLActions.Save)[this.filterIndex - 1] as StiDocumentSLService;

            if (this.service is StiEncryptedDocumentSLService)
                ((StiEncryptedDocumentSLService)this.service).Key = this.key;

            // For services that write several pages the name gets 001 before the extension:
            // report.mdc becomes report001.mdc, and a name without a dot simply gets 001 appended.
            if (this.service.MultiplePages)
            {
                string ext = "";
                int index = fileName.LastIndexOf('.');
                if (index >= 0)
                {
                    ext = fileName.Substring(index, fileName.Length - index);
                    fileName = fileName.Substring(0, index);
                }
                fileName = fileName + "001" + ext;
            }

            StiDocument document = new StiDocument(viewerControl.CurrentReport);

            // The progress window is stored on the viewer so OnSaving can check during the save
            // whether the user asked to stop. It runs as a marquee because no progress fraction is
            // reported.
            this.viewerControl.progress = StiGuiOptions.GetProgressInformation(StiWindowHelper.FindWindow(this.viewerControl), Base.StiGuiMode.Wpf);
            this.viewerControl.progress.IsMarquee = true;

            this.service.Saving += this.OnSaving;
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerAsync();
                viewerControl.progress.Start(StiLocalization.Get("Report", "SavingReport"));
                // Waits for the worker while DoEvents keeps processing window messages, so the
                // progress window stays responsive and a stop request can reach OnSaving.
                while (worker.IsBusy)
                {
                    Application.DoEvents();
                }

                // Unsubscribed once the worker is done, so the service no longer calls back into
                // this instance.
                this.service.Saving -= this.OnSaving;

                this.file.Flush();
                this.file.Close();

                // A stopped or failed save leaves a partial file, so it is deleted.
                if (isStoped || saveFailed) File.Delete(fileName);

                viewerControl.progress.Close();
                viewerControl.progress = null;

                if (sendEMail && !saveFailed)
                {
                    // Falls back to ReportName when the alias is null, empty or only whitespace.
                    string ReportAlias = viewerControl.CurrentReport.ReportAlias != null && viewerControl.CurrentReport.ReportAlias.Trim().Length > 0 ? viewerControl.CurrentReport.ReportAlias : viewerControl.CurrentReport.ReportName;
                    MAPI.SendEMail(ReportAlias, viewerControl.CurrentReport.ReportDescription, fileName);
                }
            }

            // Runs before the rethrow, so the stream is released and the fields are reset even
            // when saving failed.
            Clear();

            if (saveError != null)
            {
                Exception error = saveError;
                saveError = null;
                throw error;
            }
        }

        private void window_Closed(object sender, EventArgs e)
        {
            var window = sender as StiSavePasswordWindow;
            // Cancelling the password window runs Clear; no file has been opened yet.
            if (window.DialogResult == true)
            {
                // The password becomes the key that SaveDocument hands to an encrypted save
                // service.
                this.key = window.Password;
                this.SaveDocument();
            }
            else
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Runs on the worker thread. A stop ends quietly through StopProgressException. Other
        /// errors are logged and, unless HideExceptions is set, kept to be rethrown on the calling
        /// thread once saving has been cleaned up.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.service.Save(viewerControl.CurrentReport, this.file);
            }
            catch (StopProgressException)
            {
            }
            catch (Exception ex)
            {
                saveFailed = true;
                StiLogService.Write(this.viewerControl.GetType(), "Save document...ERROR");
                StiLogService.Write(this.viewerControl.GetType(), ex);
                if (!StiOptions.Engine.HideExceptions) saveError = ex;
            }
        }

        /// <summary>
        /// Handles the service's Saving event, so it runs during the save on the worker thread.
        /// When the progress window has been asked to break, it resets that request, marks the save
        /// stopped and throws StopProgressException, which ends service.Save and is swallowed in
        /// worker_DoWork; SaveDocument then deletes the partial file.
        /// </summary>
        private void OnSaving(object sender, EventArgs e)
        {
            if (viewerControl.progress.IsBreaked)
            {
                viewerControl.progress.IsBreaked = false;
                this.isStoped = true;
                throw new StopProgressException();
            }
        }

        private void Clear()
        {
            this.service = null;
            viewerControl = null;
            fileName = null;
            key = null;
            path = null;
            // Releases the stream if it is still held; closing a FileStream that SaveDocument
            // already closed has no further effect.
            if (file != null)
            {
                file.Close();
                file.Dispose();
                file = null;
            }
        }
        #endregion

        #region Contructors
        /// <summary>
        /// sendEMail decides whether SaveDocument mails the saved file once it is written.
        /// </summary>
        public StiSaveDialog(StiWpfViewerControl viewerControl, bool sendEMail)
        {
            this.viewerControl = viewerControl;
            this.sendEMail = sendEMail;
        }
        #endregion
    }
}
