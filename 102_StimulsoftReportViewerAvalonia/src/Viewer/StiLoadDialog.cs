/*
 * Lets the user pick a report template or rendered document file from the desktop main window and
 * loads it into the viewer control. LoadAsync builds the picker filters, asks for a password for
 * .mdx and .mrx files, and chooses a load service by extension group and by probing the stream. It
 * then runs OnWorkerDoWork on a BackgroundWorker and polls it from the UI side. The worker, the
 * loading handlers and LoadAsync share state through the fields: the open stream, the chosen
 * service, the loaded report and the stop and dashboard flags. Templates are rendered after
 * loading; the result goes to the viewer unless loading stopped or a page is a dashboard.
 */
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using Avalonia.Platform.Storage;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Viewer.Avalonia.MessageBox;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using StiForm = System.Windows.Forms.Form;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public class StiLoadDialog
    {
        #region Fields
        /// <summary>
        /// Created anew for each load inside the viewer's progress container; its IsBreaked flag is
        /// read by the loading handlers to cancel a running load.
        /// </summary>
        private StiProgressControl progressControl;
        private StiViewerControl viewerControl;
        private StiDocumentSLService documentService;
        private StiReportSLService reportService;
        private IStorageFile file;
        /// <summary>
        /// Opened in LoadAsync, read by the worker thread, and disposed in the finally block once
        /// loading ends.
        /// </summary>
        private System.IO.Stream fileStream;
        private StiReport report;
        /// <summary>
        /// Set only after a load that was not stopped, but read at the end of every LoadAsync call,
        /// including when no file was picked.
        /// </summary>
        private bool isDashboard;
        /// <summary>
        /// Set by a cancel request in the loading handlers or by a load failure; it keeps the
        /// result from being assigned to the viewer.
        /// </summary>
        private bool isStoped;
        private bool needToShowDashboardError;
        #endregion

        #region Methods
        public async Task LoadAsync()
        {
            this.isStoped = false;
            this.needToShowDashboardError = false;

            this.viewerControl.CloseEditor();

            // When the global loading event reports that it took over the load, the file picker
            // and loading are skipped.
            if (!StiOptions.Engine.GlobalEvents.InvokeLoadingDocumentInViewer(this.viewerControl.CurrentReport))
            {
                // Only a classic desktop lifetime with a main window can host the picker;
                // otherwise nothing is loaded.
                var lifetime = global::Avalonia.Application.Current?.ApplicationLifetime;

                // Получить главное окно приложения
                if (lifetime is IClassicDesktopStyleApplicationLifetime desktop && desktop.MainWindow != null)
                {
                    // Определение фильтров
                    string documentFiles = Base.Localization.StiLocalization
                    .Get("FileFilters", "DocumentFiles").Replace("(*.mdc)|*.mdc", "");

                    // If the localized filter text still holds a '|' after its pattern is removed,
                    // only the part before it is kept as the filter title.
                    int t = documentFiles.IndexOf("|");
                    if (t != -1)
                        documentFiles = documentFiles.Substring(0, t);

                    string reportFiles = Base.Localization.StiLocalization
                        .Get("FileFilters", "ReportFiles").Replace("(*.mrt)|*.mrt", "");

                    t = reportFiles.IndexOf("|");
                    if (t != -1)
                        reportFiles = reportFiles.Substring(0, t);

                    var options = new FilePickerOpenOptions
                    {
                        Title = Base.StiHint.CreateHint(Base.Localization.StiLocalization
                        .Get("FormViewer", "Open")),

                        FileTypeFilter = new[]
                        {
                            new FilePickerFileType(Base.Localization.StiLocalization.Get("Cloud", "TextReports"))
                            {
                                // The first filter offers both groups together, so any supported
                                // file can be picked without switching filters.
                                Patterns = new[] { "*.mdc", "*.mdz", "*.mdx", "*.mrt", "*.mrz", "*.mrx" }
                            },
                            new FilePickerFileType(documentFiles)
                            {
                                Patterns = new[] { "*.mdc", "*.mdz", "*.mdx" }
                            },
                            new FilePickerFileType(reportFiles)
                            {
                                Patterns = new[] { "*.mrt", "*.mrz", "*.mrx" }
                            }
                        }
                    };

                    var files = await desktop.MainWindow.StorageProvider.OpenFilePickerAsync(options);
                    // The picker may return an empty list when cancelled; FirstOrDefault then
                    // yields null and the method returns.
                    this.file = files.FirstOrDefault();

                    if (this.file == null)
                        return;

                    // Lowercased so that an extension such as ".MRT" matches the comparisons
                    // below.
                    string fileExt = System.IO.Path.GetExtension(this.file.Name).ToLowerInvariant();

                    // Проверить есть ли пароль
                    bool isReport = false;
                    if (fileExt == ".mrt" || fileExt == ".mrz" || fileExt == ".mrx")
                        isReport = true;

                    string key = null;
                    // Only these two extensions prompt for a password; an empty or cancelled entry
                    // aborts before any stream is opened.
                    if (fileExt == ".mdx" || fileExt == ".mrx")
                    {
                        key = await new StiLoadPasswordWindow(file.Name).ShowDialog<string>(desktop.MainWindow);
                        if (string.IsNullOrEmpty(key))
                            return;
                    }

                    // Добавить ProgressControl
                    this.progressControl = new StiProgressControl
                    {
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        IsVisible = false
                    };

                    // Removes any progress control left from an earlier load so only the new one
                    // is shown.
                    this.viewerControl.progressContainer.Children.Clear();
                    this.viewerControl.progressContainer.Children.Add(progressControl);

                    // Установить начальные установки
                    this.progressControl.progressBarInformation.IsIndeterminate = true;

                    this.fileStream = await this.file.OpenReadAsync();

                    // Both are reset because the worker uses documentService being non-null to
                    // choose the document branch.
                    this.documentService = null;
                    this.reportService = null;
                    if (isReport)
                    {
                        // Probes run in order: packed, then encrypted, then JSON, with XML as the
                        // fallback; the password key is given only to the encrypted services.
                        if (StiReport.IsPackedFile(fileStream))
                            this.reportService = new CydeRoedReportSLService();
                        else if (StiReport.IsEncryptedFile(fileStream))
                        {
                            this.reportService = new StiEncryptedReportSLService();
                            ((StiEncryptedReportSLService)this.reportService).Key = key;
                        }
                        else if (StiReport.IsJsonFile(fileStream))
                            this.reportService = new StiJsonReportSLService();
                        else
                            this.reportService = new StiXmlReportSLService();
                    }
                    else
                    {
                        if (StiReport.IsPackedFile(fileStream))
                            this.documentService = new CydeRoedDocumentSLService();
                        else if (StiReport.IsEncryptedFile(fileStream))
                        {
                            this.documentService = new StiEncryptedDocumentSLService();
                            ((StiEncryptedDocumentSLService)this.documentService).Key = key;
                        }
                        else if (StiReport.IsJsonFile(fileStream))
                            this.documentService = new StiJsonDocumentSLService();
                        else
                            this.documentService = new StiXmlDocumentSLService();
                    }

                    // Subscribed so the handlers can abort Load by throwing StopProgressException
                    // when the user cancels.
                    if (isReport)
                        this.reportService.Loading += OnReportLoading;
                    else
                        this.documentService.Loading += OnDocumentLoading;
                    this.viewerControl.InvokeReportOpened(this.file);

                    try
                    {
                        // Старт Loading процедуры
                        using (var worker = new BackgroundWorker())
                        {
                            worker.WorkerSupportsCancellation = true;
                            worker.DoWork += OnWorkerDoWork;

                            // Loading runs on a worker thread; the loop below yields to the UI
                            // every 50 ms so the cancel button and Escape key still respond.
                            worker.RunWorkerAsync();

                            while (worker.IsBusy)
                            {
                                await Task.Delay(50);
                            }

                            // Returns early here; the stream is still disposed by the finally
                            // block.
                            if (this.needToShowDashboardError)
                            {
                                await StiDashboardNotSupportedWindow.RunAsync(null);
                                return;
                            }

                            if (isReport)
                                this.reportService.Loading -= OnReportLoading;
                            else
                                this.documentService.Loading -= OnDocumentLoading;

                            // Guards against the worker ending without producing a report.
                            if (this.report == null) return;

                            if (isReport)
                            {
                                this.progressControl.progressBarInformation.IsIndeterminate = false;

                                try
                                {
                                    // Progress is wired to the control during rendering;
                                    // CompiledReport replaces the report when compilation produced
                                    // one.
                                    this.report.Progress = new StiAvaloniaProgressInformation(progressControl);
                                    this.report.RenderWithWpf(false);
                                    this.report = report.CompiledReport ?? this.report;
                                }
                                catch
                                {
                                }

                                // Rendering exceptions are swallowed above, so this reset and the
                                // container cleanup below still run.
                                this.report.Progress = null;
                            }

                            this.progressControl.progressBarInformation.IsIndeterminate = false;
                            this.viewerControl.progressContainer.Children.Clear();

                            if (!this.isStoped)
                            {
                                // A report with any dashboard page is not shown; the message box
                                // after the picker branch reports it instead.
                                this.isDashboard = this.report.Pages.Cast<StiPage>().Any(p => p.IsDashboard);

                                if (!this.isDashboard)
                                {
                                    this.viewerControl.Report = this.report;
                                    this.viewerControl.LoadedReportFileName = this.file.Name;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit from the try block, including the early returns.
                        this.fileStream?.Dispose();
                        this.fileStream = null;
                    }
                }
            }

            if (this.isDashboard)
            {
                await StiMessageBox.ShowAsync(null,
                    $"{Base.Localization.Loc.Get("HelpViewer", "DashboardContains1")} {Base.Localization.Loc.Get("HelpViewer", "DashboardContains2")} {Base.Localization.Loc.Get("HelpViewer", "DashboardContains3")}",
                    Base.Localization.Loc.Get("FormViewer", "title"),
                    StiMessageBoxButton.OK,
                    StiMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread and returns its result only through the report and
        /// flag fields.
        /// </summary>
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.report = StiReport.GetReport();

                if (this.documentService != null)
                {
                    // Rendered documents load their embedded fonts and are marked as documents so
                    // they are shown without rendering.
                    this.documentService.Load(this.report, this.fileStream);

                    this.report.LoadDocumentFonts();
                    this.report.IsDocument = true;
                }
                else
                {
                    // Templates get their styles applied and fonts loaded before LoadAsync renders
                    // them.
                    this.reportService?.Load(this.report, this.fileStream);

                    this.report.ApplyStyles();
                    this.report.LoadFonts();
                }

                this.report.CalculationMode = StiCalculationMode.Interpretation;
            }
            catch (Base.Serializing.StiDashboardNotSupportedException)
            {
                // Shown later by LoadAsync on the UI side rather than from this worker thread.
                this.needToShowDashboardError = true;
            }
            catch (StopProgressException)
            {
                // Process stoped
            }
            catch (Exception ex)
            {
                // Marks the load as stopped so LoadAsync does not hand a partial report to the
                // viewer.
                this.isStoped = true;

                StiLogService.Write(this.viewerControl.GetType(), "Load document...ERROR");
                StiLogService.Write(this.viewerControl.GetType(), ex);

                Base.StiExceptionProvider.Show(ex, false, (StiForm)null);

                // A rethrown exception is captured by the BackgroundWorker and reported through
                // RunWorkerCompleted, so it does not reach the polling loop in LoadAsync.
                if (!StiOptions.Engine.HideExceptions)
                    throw;
            }
        }

        /// <summary>
        /// Raised by the document service while loading; on a cancel request it clears the flag for
        /// reuse and throws StopProgressException, which unwinds Load into the matching catch in
        /// OnWorkerDoWork.
        /// </summary>
        private void OnDocumentLoading(object sender, EventArgs e)
        {
            if (this.progressControl == null) return;

            if (this.progressControl.IsBreaked)
            {
                this.progressControl.IsBreaked = false;
                this.isStoped = true;

                throw new StopProgressException();
            }
        }

        /// <summary>
        /// Same cancel check as OnDocumentLoading, attached to the report service when a template
        /// is loaded.
        /// </summary>
        private void OnReportLoading(object sender, EventArgs e)
        {
            if (this.progressControl == null) return;

            if (this.progressControl.IsBreaked)
            {
                this.progressControl.IsBreaked = false;
                this.isStoped = true;

                throw new StopProgressException();
            }
        }

        /// <summary>
        /// Drops the service and file references only; the last loaded report and the flags are
        /// kept.
        /// </summary>
        public void Clear()
        {
            this.documentService = null;
            this.reportService = null;
            this.file = null;
        }

        public StiLoadDialog(StiViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
        #endregion
    }
}
