/*
 * Lets the user pick a saved report document in a file dialog and loads it into the viewer control
 * on a background worker while a progress window runs. Load chooses the start folder, opens the
 * file stream, and for names ending ".mdx" waits for a password window whose Closed handler goes
 * on to OpenDocument; other files go straight there. OpenDocument picks a load service, pumps
 * messages until the worker finishes, then hands the report to the viewer unless loading was
 * stopped. worker_DoWork and OnLoading share isStoped, report and loadException with OpenDocument,
 * and Clear releases the stream and references and raises Completed.
 */
using System;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Viewer
{
    public class StiLoadDialog
    {
        #region Fields
        private string key = string.Empty;
        private StiWpfViewerControl viewerControl;
        private FileStream file;
        private SaveLoad.StiDocumentSLService service;
        private string fileName;
        private bool isStoped = false;
        private StiReport report;
        private Exception loadException;
        #endregion

        #region Methods
        public void Load()
        {
            // Reset so that a stop from an earlier load cannot hide the result of this one.
            this.isStoped = false;
            this.viewerControl.CloseEditor();

            // A global handler returning true cancels the load; nothing is opened and Completed is
            // not raised.
            bool stop = StiOptions.Engine.GlobalEvents.InvokeLoadingDocumentInViewer(this.viewerControl.CurrentReport);
            if (stop) return;

            OpenFileDialog openFileDialog = new OpenFileDialog();

            #region Correct path for last report
            StiSettings.Load();
            // An explicitly configured path wins over the stored setting, and either is used only
            // if the folder exists.
            var initDir = StiOptions.Viewer.Windows.ReportSaveLoadPath;
            if (string.IsNullOrEmpty(initDir))
                initDir = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);

            if (!string.IsNullOrEmpty(initDir) && Directory.Exists(initDir))
                openFileDialog.InitialDirectory = initDir;
            #endregion

            openFileDialog.Filter = SaveLoad.StiSLService.GetDocumentFilters(SaveLoad.StiSLActions.Open);
            openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
            {
                // The chosen folder is stored only when no path is configured in options, so the
                // next dialog opens where this one ended.
                initDir = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                if (string.IsNullOrEmpty(initDir))
                {
                    StiSettings.Load();
                    StiSettings.Set("Viewer", "ReportSaveLoadPath", Path.GetDirectoryName(openFileDialog.FileName));
                    StiSettings.Save();
                }

                // FileShare.ReadWrite lets other processes keep the file open for writing while it
                // is read here.
                file = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                this.fileName = openFileDialog.FileName;

                // Ordinal, case-sensitive test of the last four characters, so "a.mdx" asks for a
                // password and "a.MDX" does not.
                if (openFileDialog.FileName.Substring(openFileDialog.FileName.Length - 4, 4) == ".mdx")
                {
                    // The window is shown without blocking, so Load returns at once and loading
                    // continues in passForm_Closed.
                    Report.Wpf.StiLoadPasswordWindow control = new Report.Wpf.StiLoadPasswordWindow();
                    control.ParentPopup = this.viewerControl;
                    control.FileName = openFileDialog.FileName;
                    control.Closed += new EventHandler(passForm_Closed);
                    control.Show();
                }
                else
                {
                    OpenDocument();
                }
            }
        }

        void passForm_Closed(object sender, EventArgs e)
        {
            Report.Wpf.StiLoadPasswordWindow passForm = sender as Report.Wpf.StiLoadPasswordWindow;
            // On OK the entered password becomes the key for the encrypted load service; on cancel
            // Clear closes the stream and raises Completed.
            if (passForm.DialogResult)
            {
                key = passForm.Password;
                OpenDocument();
            }
            else
            {
                this.Clear();
            }
        }

        private void OpenDocument()
        {
            this.viewerControl.progress = new Report.Wpf.StiProgressInformation(this.viewerControl);
            this.viewerControl.progress.IsMarquee = true;

            service = null;

            // Packed ".mdx" files get the encrypted service keyed with the password, other packed
            // files CydeRoedDocumentSLService, and unpacked files the XML service.
            if (StiReport.IsPackedFile(this.file)) //check zip magick
            {
                if (this.fileName.Substring(this.fileName.Length - 4, 4) == ".mdx")
                {
                    service = new SaveLoad.StiEncryptedDocumentSLService();
                    ((SaveLoad.StiEncryptedDocumentSLService)service).Key = this.key;
                }
                else
                    service = new SaveLoad.CydeRoedDocumentSLService();
            }
            else
                service = new SaveLoad.StiXmlDocumentSLService();

            // Lets OnLoading see a break requested in the progress window while the service is
            // loading.
            service.Loading += new EventHandler(OnLoading);

            using (BackgroundWorker worker = new BackgroundWorker())
            {
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerAsync();

                this.viewerControl.progress.Start(StiLocalization.Get("Report", "LoadingReport"));

                // The method blocks here until the worker ends, while running the Windows Forms
                // message pump so the progress window keeps drawing and can take a cancel.
                while (worker.IsBusy)
                    System.Windows.Forms.Application.DoEvents();

                service.Loading -= new EventHandler(OnLoading);
                file.Flush();
                file.Close();

                this.viewerControl.progress.Close();
                this.viewerControl.progress = null;

                // isStoped is set on cancel or failure, and then the viewer keeps the report it
                // already shows.
                if (!this.isStoped)
                {
                    this.viewerControl.Report = report;
                    this.viewerControl.LoadedReportFileName = this.fileName;
                }
            }

            // Runs before the rethrow, so the stream is closed and Completed is raised even when
            // loading failed.
            this.Clear();

            if (loadException != null)
            {
                Exception ex = loadException;
                loadException = null;
                throw ex;
            }
        }

        /// <summary>
        /// Runs on the worker thread; a StopProgressException comes from OnLoading, which has
        /// already set isStoped.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.report = StiReport.GetReport();
                service.Load(this.report, this.file);
            }
            catch (StopProgressException)
            {
                return;
            }
            catch (Exception ex)
            {
                // Other failures are logged and also stop the load; with HideExceptions on,
                // nothing reaches the caller.
                isStoped = true;
                StiLogService.Write(this.viewerControl.GetType(), "Load document...ERROR");
                StiLogService.Write(this.viewerControl.GetType(), ex);

                // The exception is kept and rethrown on the calling thread once loading has been
                // cleaned up.
                if (!StiOptions.Engine.HideExceptions)
                    loadException = ex;
            }
        }

        /// <summary>
        /// The exception thrown here unwinds out of service.Load into the StopProgressException
        /// catch in worker_DoWork, which ends the load without an error.
        /// </summary>
        private void OnLoading(object sender, EventArgs e)
        {
            if (this.viewerControl.progress.IsBreaked)
            {
                this.viewerControl.progress.IsBreaked = false;
                isStoped = true;
                throw new StopProgressException();
            }
        }

        /// <summary>
        /// After this the instance no longer holds the viewer, stream or report.
        /// </summary>
        private void Clear()
        {
            service = null;
            viewerControl = null;
            report = null;

            if (file != null)
            {
                file.Close();
                file.Dispose();
                file = null;
            }

            this.InvokeCompleted();
        }
        #endregion

        #region Constructors
        public StiLoadDialog(StiWpfViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
        #endregion

        #region Events
        public event EventHandler Completed;
        private void InvokeCompleted()
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }
        #endregion
    }
}
