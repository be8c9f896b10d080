/*
 * Lets the user choose a dashboard or report file and loads it into the viewer control, replacing
 * the report shown only if loading is not stopped. Run picks the file from the dialog or from the
 * caller, classifies it by extension as a report template or a rendered document and as encrypted
 * or not, asks for a password when needed, and opens a stream that GetLoadingService inspects to
 * choose a loader. DoLoad runs on a BackgroundWorker while the UI thread pumps messages, or
 * directly on the UI thread, and OnLoading can cancel it midway. The fields file, service,
 * isDocumentFile, isEncryptedFile and isStoped carry state between these steps. Clear nulls the
 * viewer reference, so once Run has cleared, a later Run needs a new instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Converters;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;

using Stimulsoft.Controls;
using Stimulsoft.Controls.DesktopIntegration;

using Stimulsoft.Base.Viewer;

namespace Stimulsoft.Dashboard.Viewer
{
    public class StiOpenDialog : IStiViewerOpenDialog
    {
        #region Methods
        /// <summary>
        /// With openDialog false no dialog is shown and fileName is used. A non-null fileName also
        /// replaces whatever the user picked in the dialog.
        /// </summary>
        public void Run(bool openDialog = true, string fileName = null, bool clearAfter = true, dynamic owner = null)
        {
            try
            {
                this.isStoped = false;
                // A global handler can cancel the open before any dialog appears.
                var stopped = StiOptions.Engine.GlobalEvents.InvokeLoadingDocumentInViewer(
                    this.viewerControl.Report);

                if (stopped) return;

                using (var of = new OpenFileDialog())
                {
                    InitializeOpenDialog(of);

                    // The || short-circuits, so ShowDialog is never called when openDialog is
                    // false.
                    if (!openDialog || (of.ShowDialog() == DialogResult.OK && of.FileName.Length > 0))
                    {
                        if (fileName != null)
                            of.FileName = fileName;

                        // The extension decides the kind, case-sensitively: ".mrz" gives a
                        // template that is not encrypted, ".mdx" a document that is encrypted, and
                        // ".MRT" counts as a document.
                        var fileExtension = Path.GetExtension(of.FileName);
                        this.isDocumentFile = IsDocument(fileExtension);
                        this.isEncryptedFile = IsEncrypted(fileExtension);

                        var password = string.Empty;
                        if (this.isEncryptedFile)
                        {
                            password = RequestPasswordForEncryptedFile(of.FileName);
                            // Null means the password dialog was cancelled. The return still
                            // passes through the outer finally.
                            if (password == null) return;
                        }

                        this.ShowAnimationInTaskbar();
                        SaveReportSaveLoadPath(of);

                        this.viewerControl.Progress = StiGuiOptions.GetProgressInformation(this.viewerControl.FindForm());
                        this.viewerControl.Progress.IsMarquee = true;

                        // FileShare.ReadWrite lets other processes keep the file open for writing
                        // while it is read here.
                        this.file = new FileStream(of.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                        // The stream must be open first, because GetLoadingService reads it to
                        // detect the format.
                        this.service = GetLoadingService(password);
                        this.service.Loading += OnLoading;

                        BackgroundWorker worker = null;

                        // The report is loaded into a fresh object, so the viewer's current report
                        // stays untouched until the load succeeds.
                        var newReport = StiReport.GetReport();

                        try
                        {
                            if (StiOptions.Engine.AllowProgressInThread)
                            {
                                worker = new BackgroundWorker { WorkerSupportsCancellation = true };
                                worker.DoWork += (a, b) => { DoLoad(newReport); };
                                worker.RunWorkerAsync();
                            }

                            if (this.isDocumentFile)
                                this.viewerControl.Progress.Start(StiLocalization.Get("Report", "LoadingReport"));

                            if (worker != null)
                            {
                                // Pumping messages while the worker runs keeps the UI and the
                                // progress window's cancel working. In this mode OnLoading does
                                // not pump itself.
                                while (worker.IsBusy)
                                {
                                    Application.DoEvents();
                                }
                            }
                            else DoLoad(newReport);
                        }
                        finally
                        {
                            // The loading handler is detached before the stream closes. The
                            // progress window is closed and released whether the load succeeded or
                            // not.
                            worker?.Dispose();
                            this.service.Loading -= OnLoading;

                            this.file.Close();
                            this.viewerControl.Progress.Close();
                            this.viewerControl.Progress = null;

                            // Only templates go through the compilation check, which may set
                            // isStoped.
                            if (!this.isDocumentFile)
                                CheckCompilation(newReport);

                            // isStoped is set by a user cancel, a load error or a refusal in
                            // CheckCompilation. In all of these the new report is discarded.
                            if (!this.isStoped)
                            {
                                if (this.isDocumentFile)
                                {
                                    // Documents are already rendered and need only their fonts.
                                    // Templates get styles and fonts and are then rendered.
                                    newReport.LoadDocumentFonts();
                                }
                                else
                                {
                                    newReport.ApplyStyles();
                                    newReport.LoadFonts();
                                    newReport.Render();
                                }

                                // The old report's caches are cleared before it is replaced.
                                this.viewerControl.ReportsCache.Clear();
                                StiCacheCleaner.Clean(this.viewerControl.Report);

                                this.viewerControl.Parameters.ParametersDialogModePassed = false;
                                this.viewerControl.Report = newReport;
                                this.viewerControl.RefreshViewer();
                            }
                        }

                        this.HideAnimationInTaskbar();
                    }
                }
            }
            finally
            {
                // When clearAfter is true, this runs on every exit path, including the early
                // returns.
                if (clearAfter)
                    Clear();
            }
        }

        void ShowAnimationInTaskbar()
        {
            // Taskbar progress needs the report's designer as owner. Without one, nothing is
            // shown.
            if (this.viewerControl.Report?.Designer == null) return;
            Windows7Taskbar.ShowTaskbarProgress(this.viewerControl.Report.Designer, Windows7Taskbar.ThumbnailProgressState.Indeterminate);
        }

        void HideAnimationInTaskbar()
        {
            Windows7Taskbar.HideTaskbarProgress();
        }

        #region OpenDialog
        private void InitializeOpenDialog(OpenFileDialog of)
        {
            InitializeOpenDialogPath(of);

            var docFilter = StiSLService.GetDocumentFilters(StiSLActions.Open);
            var repFilter = StiSLService.GetReportFilters(StiSLActions.Open);

            // The filter is a sequence of description|pattern pairs. The first pair covers all six
            // extensions, and the document and report filters follow it.
            of.Filter = string.Format("{0}|{1}|{2}|{3}",
                StiLocalization.Get("Cloud", "TextReports"),
                "*.mdc;*.mdz;*.mdx;*.mrt;*.mrz;*.mrx",
                docFilter,
                repFilter);

            of.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
            of.RestoreDirectory = true;
            of.AutoUpgradeEnabled = true;
        }

        private void InitializeOpenDialogPath(OpenFileDialog of)
        {
            #region Load ReportSaveLoadPath
            // Settings are reloaded so that a path saved by another instance is seen.
            StiSettings.Load();

            // A configured option takes precedence over the stored setting.
            string reportSaveLoadPath = StiOptions.Viewer.Windows.ReportSaveLoadPath;
            if (string.IsNullOrEmpty(reportSaveLoadPath))
            {
                reportSaveLoadPath = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);
            }

            // A remembered folder that no longer exists is ignored, and the dialog keeps its
            // default folder.
            if (!string.IsNullOrEmpty(reportSaveLoadPath) && Directory.Exists(reportSaveLoadPath))
            {
                of.InitialDirectory = reportSaveLoadPath;
            }

            #endregion
        }

        /// <summary>
        /// Returns the entered password on OK, and null on any other result.
        /// </summary>
        private string RequestPasswordForEncryptedFile(string fileName)
        {
            using (var form = new StiLoadPasswordForm(fileName))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    return form.Password;
            }

            return null;
        }

        /// <summary>
        /// Inside a running designer, a helper is found by reflection. Only an explicit false
        /// result stops loading, so a missing type or method lets it continue. Otherwise a template
        /// in compilation mode is stopped unless the option allows it or the user agrees to fall
        /// back to interpretation.
        /// </summary>
        private void CheckCompilation(StiReport newReport)
        {
            if (StiDesignerAppStatus.IsRunning)
            {
                var type = StiTypeFinder.GetType("Stimulsoft.Report.Design.StiCompilationModeHelper", false);
                var method = type?.GetMethod("IsAllowToOpen", BindingFlags.Public | BindingFlags.Static);
                var res = method?.Invoke(this.viewerControl?.FindForm(), new object[] { null, newReport });
                if (res is bool resBool)
                {
                    if (resBool == false)
                    {
                        this.isStoped = true;
                        return;
                    }
                }
            }
            else
            {
                // If report contains scripts then show warning message
                if (newReport.CalculationMode != StiCalculationMode.Compilation)
                    return; // no compilation 

                if (StiOptions.Viewer.AllowOpenDocumentWithCompilation)
                    return; // continue rendering

                // show warning message and ask user - continue or break rendering
                using (var safeForm = new StiSafeWarningForm())
                {
                    safeForm.Owner = this.viewerControl.FindForm();

                    if (safeForm.ShowDialog() == DialogResult.OK)
                        newReport.CalculationMode = StiCalculationMode.Interpretation;
                    else
                        this.isStoped = true; // break rendering
                }
            }
        }
        #endregion

        /// <summary>
        /// Only ".mdx" and ".mrx" count as encrypted.
        /// </summary>
        private bool IsEncrypted(string fileExtension)
        {
            if (fileExtension == ".mdx" || fileExtension == ".mrx")
                return true;

            return false;
        }

        /// <summary>
        /// Anything other than the three template extensions counts as a document, including an
        /// empty extension.
        /// </summary>
        private bool IsDocument(string fileExtension)
        {
            if (fileExtension == ".mrt" || fileExtension == ".mrz" || fileExtension == ".mrx") // it is report
                return false;

            return true;
        }

        private void SaveReportSaveLoadPath(OpenFileDialog of)
        {
            // Save ReportSaveLoadPath
            if (string.IsNullOrEmpty(StiOptions.Viewer.Windows.ReportSaveLoadPath))
            {
                StiSettings.Load();
                StiSettings.Set("Viewer", "ReportSaveLoadPath", Path.GetDirectoryName(of.FileName));
                StiSettings.Save();
            }
        }

        /// <summary>
        /// The content checks run in order: packed, then encrypted, then JSON, and XML is the
        /// fallback. Each check picks the document or report variant by isDocumentFile. The key is
        /// passed only to the encrypted services.
        /// </summary>
        private StiSLService GetLoadingService(string key)
        {
            if (StiReport.IsPackedFile(file))
            {
                if (this.isDocumentFile)
                    return new CydeRoedDocumentSLService();

                return new CydeRoedReportSLService();
            }

            if (StiReport.IsEncryptedFile(file))
            {
                if (this.isDocumentFile)
                    return new StiEncryptedDocumentSLService { Key = key };

                return new StiEncryptedReportSLService { Key = key };
            }

            if (StiReport.IsJsonFile(file))
            {
                if (this.isDocumentFile)
                    return new StiJsonDocumentSLService();

                return new StiJsonReportSLService();
            }

            if (this.isDocumentFile)
                return new StiXmlDocumentSLService();

            return new StiXmlReportSLService();
        }

        /// <summary>
        /// Runs on the worker thread or the UI thread. The cast relies on GetLoadingService having
        /// picked a variant that matches isDocumentFile.
        /// </summary>
        private void DoLoad(StiReport report)
        {
            try
            {
                if (this.isDocumentFile)
                {
                    ((StiDocumentSLService) service).Load(report, file);
                    // A document with no pages gets one blank page, so the viewer has something to
                    // show.
                    if (report.Pages.Count == 0)
                        report.Pages.Add(new StiPage());
                }
                else
                {
                    ((StiReportSLService) service).Load(report, file);
                }
            }
            catch (StopProgressException)
            {
            }
            catch (Exception e)
            {
                // A cancel already set isStoped in OnLoading. Other errors set it here and are
                // rethrown only when the log marks them important.
                this.isStoped = true;

                if (e.Log(this.viewerControl, "Load document...ERROR").IsImportant)
                    throw;
            }
        }

        /// <summary>
        /// Raised by the loading service during Load. Throwing here unwinds out of the service's
        /// Load call into DoLoad's StopProgressException handler.
        /// </summary>
        private void OnLoading(object sender, EventArgs e)
        {
            // Without a worker, this is the only place messages are pumped during a load, so the
            // cancel click can be seen.
            if (!StiOptions.Engine.AllowProgressInThread)
                Application.DoEvents();

            if (this.viewerControl.Progress.IsBreaked)
            {
                // The break flag is reset so the next load is not cancelled at once.
                this.viewerControl.Progress.IsBreaked = false;
                this.isStoped = true;
                throw new StopProgressException();
            }
        }

        #endregion

        #region Methods.Clear
        public void Clear()
        {
            this.service = null;
            this.viewerControl = null;
            this.file = null;
        }
        #endregion

        #region Fields
        private bool isEncryptedFile = false;
        /// <summary>
        /// This stays true until Run classifies the selected file.
        /// </summary>
        private bool isDocumentFile = true;
        private StiDashboardViewerControl viewerControl = null;

        private FileStream file = null;
        private StiSLService service = null;

        /// <summary>
        /// Reset at the start of each Run. Any step can set it to abandon the new report.
        /// </summary>
        private bool isStoped = false;
        #endregion

        #region Ctor
        public StiOpenDialog(StiDashboardViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
        #endregion
    }
}
