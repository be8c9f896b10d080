/*
 * Deletes rendered pages, raises the viewer's public and interaction events, tracks scroll state,
 * chooses icons and visibility for export services, and runs four static export flows. Most Invoke
 * helpers raise an event and return whether a subscriber marked the work as processed, so callers
 * run their own handling only when that result is false. The export flows share one fixed
 * sequence: check the report and the desktop main window, show a modal setup dialog, read its
 * settings, ask for a target file, write the report into that file's stream, then optionally open
 * the file. A step runs only if the one before it succeeded, and a cancel at any point ends the
 * flow without writing.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Events;
using Stimulsoft.Report.Viewer.Avalonia.MessageBox;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        #region Methods
        /// <summary>
        /// Asks the user to confirm, then removes the page at CurrentPrintPage, moves the selection
        /// to a valid page and rebuilds the views that depend on the page list.
        /// </summary>
        public async Task InvokePageDeleteAsync()
        {
            // With no report loaded, no confirmation dialog is shown.
            if (CurrentReport == null)
                return;

            if (await StiMessageBox.ShowAsync(null, StiLocalization.Get("FormViewer", "qnPageDelete"), StiLocalization.Get("FormViewer", "title"),
                StiMessageBoxButton.YesNo, StiMessageBoxImage.Question) == StiMessageBoxResult.Yes)
            {
                // The index is captured before CurrentPrintPage may be decremented, so the page
                // removed is the one that was selected. Example: with 5 pages and page 4 selected,
                // index stays 4 and CurrentPrintPage becomes 3.
                int index = CurrentPrintPage;
                if (CurrentPrintPage == CurrentReport.RenderedPages.Count - 1)
                    CurrentPrintPage--;

                // The page object is kept before removal so that RemovePageInfo can still receive
                // it afterwards.
                var pageInResult = CurrentReport.RenderedPages[index];
                CurrentReport.RenderedPages.RemoveAt(index);
                CurrentReport.IsEditedInViewer = true;
                RemovePageInfo(pageInResult);

                if (CurrentReport.RenderedPages.Count > 0)
                {
                    // Clamps the index to the shrunken list. Deleting page 1 of 3 leaves 2 pages,
                    // and index 1 now shows the page that followed. Deleting the last of 5 pages
                    // gives index 4, which is clamped to 3.
                    if (index >= CurrentReport.RenderedPages.Count) index = CurrentReport.RenderedPages.Count - 1;
                    this.CurrentPrintPage = index;
                }

                // Thumbnails, control state and the page counter are refreshed only after the
                // collection has changed, so they read the new page count.
                BuildThumbs();
                UpdateControlsState();
                RefreshPageNofM();
            }
        }

        public async Task InvokePageSizeAsync()
        {
            await Task.Delay(1);
        }

        /// <summary>
        /// The add and remove accessors forward to the routed event ReportOpenEvent, so handlers go
        /// through Avalonia's routing instead of a delegate field.
        /// </summary>
        public event EventHandler<RoutedEventArgs> ReportOpen
        {
            add { AddHandler(ReportOpenEvent, value); }
            remove { RemoveHandler(ReportOpenEvent, value); }
        }

        #region Events.Public
        /// <summary>
        /// Occurs when an active page has been changed.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler CurrentPageChanged;

        /// <summary>
        /// Virtual, so a derived control can extend it. With no subscribers the null-conditional
        /// call does nothing.
        /// </summary>
        protected virtual void OnCurrentPageChanged()
        {
            CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Refreshes the control's state.
        /// </summary>
        [Browsable(false)]
        public event EventHandler RefreshControlState;

        private void OnRefreshControlState()
        {
            RefreshControlState?.Invoke(this, EventArgs.Empty);
        }

        [Browsable(false)]
        public event StiReportOpenedInViewerEventHandler ReportOpened;

        /// <summary>
        /// Passes the storage file the report was opened from to subscribers inside the event
        /// arguments.
        /// </summary>
        internal void InvokeReportOpened(IStorageFile file)
        {
            ReportOpened?.Invoke(this, new StiReportOpenedInViewerEventArgs(file));
        }

        [Browsable(false)]
        public event ParametersSubmitProcessingEventHandler ParametersSubmitProcessing;

        /// <summary>
        /// Returns true only when a subscriber set Processed. With no subscribers it returns false
        /// and the caller continues with its own parameter submission. Subscribers receive the
        /// control's variables collection through the arguments.
        /// </summary>
        private bool InvokeParametersSubmitProcessing()
        {
            bool processed = false;
            if (this.ParametersSubmitProcessing != null)
            {
                var args = new ParametersSubmitProcessingEventArgs(this, this.controlVariables);
                this.ParametersSubmitProcessing(this, args);
                processed = args.Processed;
            }
            return processed;
        }

        [Browsable(false)]
        public event BookmarkProcessingEventHandler BookmarkProcessing;

        /// <summary>
        /// Follows the same pattern for bookmarks: false unless a subscriber handled the bookmark
        /// and set Processed.
        /// </summary>
        private bool InvokeBookmarkProcessing(StiBookmark bookmark)
        {
            bool processed = false;
            if (this.BookmarkProcessing != null)
            {
                var args = new BookmarkProcessingEventArgs(bookmark);
                this.BookmarkProcessing(this, args);
                processed = args.Processed;
            }
            return processed;
        }
        #endregion

        #region Events.Interaction
        /// <summary>
        /// Occurs when the mouse enter a component.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler MouseEnterComponent;

        /// <summary>
        /// Invokes interaction and MouseEnterComponent event.
        /// </summary>
        public void InvokeMouseEnterComponent(object sender, EventArgs e)
        {
            // The interaction step runs before the public event. A sender that is not a
            // StiComponent reaches the interaction method as null because of the as cast.
            this.InvokeMouseEnterComponentInteraction(sender as StiComponent);
            MouseEnterComponent?.Invoke(sender, e);
        }

        /// <summary>
        /// Occurs when the mouse leave a component.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler MouseLeaveComponent;

        /// <summary>
        /// Invokes interaction and MouseLeaveComponent event.
        /// </summary>
        public void InvokeMouseLeaveComponent(object sender, EventArgs e)
        {
            // Mirrors the enter handler: interaction first, then MouseLeaveComponent with the
            // original arguments.
            this.InvokeMouseLeaveComponentInteraction(sender as StiComponent);
            MouseLeaveComponent?.Invoke(sender, e);
        }

        /// <summary>
        /// Occurs when a user makes a double click on a component.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler DoubleClickComponent;

        /// <summary>
        /// Invokes DoubleClickComponent event.
        /// </summary>
        public void InvokeDoubleClickComponent(object sender, EventArgs e)
        {
            // Unlike the other component events, this one runs no interaction step and only raises
            // the event.
            DoubleClickComponent?.Invoke(sender, e);
        }

        /// <summary>
        /// Occurs when a user makes a click on a component.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler ClickComponent;

        /// <summary>
        /// Invokes interaction and ClickComponent event.
        /// </summary>
        public void InvokeClickComponent(object sender, EventArgs e)
        {
            // Runs the click interaction, then raises ClickComponent with EventArgs.Empty, so
            // subscribers never receive the incoming e.
            this.InvokeClickComponentInteraction(sender as StiComponent);
            ClickComponent?.Invoke(sender, EventArgs.Empty);
        }

        public event HyperlinkProcessingEventHandler HyperlinkProcessing;

        /// <summary>
        /// Returns the Processed flag a subscriber set on the arguments. It returns false when
        /// nobody subscribes, which lets the caller handle the hyperlink itself.
        /// </summary>
        public bool InvokeHyperlinkProcessing(object sender, string hyperlink)
        {
            if (this.HyperlinkProcessing != null)
            {
                var e = new HyperlinkProcessingEventArgs(hyperlink);
                this.HyperlinkProcessing?.Invoke(sender, e);
                return e.Processed;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Like ReportOpen, this is a routed event wrapper over CloseEvent.
        /// </summary>
        public event EventHandler<RoutedEventArgs> Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }
        #endregion

        /// <summary>
        /// Matches the changed property by name. On the first Extent change it unsubscribes itself,
        /// so each subscription runs once.
        /// </summary>
        private void ScrollViewerView_PropertyChanged(object sender, AvaloniaPropertyChangedEventArgs e)
        {
            if (e.Property.Name == "Extent")
            {
                scrollViewerView.PropertyChanged -= ScrollViewerView_PropertyChanged;
                // A pending SelectLastPage action is applied only now, after the extent has
                // changed, so the jump to the last page uses the updated page count.
                if (this.CurrentReport != null && scrollViewerAction == StiViewerScrollViewerAction.SelectLastPage)
                    this.CurrentPrintPage = CurrentReport.RenderedPages.Count - 1;

                // Clears the lock and the pending action so that later scroll changes are not
                // treated as part of this one.
                this.lockScrollViewerAction = false;
                this.scrollViewerAction = StiViewerScrollViewerAction.None;
            }
        }

        #region Print.ExportNames.ExportImages
        /// <summary>
        /// Picks a menu icon by service type. The first matching is-check wins, so a service that
        /// matches several types takes the earlier branch. Formats in one family share an icon:
        /// HTML, HTML5 and MHT use the HTML image, the three Excel services use the Excel image,
        /// and the delimited and table formats share the data image.
        /// </summary>
        internal static object GetExportImage(Stimulsoft.Report.Export.StiExportService service)
        {
            if (service is StiPdfExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourcePdf());

            else if (service is StiXpsExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceXps());

            else if (service is StiPowerPointExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourcePowerPoint());

            else if (service is StiHtmlExportService || service is StiHtml5ExportService || service is StiMhtExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceHtml());

            else if (service is StiTxtExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceTxt());

            else if (service is StiRtfExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceRtf());

            else if (service is StiWordExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceWord());

            else if (service is StiOdtExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceOdt());

            else if (service is StiExcelExportService || service is StiExcel2007ExportService || service is StiExcelXmlExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceExcel());

            else if (service is StiOdsExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceOdc());

            else if (service is StiImageExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceImage());

            else if (service is StiDataExportService || service is StiCsvExportService ||
                service is StiDbfExportService || service is StiDifExportService || service is StiSylkExportService ||
                service is StiXmlExportService)
                return Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(Stimulsoft.Report.Viewer.Avalonia.Images.StiReportViewerImages.Export.ResourceData());

            // Services that match no branch get no icon.
            return null;
        }
        #endregion

        #region Print.ExportNames.StiExportOptions.AllowService
        /// <summary>
        /// Maps each known export service type to its visibility flag in
        /// StiOptions.Viewer.Windows.Exports. XPS is always hidden, and both Excel and Excel 2007
        /// follow ShowExcel. Checks run in order with is, so the first matching type decides.
        /// </summary>
        internal static bool AllowExportService(StiExportService service)
        {
            if (service is StiPdfExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowPdf;
            else if (service is StiXpsExportService) return false;
            else if (service is StiPowerPointExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowPowerPoint;
            else if (service is StiHtmlExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowHtml;
            else if (service is StiHtml5ExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowHtml5;
            else if (service is StiMhtExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowMht;
            else if (service is StiTxtExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowText;
            else if (service is StiRtfExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowRtf;
            else if (service is StiWordExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowWord;
            else if (service is StiOdtExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowOdt;
            else if (service is StiExcelExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowExcel;
            else if (service is StiExcelXmlExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowExcelXml;
            else if (service is StiExcel2007ExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowExcel;
            else if (service is StiOdsExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowOds;
            else if (service is StiDataExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowData;
            else if (service is StiImageExportService) return Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowImage;

            // Any service type not matched above is allowed by default.
            return true;
        }
        #endregion

        /// <summary>
        /// Static, so it works on any report without a viewer instance. It returns silently when
        /// there is no report or no desktop main window to own the dialogs.
        /// </summary>
        public static async Task ExportTxtAsync(StiReport report)
        {
            #region Validate and initialize
            if (report == null)
                return;

            try
            {
                // The as cast gives null when the application runs under a lifetime other than the
                // classic desktop one, and the flow then ends without any message.
                var appLifetime = Application.Current?.ApplicationLifetime as global::Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime;
                if (appLifetime == null || appLifetime.MainWindow == null)
                    return;
            #endregion;

                var service = new StiTxtExportService();

                var window = new Export.StiTxtExportSetupWindow();
                var result = await window.ShowDialog<bool?>(appLifetime.MainWindow);
                // A null result, for example when the window is closed, cancels the flow just like
                // an explicit false.
                if (result != true)
                    return;

                var exportSettings = window.GetExportSettings();
                // The settings come from the dialog, so the current page is set afterwards. A
                // current-page range then exports the page the report reports as current.
                exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                // The file-type filter comes from the setup window, so the patterns follow the
                // format the user chose there. ".txt" is only the default extension.
                var saveFilePicker = new FilePickerSaveOptions
                {
                    Title = StiHint.CreateHint(service.ExportNameInMenu),
                    SuggestedFileName = "Report",
                    DefaultExtension = ".txt",

                    FileTypeChoices = new System.Collections.Generic.List<FilePickerFileType>
                    {
                        new FilePickerFileType(window.GetFilterTitle())
                        {
                            Patterns = window.GetFilterPatterns(),
                            MimeTypes =  new string[] { "text/*" }
                        }
                    },
                    ShowOverwritePrompt = true
                };

                // Returns null when the user cancels the picker, which ends the flow before
                // anything is written.
                var file = await appLifetime.MainWindow.StorageProvider.SaveFilePickerAsync(saveFilePicker);
                if (file == null)
                    return;

                #region export
                // The export writes synchronously into the stream and is flushed before the using
                // block disposes it.
                using (var stream = await file.OpenWriteAsync())
                {
                    service.ExportTxt(report, stream, exportSettings);
                    await stream.FlushAsync();
                }
                #endregion

                // Opens the exported file through StiProcessHelper, using the local path the
                // storage file reports.
                if (window.OpenAfterExport)
                    StiProcessHelper.Start(file.TryGetLocalPath());
            }
            catch (Exception)
            {
                // The catch rethrows with throw;, which keeps the original stack trace, so export
                // errors reach the caller.
                throw;
            }
        }

        /// <summary>
        /// Follows the same sequence as the text export, but writes the rendered images through the
        /// generic ExportTo into a single zip file.
        /// </summary>
        public static async Task ExportImageAsync(StiReport report)
        {
            #region Validate and initialize
            if (report == null)
                return;

            try
            {
                var appLifetime = Application.Current?.ApplicationLifetime as global::Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime;
                if (appLifetime == null || appLifetime.MainWindow == null)
                    return;
            #endregion;

                var service = new StiImageExportService();

                var window = new Export.StiImageExportSetupWindow();
                var result = await window.ShowDialog<bool?>(appLifetime.MainWindow);
                if (result != true)
                    return;

                var exportSettings = window.GetExportSettings();
                exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                var saveFilePicker = new FilePickerSaveOptions
                {
                    Title = StiHint.CreateHint(service.ExportNameInMenu),
                    SuggestedFileName = "Report",
                    DefaultExtension = ".zip",
                    FileTypeChoices = new System.Collections.Generic.List<FilePickerFileType>
                    {
                        new FilePickerFileType(window.GetFilterTitle())
                        {
                            // The pattern is fixed to zip files and no MIME types are given,
                            // whatever image format was chosen in the dialog.
                            Patterns = new System.Collections.Generic.List<string>{ "*.zip" }
                        }
                    },
                    ShowOverwritePrompt = true
                };

                var file = await appLifetime.MainWindow.StorageProvider.SaveFilePickerAsync(saveFilePicker);
                if (file == null)
                    return;

                #region export
                using (var stream = await file.OpenWriteAsync())
                {
                    // The settings from the image dialog select the image format, and the service
                    // writes it into the zip stream.
                    service.ExportTo(report, stream, exportSettings);
                    await stream.FlushAsync();
                }
                #endregion

                if (window.OpenAfterExport)
                    StiProcessHelper.Start(file.TryGetLocalPath());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same sequence for the data formats. ".csv" is the default extension, while
        /// the patterns come from the setup window.
        /// </summary>
        public static async Task ExportDataAsync(StiReport report)
        {
            #region Validate and initialize
            if (report == null)
                return;

            try
            {
                var appLifetime = Application.Current?.ApplicationLifetime as global::Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime;
                if (appLifetime == null || appLifetime.MainWindow == null)
                    return;
            #endregion;

                var service = new StiDataExportService();

                var window = new Export.StiDataSetupWindow();
                var result = await window.ShowDialog<bool?>(appLifetime.MainWindow);
                if (result != true)
                    return;

                var exportSettings = window.GetExportSettings();
                exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                var saveFilePicker = new FilePickerSaveOptions
                {
                    Title = StiHint.CreateHint(service.ExportNameInMenu),
                    SuggestedFileName = "Report",
                    DefaultExtension = ".csv",

                    FileTypeChoices = new System.Collections.Generic.List<FilePickerFileType>
                    {
                        new FilePickerFileType(window.GetFilterTitle())
                        {
                            Patterns = window.GetFilterPatterns(),
                            MimeTypes =  new string[] { "text/*" }
                        }
                    },
                    ShowOverwritePrompt = true
                };

                var file = await appLifetime.MainWindow.StorageProvider.SaveFilePickerAsync(saveFilePicker);
                if (file == null)
                    return;

                #region export
                using (var stream = await file.OpenWriteAsync())
                {
                    // The settings from the data dialog decide the output format, and ExportTo
                    // writes it into the stream.
                    service.ExportTo(report, stream, exportSettings);
                    await stream.FlushAsync();
                }
                #endregion

                if (window.OpenAfterExport)
                    StiProcessHelper.Start(file.TryGetLocalPath());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same sequence as the other exports and writes through the typed ExportPdf
        /// call.
        /// </summary>
        public static async Task ExportPdfAsync(StiReport report)
        {
            #region Validate and initialize
            if (report == null)
                return;

            try
            {
                var appLifetime = Application.Current?.ApplicationLifetime as global::Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime;
                if (appLifetime == null || appLifetime.MainWindow == null)
                    return;
            #endregion;

                var service = new StiPdfExportService(); ;

                var window = new Export.StiPdfExportSetupWindow();
                var result = await window.ShowDialog<bool?>(appLifetime.MainWindow);
                if (result != true)
                    return;

                var exportSettings = window.GetExportSettings();
                // As in the other flows, the current page from the report is copied into the page
                // range after the dialog has built the settings.
                exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                var saveFilePicker = new FilePickerSaveOptions
                {
                    Title = StiHint.CreateHint(service.ExportNameInMenu),
                    SuggestedFileName = "Report",
                    DefaultExtension = ".pdf",

                    FileTypeChoices = new System.Collections.Generic.List<FilePickerFileType>
                    {
                        new FilePickerFileType(window.GetFilterTitle())
                        {
                            Patterns = window.GetFilterPatterns(),
                            MimeTypes =  new string[] { "text/*" }
                        }
                    },
                    ShowOverwritePrompt = true
                };

                var file = await appLifetime.MainWindow.StorageProvider.SaveFilePickerAsync(saveFilePicker);
                if (file == null)
                    return;

                #region Export
                using (var stream = await file.OpenWriteAsync())
                {
                    // The PDF is written synchronously into the file stream, and the stream is
                    // flushed before it is disposed.
                    service.ExportPdf(report, stream, exportSettings);
                    await stream.FlushAsync();
                }
                #endregion

                if (window.OpenAfterExport)
                    StiProcessHelper.Start(file.TryGetLocalPath());
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
