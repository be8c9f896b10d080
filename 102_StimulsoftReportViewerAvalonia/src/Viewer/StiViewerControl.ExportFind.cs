/*
 * Lets the viewer control export the shown report, save it, and search its text. Word and ODT
 * exports show a setup dialog owned by the desktop main window, get a target file from the save
 * picker, and write the report into it. Export menu items carry their export service in Tag, and
 * OnProcessExport picks the matching export method from that service's type. Search keeps one
 * StiAvaloniaFindHelper per query: the first request runs a background search, later requests step
 * through its matches, and ClearFind discards the helper when the text or options change or the
 * find bar closes. Toolbar and pointer handlers forward to the viewer's Invoke and On methods.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Viewer.Avalonia;
using Stimulsoft.Report.Viewer.Avalonia.Events;
using Stimulsoft.Report.Viewer.Avalonia.Exceptions;
using Stimulsoft.Report.Viewer.Avalonia.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.MessageBox;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer {
    #region Export
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl {
        /// <summary>
        /// Exports in awaited steps. The setup dialog must close with true, since false or null
        /// cancels. Its settings then get the report's current print page. The save picker must
        /// return a file, since null cancels. The stream is written, flushed, and disposed by the
        /// using block before the optional open. Outside a classic desktop lifetime nothing
        /// happens, because the dialogs need desktop.MainWindow as their owner.
        /// </summary>
        public static async Task ExportWord2007Async(StiReport report) {
            if (report == null) return;
            try {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop) {
                    var exportService = new StiWordExportService();
                    var setupWindow = new StiWord2007ExportSetupWindow();
                    var result = await setupWindow.ShowDialog<bool?>(desktop.MainWindow);
                    if (result != true) return;
                    var exportSettings = setupWindow.GetExportSettings();
                    // Copying CurrentPrintPage gives a current-page range in the settings the page
                    // the report is on.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;
                    var filePickerOptions = new FilePickerSaveOptions {
                        Title = Base.StiHint.CreateHint(exportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".docx",
                        FileTypeChoices =
                        [
                            new FilePickerFileType(setupWindow.GetFilterTitle()) {
                                Patterns = setupWindow.GetFilterPatterns(),
                                MimeTypes = ["text/*"]
                            }
                        ],
                        ShowOverwritePrompt = true
                    };
                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(filePickerOptions);
                    if (file == null) return;
                    using (var stream = await file.OpenWriteAsync()) {
                        exportService.ExportWord(report, stream, exportSettings);
                        await stream.FlushAsync();
                    }
                    // OpenAfterExport is read from the setup window after the dialog has closed
                    // and the file has been written and flushed.
                    if (setupWindow.OpenAfterExport)
                        StiProcessHelper.Start(file.TryGetLocalPath());
                }
            } catch {
                throw;
            }
        }

        /// <summary>
        /// Same flow as ExportWord2007Async, but with the ODT service, the ODT setup window and a
        /// .odt default extension, so a change to one flow usually belongs in both.
        /// </summary>
        public static async Task ExportOdtAsync(StiReport report) {
            if (report == null) return;
            try {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop) {
                    var exportService = new StiOdtExportService();
                    var setupWindow = new StiOdtExportSetupWindow();
                    var result = await setupWindow.ShowDialog<bool?>(desktop.MainWindow);
                    if (result != true) return;
                    var exportSettings = setupWindow.GetExportSettings();
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;
                    var filePickerOptions = new FilePickerSaveOptions {
                        Title = Base.StiHint.CreateHint(exportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".odt",
                        FileTypeChoices =
                        [
                            new FilePickerFileType(setupWindow.GetFilterTitle()) {
                                Patterns = setupWindow.GetFilterPatterns(),
                                MimeTypes = ["text/*"]
                            }
                        ],
                        ShowOverwritePrompt = true
                    };
                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(filePickerOptions);
                    if (file == null) return;
                    using (var stream = await file.OpenWriteAsync()) {
                        exportService.ExportOdt(report, stream, exportSettings);
                        await stream.FlushAsync();
                    }
                    if (setupWindow.OpenAfterExport)
                        StiProcessHelper.Start(file.TryGetLocalPath());
                }
            } catch {
                throw;
            }
        }
    }
    #endregion Export

    public partial class StiViewerControl {
        #region Button Save Click
        /// <summary>
        /// Occurs when the user clicks the Save button.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler ClickSaveButton;

        /// <summary>
        /// Occurs when the user clicks the Save button.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="sendEMail">Whether the document is sent by e-mail.</param>
        protected virtual async System.Threading.Tasks.Task OnClickSaveButton(object sender, bool sendEMail) {
            // The dialog gets this control and the e-mail flag. Clear runs only after SaveAsync
            // completes; if SaveAsync throws, Clear is skipped and the exception goes to the
            // caller.
            var saveDialog = new StiSaveDialog(this, sendEMail);
            await saveDialog.SaveAsync();
            saveDialog.Clear();
        }

        /// <summary>
        /// Any subscriber to ClickSaveButton replaces the built-in save dialog completely: the
        /// event is raised and the method returns without calling OnClickSaveButton. Exceptions
        /// from either path go to StiAvaloniaExceptionProvider instead of propagating to the
        /// caller.
        /// </summary>
        public async System.Threading.Tasks.Task InvokeClickSaveButtonAsync() {
            try {
                if (this.ClickSaveButton != null) {
                    this.ClickSaveButton(this, EventArgs.Empty);
                    return;
                }

                await OnClickSaveButton(this, false);
            } catch (Exception e) {
                await StiAvaloniaExceptionProvider.RunAsync(e);
            }
        }
        #endregion

        #region SubmenuOpened
        /// <summary>
        /// Refreshes the export items from the viewer's current state each time the save submenu
        /// opens, rather than only once.
        /// </summary>
        private void ButtonSaveItems_SubmenuOpened(object sender, RoutedEventArgs e) {
            StiExportMenuHelper.UpdateExportSettings(this, this.buttonSaveItems);
        }
        #endregion

        #region Button export
        /// <summary>
        /// Occurs when the user clicks an element of the save menu.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler ProcessExport;

        /// <summary>
        /// Occurs when the user clicks an element of the save menu.
        /// </summary>
        /// <param name="service">Export service.</param>
        protected virtual async System.Threading.Tasks.Task OnProcessExport(StiExportService service) {
            // Most services are matched by exact type, so a subclass of, for example,
            // StiPdfExportService matches none of those branches. The image, data and Excel cases
            // use is, so any service derived from those types is handled. These three checks come
            // last, so a type matched exactly above never reaches them. A service that matches no
            // branch is ignored.
            if (service.GetType() == typeof(StiPdfExportService))
                await ExportPdfAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiTxtExportService))
                await ExportTxtAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiXpsExportService))
                await ExportXpsAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiPowerPointExportService))
                await ExportPpt2007Async(this.CurrentReport);
            else if (service.GetType() == typeof(StiHtmlExportService))
                await ExportHtmlAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiHtml5ExportService))
                await ExportHtml5Async(this.CurrentReport);
            else if (service.GetType() == typeof(StiMhtExportService))
                await ExportMhtAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiOdsExportService))
                await ExportOdsAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiRtfExportService))
                await ExportRtfAsync(this.CurrentReport);
            else if (service.GetType() == typeof(StiWordExportService))
                await ExportWord2007Async(this.CurrentReport);
            else if (service.GetType() == typeof(StiOdtExportService))
                await ExportOdtAsync(this.CurrentReport);
            else if (service is StiImageExportService)
                await ExportImageAsync(this.CurrentReport);
            else if (service is StiDataExportService)
                await ExportDataAsync(this.CurrentReport);
            else if (service is StiExcelExportService)
                await ExportExcelAsync(this.CurrentReport);
        }

        /// <summary>
        /// As with the save button, a ProcessExport subscriber takes over. It receives the export
        /// service as sender, and the built-in export is skipped. Failures from either path go to
        /// StiAvaloniaExceptionProvider.
        /// </summary>
        public async System.Threading.Tasks.Task InvokeProcessExport(StiExportService service) {
            try {
                if (this.ProcessExport != null) {
                    this.ProcessExport(service, EventArgs.Empty);
                    return;
                }

                await OnProcessExport(service);
            } catch (Exception e) {
                await StiAvaloniaExceptionProvider.RunAsync(e);
            }
        }
        #endregion
    }

    #region Find
    public partial class StiViewerControl {
        /// <summary>
        /// Set when a search starts and reset to null by ClearFind. The find methods use null here
        /// to choose between starting a new search and stepping through existing results.
        /// </summary>
        internal StiAvaloniaFindHelper FindHelper { get; private set; }

        #region ToolBar
        /// <summary>
        /// Toggles the find bar according to its current state.
        /// </summary>
        protected virtual void OnToolFindSwitch() {
            if (this.IsToolFindActivated) CloseFind();
            else OpenFind();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The editor and bookmark are closed even when there is no report or the bar is already
        /// open. The IsToolFindActivated check keeps TextBoxFind_KeyDown from being subscribed
        /// twice, because each open adds the handler and only CloseFind removes it.
        /// </summary>
        public void OpenFind() {
            CloseEditor();
            RemoveBookmark();
            if (this.CurrentReport == null) return;
            if (this.IsToolFindActivated) return;

            IsToolFindActivated = true;
            textBoxFind.Text = "";

            UpdateControlsState();

            textBoxFind.KeyDown += TextBoxFind_KeyDown;
            textBoxFind.Focus();
        }

        public void CloseFind() {
            if (this.CurrentReport == null) return;
            if (!this.IsToolFindActivated) return;

            IsToolFindActivated = false;
            // Pairs with the subscription in OpenFind. ClearFind then drops the helper and removes
            // highlights from every page.
            textBoxFind.KeyDown -= TextBoxFind_KeyDown;
            textBoxFind.Text = "";
            ClearFind();

            UpdateControlsState();
        }

        /// <summary>
        /// Handles Enter and the Next button. The first search for, say, "total" builds a helper
        /// and runs the background search. With three matches, the next press with the same text
        /// and options calls FindNext, redraws only the pages of the old and new match, and scrolls
        /// to the new one. If Match case is toggled between presses, the options differ from the
        /// helper's, so the old helper is cleared and a new search starts.
        /// </summary>
        private async Task ProcessStartFindAsync() {
            if (CurrentReport == null) return;
            if (Report == null) return;

            // Empty text works as a reset rather than a search.
            if (string.IsNullOrEmpty(textBoxFind.Text)) {
                ClearFind();
                return;
            }

            if (FindHelper != null && (FindHelper.FindText != textBoxFind.Text ||
                FindHelper.MatchCase != this.buttonFindMatchCaseSwitch.IsChecked.GetValueOrDefault() ||
                FindHelper.MatchWholeWord != this.buttonFindMatchWholeWordSwitch.IsChecked.GetValueOrDefault())) {
                ClearFind();
            }

            if (FindHelper != null) {
                // With one match, the first search already scrolled to it, so repeated presses
                // return here. With an empty result the helper is kept after the not-found
                // message, so pressing again with unchanged text also returns here, without
                // searching or showing the message again.
                if (FindHelper.FindedComponents.Count < 2) //if one component, select only for first time
                    return;

                // The previous match is captured before FindNext moves CurrentComponent, so the
                // pages of both matches can be redrawn.
                var oldComp = FindHelper.CurrentComponent;
                FindHelper.FindNext();
                UpdateFindResultInPages(oldComp, FindHelper.CurrentComponent);
                ScrollToComponent(FindHelper.CurrentComponent);
                return;
            } else {
                // Progress uses a 0 to 100 scale; FindHelper_ProgressChanged writes each reported
                // value into the bar.
                this.progressBarFind.Minimum = 0;
                this.progressBarFind.Maximum = 100;
                this.progressBarFind.Value = 0;
                this.progressBarFind.IsVisible = true;
                FindHelper = new StiAvaloniaFindHelper();
                FindHelper.ProgressChanged += FindHelper_ProgressChanged;

                // The text and switch states are copied here on the UI thread, so the worker reads
                // this snapshot instead of the controls.
                var findData = new StiFindData {
                    Text = textBoxFind.Text,
                    MatchCaseSwitch = buttonFindMatchCaseSwitch.IsChecked.GetValueOrDefault(),
                    MatchWholeWordSwitch = buttonFindMatchWholeWordSwitch.IsChecked.GetValueOrDefault()
                };

                // The search runs on a BackgroundWorker while this method polls IsBusy every 10
                // ms. Awaiting Task.Delay leaves the UI thread free for progress updates and input
                // during the search. The using declaration disposes the worker when the method
                // returns.
                using var findWorker = new BackgroundWorker();
                findWorker.WorkerSupportsCancellation = true;
                findWorker.DoWork += FindWorker_DoWork;
                findWorker.RunWorkerAsync(findData);
                while (findWorker.IsBusy)
                    await Task.Delay(10);

                this.progressBarFind.IsVisible = false;
                // During the wait the user can close the find bar. CloseFind then runs ClearFind,
                // which sets FindHelper to null, so the results are abandoned here.
                if (FindHelper == null) return;
                // When nothing is found, the helper stays. The same query is not searched again
                // until the text or options change or the bar is closed.
                if (FindHelper.FindedComponents == null || FindHelper.FindedComponents.Count == 0) {
                    await StiMessageBox.ShowAsync(null,
                        Base.Localization.StiLocalization.Get("Editor", "CantFind"),
                        Base.Localization.StiLocalization.Get("FormViewer", "title"),
                        StiMessageBoxButton.OK, StiMessageBoxImage.Information);
                    return;
                }
                ScrollToComponent(FindHelper.CurrentComponent);
            }

            // Only a fresh search reaches this call and highlights every shown page. Stepping
            // returns earlier, after redrawing just the pages of the old and new match.
            ShowFindResultInPages();
        }

        /// <summary>
        /// Mirrors ProcessStartFindAsync but calls FindPrevious when stepping. A fresh search
        /// starts the same way, so the first press scrolls to the helper's CurrentComponent in both
        /// directions.
        /// </summary>
        private async Task ProcessFindPreviousAsync() {
            if (CurrentReport == null) return;
            if (Report == null) return;

            if (string.IsNullOrEmpty(textBoxFind.Text)) {
                ClearFind();
                return;
            }

            if (FindHelper != null && (FindHelper.FindText != textBoxFind.Text ||
                FindHelper.MatchCase != this.buttonFindMatchCaseSwitch.IsChecked.GetValueOrDefault() ||
                FindHelper.MatchWholeWord != this.buttonFindMatchWholeWordSwitch.IsChecked.GetValueOrDefault())) {
                ClearFind();
            }

            if (FindHelper != null) {
                if (FindHelper.FindedComponents.Count < 2) //if one component, select only for first time
                    return;

                var oldComp = FindHelper.CurrentComponent;
                FindHelper.FindPrevious();
                UpdateFindResultInPages(oldComp, FindHelper.CurrentComponent);
                ScrollToComponent(FindHelper.CurrentComponent);
                return;
            } else {
                this.progressBarFind.Minimum = 0;
                this.progressBarFind.Maximum = 100;
                this.progressBarFind.Value = 0;
                this.progressBarFind.IsVisible = true;
                FindHelper = new StiAvaloniaFindHelper();
                FindHelper.ProgressChanged += FindHelper_ProgressChanged;

                var findData = new StiFindData {
                    Text = textBoxFind.Text,
                    MatchCaseSwitch = buttonFindMatchCaseSwitch.IsChecked.GetValueOrDefault(),
                    MatchWholeWordSwitch = buttonFindMatchWholeWordSwitch.IsChecked.GetValueOrDefault()
                };

                using var findWorker = new BackgroundWorker();
                findWorker.WorkerSupportsCancellation = true;
                findWorker.DoWork += FindWorker_DoWork;
                findWorker.RunWorkerAsync(findData);
                while (findWorker.IsBusy)
                    await Task.Delay(10);

                this.progressBarFind.IsVisible = false;
                if (FindHelper == null) return;
                if (FindHelper.FindedComponents == null || FindHelper.FindedComponents.Count == 0) {
                    await StiMessageBox.ShowAsync(null,
                        Base.Localization.StiLocalization.Get("Editor", "CantFind"),
                        Base.Localization.StiLocalization.Get("FormViewer", "title"),
                        StiMessageBoxButton.OK, StiMessageBoxImage.Information);
                    return;
                }
                ScrollToComponent(FindHelper.CurrentComponent);
            }

            ShowFindResultInPages();
        }

        /// <summary>
        /// Redraws find highlights only on the pages currently shown.
        /// </summary>
        private void ShowFindResultInPages() {
            if (showingPages == null)
                return;

            if (showingPages.Count == 0)
                return;

            foreach (var pageInfo in this.showingPages)
                pageInfo.ShowFindResults();
        }

        /// <summary>
        /// Redraws the page of the previous match and the page of the new one, so both show the
        /// moved current match. Moving from a match on page 2 to one on page 3 redraws pages 2 and
        /// 3; two matches on one page redraw it once.
        /// </summary>
        private void UpdateFindResultInPages(StiComponent oldComp, StiComponent newComp) {
            if (oldComp.Page == newComp.Page) {
                this.allPagesInfo.FirstOrDefault(x => x.Page == newComp.Page).ShowFindResults();
            } else {
                this.allPagesInfo.FirstOrDefault(x => x.Page == oldComp.Page).ShowFindResults();
                this.allPagesInfo.FirstOrDefault(x => x.Page == newComp.Page).ShowFindResults();
            }
        }

        /// <summary>
        /// Clears highlights on all pages, not only the shown ones, because pages highlighted by
        /// ShowFindResultInPages may have scrolled out of view since.
        /// </summary>
        private void RemoveAllFindResultInPages() {
            if (allPagesInfo == null)
                return;

            if (this.allPagesInfo.Count == 0)
                return;

            foreach (var pageInfo in allPagesInfo)
                pageInfo.RemoveFindResults();
        }

        /// <summary>
        /// Lets the helper clear its own state before the reference is dropped, then removes all
        /// page highlights. The next search then builds a new helper.
        /// </summary>
        private void ClearFind() {
            if (FindHelper != null) {
                FindHelper.ClearFind();
                FindHelper = null;
            }
            RemoveAllFindResultInPages();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on the worker thread with the snapshot taken by the find methods. StartFind fills
        /// FindHelper's matches, which the UI thread reads once IsBusy turns false.
        /// </summary>
        private void FindWorker_DoWork(object sender, DoWorkEventArgs e) {
            var findData = (StiFindData)e.Argument;
            FindHelper.StartFind(findData.Text, CurrentReport, findData.MatchCaseSwitch, findData.MatchWholeWordSwitch);
        }

        /// <summary>
        /// Progress can arrive from the worker thread, so the value is posted to the UI thread. The
        /// post is not awaited, so the search does not wait for the bar to update.
        /// </summary>
        private void FindHelper_ProgressChanged(object sender, StiFindProgressChangedEventArgs e) {
            Dispatcher.UIThread.InvokeAsync<double>(() => {
                return this.progressBarFind.Value = e.Value;
            });
        }

        /// <summary>
        /// Marking the event handled stops the click from bubbling to parent controls.
        /// </summary>
        private void ButtonToolFindSwitch_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            OnToolFindSwitch();
        }

        /// <summary>
        /// Enter searches forward; Ctrl+F and Escape close the bar. The Ctrl+F test checks that the
        /// modifiers equal Control exactly, so Ctrl+Shift+F does not close the bar.
        /// </summary>
        private async void TextBoxFind_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                e.Handled = true;
                await ProcessStartFindAsync();
            }

            if (e.Key == Key.F && e.KeyModifiers == KeyModifiers.Control) {
                e.Handled = true;
                CloseFind();
            }

            if (e.Key == Key.Escape) {
                e.Handled = true;
                CloseFind();
            }
        }

        private void ButtonFindClose_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            CloseFind();
        }

        /// <summary>
        /// Handled is set before the await, because the handler returns to the routed-event
        /// dispatch at its first await.
        /// </summary>
        private async void ButtonFindPrevious_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            await ProcessFindPreviousAsync();
        }

        private async void ButtonFindNext_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            await ProcessStartFindAsync();
        }
        #endregion
    }
    #endregion

    #region ToolBarEvents
    public partial class StiViewerControl {

        #region Save
        /// <summary>
        /// Please use the OnClickSaveButton method.
        /// </summary>
        internal async void ButtonSaveDocumentFile_Click(object sender, RoutedEventArgs e) {
            // Goes through InvokeClickSaveButtonAsync, so a ClickSaveButton subscriber can replace
            // the built-in dialog.
            await InvokeClickSaveButtonAsync();
        }
        #endregion

        #region Submenu
        /// <summary>
        /// Please use the OnProcessExport method.
        /// </summary>
        internal async void MenuItemExport_Click(object sender, RoutedEventArgs e) {
            try {
                CloseEditor();
                // The export service comes from the clicked MenuItem's Tag; a Tag that is not an
                // export service leads to no export.
                var service = (sender as MenuItem).Tag as StiExportService;
                if (service != null)
                    await InvokeProcessExport(service);
            } catch (IOException) { } catch (Exception ex) {
                // InvokeProcessExport already passes its own failures to
                // StiAvaloniaExceptionProvider. This logging therefore covers failures raised
                // before that call, such as in CloseEditor or while reading the Tag. An
                // IOException is dropped without logging.
                StiLogService.Write(this.GetType(), "Export document...ERROR");
                StiLogService.Write(this.GetType(), ex);
            }
        }
        #endregion

        #region Submenu
        private void MenuItemSendEMail_Click(object sender, RoutedEventArgs e) {
        }
        #endregion

        #region Print
        /// <summary>
        /// Please use the OnReportPrint method.
        /// </summary>
        private async void ButtonPrint_Click(object sender, RoutedEventArgs e) {
            // The print, open and page handlers here mark the click handled and forward to the
            // viewer's matching Invoke or On method.
            e.Handled = true;
            await InvokeReportPrintAsync();
        }
        #endregion

        #region Open
        /// <summary>
        /// Please use the OnReportOpen method.
        /// </summary>
        private async void ButtonOpen_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            await InvokeReportOpen();
        }
        #endregion

        #region Close
        /// <summary>
        /// Please use the OnReportClose method.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e) {
            InvokeClose();
        }
        #endregion

        #region PageFirst
        /// <summary>
        /// Please use the OnPageFirst method.
        /// </summary>
        private void ButtonPageFirst_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            OnPageFirst();
        }
        #endregion

        #region PagePrevious
        /// <summary>
        /// Please use the OnPagePrevious method.
        /// </summary>
        private void ButtonPagePrevious_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            OnPagePrevious();
        }
        #endregion

        #region PageGoTo
        /// <summary>
        /// Please use the OnPageGoTo method.
        /// </summary>
        private async void ButtonPageGoTo_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            await OnPageGoToAsync();
        }
        #endregion

        #region PageNext
        /// <summary>
        /// Please use the OnPageNext method.
        /// </summary>
        private void ButtonPageNext_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            OnPageNext();
        }
        #endregion

        #region PageLast
        /// <summary>
        /// Please use the OnPageLast method.
        /// </summary>
        private void ButtonPageLast_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            OnPageLast();
        }
        #endregion

        #region PageNew
        /// <summary>
        /// Please use the OnPageNew method.
        /// </summary>
        private void ButtonPageNew_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            InvokePageNew();
        }
        #endregion

        #region PageDelete
        /// <summary>
        /// Please use the OnPageDelete method.
        /// </summary>
        private async void ButtonPageDelete_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            await InvokePageDeleteAsync();
        }
        #endregion

        #region PageSize
        /// <summary>
        /// Please use the OnPageSize method.
        /// </summary>
        private async void ButtonPageSize_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            await InvokePageSizeAsync();
        }
        #endregion

        /// <summary>
        /// When the pointer leaves the view, each component still recorded as under the pointer
        /// gets a leave notification, so no hover state outlives the pointer. Both the component's
        /// own MouseLeave and the viewer's MouseLeaveComponent are raised.
        /// </summary>
        private void View_PointerExited(object sender, PointerEventArgs e) {
            if (this.componentsMouseOver != null) {
                foreach (StiComponent comp in this.componentsMouseOver.Values) {
                    comp.InvokeMouseLeave(comp, EventArgs.Empty);
                    InvokeMouseLeaveComponent(comp, EventArgs.Empty);
                    // Chart interaction leave handling runs only when
                    // StiOptions.Viewer.InteractionChartOnFirstLook is off.
                    if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                        ProcessChartInteractionMouseLeave(comp);
                }
                // Clearing afterwards means the next pointer entry starts with no hovered
                // components, and the same leaves are not sent again.
                this.componentsMouseOver.Clear();
            }
        }

        private void View_PointerWheelChanged(object sender, PointerWheelEventArgs e) {
        }
    }
    #endregion
}
