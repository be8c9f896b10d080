/*
 * Loads a report document given by file name into the viewer, accepting only names ending ".mdc",
 * ".mdz" or ".mdx". The public Load filters by extension and, for ".mdx", asks for a password in a
 * non-blocking window before the private Load runs. The private Load opens the stream, picks the
 * load service from whether the file is packed and its extension, runs the service on a background
 * worker while pumping messages, and gives the result to the viewer unless loading was stopped.
 * worker_DoWork and OnLoading share isStoped, report and loadException with it; unlike
 * StiLoadDialog, it keeps the viewer reference and raises no completion event.
 */
using System;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Viewer
{
    public sealed class StiLoadDropDialog
    {
        #region Fields
        private StiWpfViewerControl viewerControl;
        private FileStream file;
        private SaveLoad.StiDocumentSLService service;
        private bool isStoped = false;
        private StiReport report;
        private Exception loadException;
        #endregion

        #region Methods
        public void Load(string fileName)
        {
            // EndsWith here is case-sensitive, so "a.MDC" is rejected and the method returns
            // without any message.
            string[] exts = { ".mdc", ".mdz", ".mdx" };
            bool isExtMatch = false;
            for (int i = 0; i < exts.Length; i++)
            {
                if (fileName.EndsWith(exts[i])) isExtMatch = true;
            }

            if (!isExtMatch) return;

            // The password window is not modal, so loading goes on in its Closed handler, with the
            // Password it holds once it closes with OK.
            if (fileName.Substring(fileName.Length - 4, 4) == ".mdx")
            {
                Wpf.StiLoadPasswordWindow passForm = new Wpf.StiLoadPasswordWindow();
                passForm.ParentPopup = this.viewerControl;
                passForm.FileName = fileName;
                passForm.Closed += delegate
                {
                    // Cancelling the password window leaves the viewer unchanged and never opens
                    // the file.
                    if (passForm.DialogResult) Load(fileName, passForm.Password);
                };
                passForm.Show();
            }
            else
            {
                Load(fileName, string.Empty);
            }
        }

        private void Load(string fileName, string passw)
        {
            // The progress window is created for WPF with the window that hosts the viewer as its
            // owner.
            this.viewerControl.progress = StiGuiOptions.GetProgressInformation(Wpf.StiWindowHelper.FindWindow(this.viewerControl), Base.StiGuiMode.Wpf);
            this.viewerControl.progress.IsMarquee = true;

            // With no share mode given, other processes may only read the file while it is open
            // here.
            file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            if (file == null) return;
            service = null;

            // Packed ".mdx" files use the encrypted service keyed with the password, other packed
            // files CydeRoedDocumentSLService, and unpacked files the XML service.
            if (StiReport.IsPackedFile(file)) //check zip magick
            {
                if (fileName.Substring(fileName.Length - 4, 4) == ".mdx")
                {
                    service = new SaveLoad.StiEncryptedDocumentSLService();
                    ((SaveLoad.StiEncryptedDocumentSLService)service).Key = passw;
                }
                else
                    service = new SaveLoad.CydeRoedDocumentSLService();
            }
            else
                service = new SaveLoad.StiXmlDocumentSLService();

            service.Loading += new EventHandler(OnLoading);

            BackgroundWorker worker = new BackgroundWorker();
            try
            {
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerAsync();

                this.viewerControl.progress.Start(StiLocalization.Get("Report", "LoadingReport"));

                // Blocks until the worker ends while letting WPF process input, so the progress
                // window can take a cancel.
                while (worker.IsBusy)
                    Wpf.StiWpfApplication.DoEvents();

                service.Loading -= new EventHandler(OnLoading);
                file.Flush();
                file.Close();

                this.viewerControl.progress.Close();
                this.viewerControl.progress = null;

                // isStoped is set by a cancel in OnLoading or by a failure in worker_DoWork; then
                // the viewer keeps its current report.
                if (!this.isStoped)
                {
                    this.viewerControl.Report = report;
                    this.viewerControl.LoadedReportFileName = fileName;
                }
            }
            finally
            {
                // The finally disposes the worker even if closing the progress window or assigning
                // the report throws.
                if (worker != null)
                {
                    ((IDisposable)worker).Dispose();
                }
            }

            // A failure kept by worker_DoWork is rethrown on the calling thread after the progress
            // window has closed.
            if (loadException != null)
            {
                Exception ex = loadException;
                loadException = null;
                throw ex;
            }
        }

        /// <summary>
        /// Runs on the worker thread; a StopProgressException means the user broke the load and
        /// isStoped is already set.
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
                // Other failures are logged and stop the load; the exception is kept only while
                // HideExceptions is off.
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
        /// Raised by the service while it loads; throwing here unwinds out of service.Load into
        /// worker_DoWork.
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
        #endregion

        #region Constructors
        public StiLoadDropDialog(StiWpfViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
        #endregion
    }
}
