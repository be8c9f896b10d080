/*
 * Handles the WPF report viewer's toolbar commands: page navigation and editing, side panel
 * toggles, zoom presets, view modes, text search, and raising routed events for printing, opening,
 * saving and emailing. Navigation and editing handlers work through CurrentPrintPage and the
 * rendered page list of CurrentReport, then rebuild placement, thumbnails and control state to
 * match. Dialog-driven actions open a non-modal window and finish in its Closed handler. Each
 * public Invoke method raises a routed event first and runs the matching virtual On handler only
 * when no listener marked the event handled, so hosts can replace the default behavior.
 */
#region Using
using System;
using System.Linq;
using Stimulsoft.Report.Viewer;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using System.Windows;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Xbap;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Print;

using Image = System.Windows.Controls.Image;
using Button = System.Windows.Controls.Button;
using TextBox = System.Windows.Controls.TextBox;
using Point = System.Windows.Point;
#endregion

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl
    {

        #region Export and Send Evets
        /// <summary>
        /// Exports the current document through the SVG export service; the second argument passed
        /// to SaveDocument is true here and in the SVGZ handler below.
        /// </summary>
        protected virtual void OnReportSendEMailSvg(RoutedEventArgs e)
        {
            this.SaveDocument(new StiSvgExportService(), true);
        }
        /// <summary>
        /// Same as the SVG handler, but with the compressed SVGZ export service.
        /// </summary>
        protected virtual void OnReportSendEMailSvgz(RoutedEventArgs e)
        {
            this.SaveDocument(new StiSvgzExportService(), true);
        }
        #endregion

        #region Page Navigate Events
        /// <summary>
        /// Appends a blank page built for the current report and makes it current. With 4 rendered
        /// pages, the new page gets index 4, the count becomes 5, and CurrentPrintPage is set to 4.
        /// </summary>
        protected virtual void OnPageNew(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;

            this.CurrentReport.RenderedPages.Add(new StiPage(this.CurrentReport));
            // Marks the report as changed in the viewer, as every handler here that edits pages
            // does.
            this.CurrentReport.IsEditedInViewer = true;
            this.ShowNewThumbnails();
            // The page is selected only after the thumbnails are refreshed, so the new page
            // already has a thumbnail when it becomes current.
            this.CurrentPrintPage = this.CurrentReport.RenderedPages.Count - 1;
        }
        /// <summary>
        /// Asks for confirmation with a localized Yes/No box and deletes the current page only on
        /// Yes.
        /// </summary>
        protected virtual void OnPageDelete(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;

            if (MessageBox.Show(StiLocalization.Get("FormViewer", "qnPageDelete"), StiLocalization.Get("FormViewer", "title"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The index is captured before CurrentPrintPage may be moved, so the page that was
                // on screen is the one removed.
                int oldPage = CurrentPrintPage;
                // When the last page is deleted, the selection first steps back one index so it
                // stays inside the shortened list. With 5 pages and page 4 current,
                // CurrentPrintPage becomes 3 and index 4 is removed. Deleting a middle page keeps
                // the same index, which then points at the following page.
                if (CurrentPrintPage == CurrentReport.RenderedPages.Count - 1) CurrentPrintPage--;
                this.CurrentReport.RenderedPages.RemoveAt(oldPage);
                // Layout is recomputed with the removed index passed in, and the view scrolls only
                // after that, so it lands on the updated position of the current page.
                this.UpdatePagesPlacementWithExcludedPages(oldPage);
                this.ScrollToCurPage();
                this.CurrentReport.IsEditedInViewer = true;
                // Thumbnails, page content and toolbar state are refreshed last, after the page
                // list and layout already reflect the deletion.
                this.BuildThumbs();
                this.CheckPagesContent();
                this.UpdateControlsState();
            }
        }
        /// <summary>
        /// Opens the page size window for the current page. It is non-modal, so the resize runs in
        /// pageSizeWindow_Closed.
        /// </summary>
        protected virtual void OnPageSize(RoutedEventArgs e)
        {
            StiPage page = this.CurrentReport.RenderedPages[this.CurrentPrintPage];

            var window = new StiPageSizeWindow(page);
            window.ParentPopup = this;
            window.Closed += new EventHandler(pageSizeWindow_Closed);
            window.Show();
        }

        /// <summary>
        /// Runs when the page size window closes and resizes the report only if the dialog was
        /// confirmed.
        /// </summary>
        void pageSizeWindow_Closed(object sender, EventArgs e)
        {
            StiPageSizeWindow window = sender as StiPageSizeWindow;

            if (window.DialogResult)
            {
                // Resize options start empty and collect one flag per setting chosen in the
                // window.
                StiResizeReportOptions options = 0;

                // Rebuilding is requested only when its check box is both checked and enabled; a
                // checked but disabled box is ignored.
                if (window.checkBoxRebuildReport.IsChecked == true && window.checkBoxRebuildReport.IsEnabled)
                    options |= StiResizeReportOptions.RebuildReport;

                if (window.checkBoxScaleContent.IsChecked == true)
                    options |= StiResizeReportOptions.RescaleContent;

                // Without this flag the resize covers only the page whose index is passed to
                // ResizeReport below.
                if (window.radioButtonAll.IsChecked == true)
                    options |= StiResizeReportOptions.ProcessAllPages;

                if (window.IsPageOrientationChanged)
                    options |= StiResizeReportOptions.PageOrientationChanged;

                // The current page index is saved before the resize and assigned back afterwards,
                // then the view scrolls to that page.
                int pageNumber = this.CurrentPrintPage;

                StiResizeReportHelper.ResizeReport(this.CurrentReport, window.PageOrientation, window.PaperKind,
                    window.Margins, window.PageWidth, window.PageHeight, options, this.CurrentPrintPage);

                this.CurrentPrintPage = pageNumber;
                this.ScrollToCurPage();

                // Cached visuals are dropped and the placement and thumbnails rebuilt, because
                // page sizes and orientation may have changed.
                this.View.ClearVisuals();
                this.UpdatePagesPlacement();
                this.BuildThumbs();

                this.CurrentReport.IsEditedInViewer = true;
            }
        }
        /// <summary>
        /// Jumps to the first page; with no report loaded it does nothing.
        /// </summary>
        protected virtual void OnPageFirst(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;
            this.CurrentPrintPage = 0;
        }
        /// <summary>
        /// Steps back one page. At index 0 it stays put instead of going negative.
        /// </summary>
        protected virtual void OnPagePrevious(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;
            if (this.CurrentPrintPage > 0) this.CurrentPrintPage--;
        }
        /// <summary>
        /// Opens the go-to-page window, limited by TotalPageCount. The jump happens in
        /// window_Closed when the window closes.
        /// </summary>
        protected virtual void OnPageGoTo(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;

            var window = new StiGoToPageWindow(this.TotalPageCount);
            window.ParentPopup = this;
            window.Closed += new EventHandler(window_Closed);
            window.Show();
        }

        /// <summary>
        /// Applies the number typed in the go-to window. Nothing changes if the dialog was
        /// cancelled or PageNumber is -1.
        /// </summary>
        void window_Closed(object sender, EventArgs e)
        {
            StiGoToPageWindow window = sender as StiGoToPageWindow;
            if (window.DialogResult && window.PageNumber != -1)
            {
                // The window gives a 1-based page number and CurrentPrintPage is 0-based, so
                // entering 3 selects index 2.
                this.CurrentPrintPage = window.PageNumber - 1;
            }
        }
        /// <summary>
        /// Moves forward one page. At the last index, Count - 1, it stays put.
        /// </summary>
        protected virtual void OnPageNext(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;
            if (this.CurrentPrintPage < this.CurrentReport.RenderedPages.Count - 1)
            {
                this.CurrentPrintPage++;
                this.CurrentPrintPage = this.CurrentPrintPage;
            }
        }

        /// <summary>
        /// Jumps to the last rendered page. Count - 1 is the last index.
        /// </summary>
        protected virtual void OnPageLast(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;
            this.CurrentPrintPage = this.CurrentReport.RenderedPages.Count - 1;
        }
        #endregion

        #region Panel Switchers Events
        /// <summary>
        /// Toggles the bookmarks panel based on whether it is currently active. The Switch, Enable
        /// and Disable handlers below follow the same pattern for thumbnails, find and the editor.
        /// </summary>
        protected virtual void OnBookmarksSwitch(RoutedEventArgs e)
        {
            if (IsBookmarksActivated)
                CloseBookmarks();
            else
                OpenBookmarks();
        }
        /// <summary>
        /// Shows the parameters panel only when parameters are both enabled and checked; in every
        /// other case it is collapsed.
        /// </summary>
        protected virtual void OnParametersSwitch()
        {
            if (IsParametersEnabled)
            {
                if (IsParametersChecked)
                {
                    // The request form for user variables is built before the panel is made
                    // visible, so the panel shows current content.
                    this.ShowDialogRequestFromUserVariables();
                    this.panelDialogs.Visibility = Visibility.Visible;
                }
                else
                {
                    this.panelDialogs.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.panelDialogs.Visibility = Visibility.Collapsed;
            }            
        }
        protected virtual void OnBookmarksEnable(RoutedEventArgs e)
        {
            this.OpenBookmarks();
        }
        protected virtual void OnBookmarksDisable(RoutedEventArgs e)
        {
            this.CloseBookmarks();
        }
        protected virtual void OnThumbnailsSwitch(RoutedEventArgs e)
        {
            if (IsThumbnailsActivated)
                CloseThumbnails();
            else
                OpenThumbnails();
        }
        protected virtual void OnThumbnailsEnable(RoutedEventArgs e)
        {
            this.OpenThumbnails();
        }
        protected virtual void OnThumbnailsDisable(RoutedEventArgs e)
        {
            this.CloseThumbnails();
        }
        protected virtual void OnToolFindSwitch(RoutedEventArgs e)
        {
            if (IsToolFindActivated)
                CloseFind();
            else
                OpenFind();
        }
        protected virtual void OnToolFindEnable(RoutedEventArgs e)
        {
            this.OpenFind();
        }
        protected virtual void OnToolFindDisable(RoutedEventArgs e)
        {
            this.CloseFind();
        }
        protected virtual void OnToolEditorSwitch(RoutedEventArgs e)
        {
            if (IsToolEditorActivated)
                CloseEditor();
            else
                OpenEditor();
        }
        protected virtual void OnToolEditorEnable(RoutedEventArgs e)
        {
            this.OpenEditor();
        }
        protected virtual void OnToolEditorDisable(RoutedEventArgs e)
        {
            this.CloseEditor();
        }

        /// <summary>
        /// Full screen has no default behavior here; derived classes can override it.
        /// </summary>
        protected virtual void OnFullScreen(RoutedEventArgs e) { }

        #endregion

        #region Zoom and Modes Changed
        /// <summary>
        /// Picks a zoom at which the largest page fits completely in the view, both across and
        /// down.
        /// </summary>
        protected virtual void OnZoomOnePage(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;

            this.ClearZoomFields();

            // The largest page width and height are used, so every page fits at the chosen zoom.
            double docWidth = GetMaxPageWidth();
            double docHeight = GetMaxPageHeight();

            // With no pages or a zero page size there is nothing to measure, so zoom falls back to
            // 100% and the division below is skipped.
            if (docWidth == 0 || docHeight == 0 || this.CurrentReport.RenderedPages.Count == 0)
            {
                this.Zoom = 1d;
                return;
            }

            // Usable space is the view size minus the configured distances on each side, divided
            // by the page size. Example: view 1000 wide, 40 in side distances, widest page 800
            // gives zoomWidth 960 / 800 = 1.2.
            double zoomWidth = (this.WidthOfView - StiOptions.Viewer.Windows.WPFViewer.DistanceFromLeft - StiOptions.Viewer.Windows.WPFViewer.DistanceFromRight) / docWidth;
            double zoomHeight = (this.HeightOfView - StiOptions.Viewer.Windows.WPFViewer.DistanceFromTop - StiOptions.Viewer.Windows.WPFViewer.DistanceFromBottom) / docHeight;
            
            // The smaller ratio wins so the page fits both ways. With zoomWidth 1.2 and zoomHeight
            // 0.9 the zoom is 0.9, and the page is narrower than the view.
            double zoom = Math.Min(zoomWidth, zoomHeight);

            // Zoom is rounded to two decimals, so 0.8765 becomes 0.88.
            this.Zoom = Math.Round(zoom, 2);

            // The fit mode is recorded after the zoom is applied, then the view scrolls back to
            // the current page and the new state is saved to config.
            this.isZoomOnePage = true;
            this.ScrollToCurPage();
            this.UpdateControlsState();
            this.SaveConfig();
        }
        /// <summary>
        /// Fits two of the largest pages side by side and switches to multiple-page mode if it is
        /// not already active.
        /// </summary>
        protected virtual void OnZoomTwoPages(RoutedEventArgs e)
        {
            if (this.CurrentReport == null) return;

            this.ClearZoomFields();
            if (this.PageViewMode != StiPageViewMode.MultiplePages)
                this.PageViewMode = StiPageViewMode.MultiplePages;

            // The width being fitted is twice the widest page, and the horizontal gap between
            // pages is also subtracted from the free width. Example: view 1000, 40 in side
            // distances, 20 gap, page 470 gives (1000 - 40 - 20) / 940 = 1.0.
            double docWidth = GetMaxPageWidth() * 2;
            double docHeight = GetMaxPageHeight();

            double zoomWidth = (this.WidthOfView - StiOptions.Viewer.Windows.WPFViewer.DistanceFromLeft - StiOptions.Viewer.Windows.WPFViewer.DistanceFromRight
                - StiOptions.Viewer.Windows.WPFViewer.DistanceBetweenPagesHorz)
                / docWidth;
            double zoomHeight = (this.HeightOfView - StiOptions.Viewer.Windows.WPFViewer.DistanceFromTop
                - StiOptions.Viewer.Windows.WPFViewer.DistanceFromBottom)
                / docHeight;
            
            // As with one page, the smaller of the width and height ratios is used so both pages
            // fit completely.
            double zoom = Math.Min(zoomWidth, zoomHeight);

            this.Zoom = Math.Round(zoom, 2);

            this.isZoomTwoPages = true;
            this.ScrollToCurPage();
            this.UpdateControlsState();
            this.SaveConfig();
        }
        /// <summary>
        /// Scales the widest page to the view width and ignores height, so long pages scroll
        /// vertically.
        /// </summary>
        protected virtual void OnZoomPageWidth(RoutedEventArgs e)
        {
            // With no report, or a view 5 units wide or less, the zoom is left unchanged.
            if (this.CurrentReport == null ||
                this.WidthOfView <= 5d) return;

            this.ClearZoomFields();
            // Example: view 1000, 40 in side distances, widest page 800 gives 960 / 800 = 1.2.
            double zoom = (WidthOfView - StiOptions.Viewer.Windows.WPFViewer.DistanceFromLeft - StiOptions.Viewer.Windows.WPFViewer.DistanceFromRight) / this.GetMaxPageWidth();
            this.Zoom = Math.Round(zoom, 2);

            this.isZoomPageWidth = true;
            this.ScrollToCurPage();
            this.UpdateControlsState();
            this.SaveConfig();
        }

        /// <summary>
        /// Slider zoom has no default behavior here; the method is left for derived classes.
        /// </summary>
        protected virtual void OnSliderZoom(RoutedEventArgs e)
        {
        }

        #endregion

        #region View Modes
        /// <summary>
        /// Shows the dot-matrix view of the current report through the report's own WPF method.
        /// </summary>
        protected virtual void OnDotMatrixMode(RoutedEventArgs e)
        {
            this.Report.ShowDotMatrixWithWpf();
        }

        /// <summary>
        /// The three view-mode handlers only set PageViewMode.
        /// </summary>
        protected virtual void OnViewModeSinglePage(RoutedEventArgs e)
        {
            this.PageViewMode = StiPageViewMode.SinglePage;
        }
        protected virtual void OnViewModeContinuous(RoutedEventArgs e)
        {
            this.PageViewMode = StiPageViewMode.Continuous;
        }
        protected virtual void OnViewModeMultiplePages(RoutedEventArgs e)
        {
            this.PageViewMode = StiPageViewMode.MultiplePages;
        }

        /// <summary>
        /// Closes the editor and find panels. Only when a report is loaded and IgnoreEscapeKey is
        /// true does it also save the config and detach the report.
        /// </summary>
        protected virtual void OnClose(RoutedEventArgs e)
        {
            this.CloseEditor();
            this.CloseFind();
            if (this.CurrentReport != null && this.IgnoreEscapeKey)
            {
                // Config is saved before Report is cleared, while the report is still attached.
                this.SaveConfig();
                this.Report = null;
            }
        }

        #endregion

        #region Find Events
        /// <summary>
        /// Runs the search on a background worker. The UI thread pumps events until the worker
        /// ends, so the window keeps redrawing while the method still returns only after the search
        /// is done.
        /// </summary>
        protected virtual void OnFind(RoutedEventArgs e)
        {
            // The find progress bar is visible only while the worker runs and is collapsed as soon
            // as it stops.
            this.progressBarFind.Visibility = Visibility.Visible;
            using (var worker = new System.ComponentModel.BackgroundWorker())
            {
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new System.ComponentModel.DoWorkEventHandler(findWorker_DoWork);
                worker.RunWorkerAsync();

                // The loop keeps the call synchronous for the caller. StiWpfApplication.DoEvents
                // lets the progress bar and input be handled between checks.
                while (worker.IsBusy)
                {
                    StiWpfApplication.DoEvents();
                }

                this.progressBarFind.Visibility = Visibility.Collapsed;

                // Highlights are repositioned before checking the results, so matches are drawn
                // even when the method returns early below.
                this.UpdateHighlightsPlacement();

                // A null or empty match list both mean no match, and the user gets the localized
                // not-found message.
                if (this.findHelper.FindedComponents == null || this.findHelper.FindedComponents.Count == 0)
                {
                    MessageBox.Show(StiLocalization.Get("Editor", "CantFind"), StiLocalization.Get("FormViewer", "title"));
                }
                else
                {
                    // Pages are scanned in order for the first component whose highlight state is
                    // Selected, and the view scrolls to it. The return leaves the using block,
                    // which still disposes the worker.
                    foreach (StiPage page in this.CurrentReport.RenderedPages)
                    {
                        var comps = page.GetComponents();
                        foreach (StiComponent comp in comps)
                        {
                            if (comp.HighlightState == StiHighlightState.Selected)
                            {
                                this.ScrollToComponent(comp);
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as OnFind, but the worker runs findWorkerPrevious_DoWork to search the other
        /// way. The component that ends up Selected is scrolled into view in the same way.
        /// </summary>
        protected virtual void OnFindPrevious(RoutedEventArgs e)
        {
            this.progressBarFind.Visibility = Visibility.Visible;
            using (var worker = new System.ComponentModel.BackgroundWorker())
            {
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new System.ComponentModel.DoWorkEventHandler(findWorkerPrevious_DoWork);
                worker.RunWorkerAsync();

                while (worker.IsBusy)
                {
                    StiWpfApplication.DoEvents();
                }

                this.progressBarFind.Visibility = Visibility.Collapsed;

                this.UpdateHighlightsPlacement();

                if (this.findHelper.FindedComponents == null || this.findHelper.FindedComponents.Count == 0)
                {
                    MessageBox.Show(StiLocalization.Get("Editor", "CantFind"), StiLocalization.Get("FormViewer", "title"));
                }
                else
                {
                    foreach (StiPage page in this.CurrentReport.RenderedPages)
                    {
                        var comps = page.GetComponents();
                        foreach (StiComponent comp in comps)
                        {
                            if (comp.HighlightState == StiHighlightState.Selected)
                            {
                                this.ScrollToComponent(comp);
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Closing the find panel goes through CloseFind, the same call used by the find toggle and
        /// OnClose.
        /// </summary>
        protected virtual void OnFindClose(RoutedEventArgs e)
        {
            this.CloseFind();
        }
        /// <summary>
        /// Toggles case-sensitive search, then refreshes the toolbar and saves the config so the
        /// choice persists.
        /// </summary>
        protected virtual void OnFindMatchCaseSwitch(RoutedEventArgs e)
        {
            this.isFindMatchCase = !this.isFindMatchCase;
            this.UpdateControlsState();
            this.SaveConfig();
        }
        /// <summary>
        /// Toggles whole-word search, then refreshes the toolbar and saves the config, like the
        /// match-case toggle.
        /// </summary>
        protected virtual void OnFindMatchWholeWordSwitch(RoutedEventArgs e)
        {
            this.isFindMatchWholeWord = !this.isFindMatchWholeWord;
            this.UpdateControlsState();
            this.SaveConfig();
        }
        #endregion

        #region Zoom Events
        /// <summary>
        /// Zoom changes have no default behavior here; derived classes can override this handler.
        /// </summary>
        protected virtual void OnZoomChanged(RoutedEventArgs e)
        { }
        #endregion

        #region Events Invokers
        /// <summary>
        /// Raises the print routed event on this control. If no handler sets Handled, the default
        /// OnReportPrint runs. Every Invoke method below follows the same pattern for its own event
        /// and On handler.
        /// </summary>
        public void InvokeReportPrint()
        {
            var args = new RoutedEventArgs(ReportPrintEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportPrint(args);
        }
        public void InvokeReportOpen()
        {
            var args = new RoutedEventArgs(ReportOpenEvent);
            this.RaiseEvent(args);
            // The default open runs only if the routed event was not handled.
            if (!args.Handled) OnReportOpen(args);

            // The global document-loaded event fires after every call, whether or not a routed
            // handler marked the open as handled.
            StiOptions.Engine.GlobalEvents.InvokeDocumentLoadedInViewer(this);
        }
        public void InvokeReportSaveDocument()
        {
            var args = new RoutedEventArgs(ReportSaveDocumentEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveDocument(args);
        }

        /// <summary>
        /// Each save invoker raises its format's routed event. The matching OnReportSave handler
        /// runs only if no listener set Handled.
        /// </summary>
        public void InvokeReportSavePdf()
        {
            var args = new RoutedEventArgs(ReportSavePdfEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSavePdf(args);
        }
        public void InvokeReportSaveXps()
        {
            var args = new RoutedEventArgs(ReportSaveXpsEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveXps(args);
        }
        public void InvokeReportSavePpt2007()
        {
            var args = new RoutedEventArgs(ReportSavePpt2007Event);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSavePpt2007(args);
        }
        public void InvokeReportSaveHtml()
        {
            var args = new RoutedEventArgs(ReportSaveHtmlEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveHtml(args);
        }
        public void InvokeReportSaveMht()
        {
            var args = new RoutedEventArgs(ReportSaveMhtEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveMht(args);
        }
        public void InvokeReportSaveText()
        {
            var args = new RoutedEventArgs(ReportSaveTextEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveText(args);
        }
        public void InvokeReportSaveRtf()
        {
            var args = new RoutedEventArgs(ReportSaveRtfEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveRtf(args);
        }
        public void InvokeReportSaveWord2007()
        {
            var args = new RoutedEventArgs(ReportSaveWord2007Event);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveWord2007(args);
        }
        public void InvokeReportSaveOpenDocumentWriter()
        {
            var args = new RoutedEventArgs(ReportSaveOpenDocumentWriterEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveOpenDocumentWriter(args);
        }
        public void InvokeReportSaveExcel()
        {
            var args = new RoutedEventArgs(ReportSaveExcelEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveExcel(args);
        }
        public void InvokeReportSaveExcelXml()
        {
            var args = new RoutedEventArgs(ReportSaveExcelXmlEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveExcelXml(args);
        }
        public void InvokeReportSaveExcel2007()
        {
            var args = new RoutedEventArgs(ReportSaveExcel2007Event);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveExcel2007(args);
        }
        public void InvokeReportSaveOpenDocumentCalc()
        {
            var args = new RoutedEventArgs(ReportSaveOpenDocumentCalcEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveOpenDocumentCalc(args);
        }
        public void InvokeReportSaveCsv()
        {
            var args = new RoutedEventArgs(ReportSaveCsvEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveCsv(args);
        }
        public void InvokeReportSaveDbf()
        {
            var args = new RoutedEventArgs(ReportSaveDbfEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveDbf(args);
        }
        public void InvokeReportSaveXml()
        {
            var args = new RoutedEventArgs(ReportSaveXmlEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveXml(args);
        }
        public void InvokeReportSaveDif()
        {
            var args = new RoutedEventArgs(ReportSaveDifEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveDif(args);
        }
        public void InvokeReportSaveSylk()
        {
            var args = new RoutedEventArgs(ReportSaveSylkEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveSylk(args);
        }
        public void InvokeReportSaveBmp()
        {
            var args = new RoutedEventArgs(ReportSaveBmpEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveBmp(args);
        }
        public void InvokeReportSaveGif()
        {
            var args = new RoutedEventArgs(ReportSaveGifEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveGif(args);
        }
        public void InvokeReportSaveJpeg()
        {
            var args = new RoutedEventArgs(ReportSaveJpegEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveJpeg(args);
        }
        public void InvokeReportSavePcx()
        {
            var args = new RoutedEventArgs(ReportSavePcxEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSavePcx(args);
        }
        public void InvokeReportSavePng()
        {
            var args = new RoutedEventArgs(ReportSavePngEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSavePng(args);
        }
        public void InvokeReportSaveTiff()
        {
            var args = new RoutedEventArgs(ReportSaveTiffEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveTiff(args);
        }
        public void InvokeReportSaveMetafile()
        {
            var args = new RoutedEventArgs(ReportSaveMetafileEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveMetafile(args);
        }
        /// <summary>
        /// SVG and SVGZ saving use their own events, separate from the SVG and SVGZ email handlers
        /// at the top of this class.
        /// </summary>
        public void InvokeReportSaveSvg()
        {
            var args = new RoutedEventArgs(ReportSaveSvgEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveSvg(args);
        }
        public void InvokeReportSaveSvgz()
        {
            var args = new RoutedEventArgs(ReportSaveSvgzEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSaveSvgz(args);
        }


        /// <summary>
        /// The email invokers follow the same raise-then-default pattern. Each OnReportSendEMail
        /// handler runs only if its routed event was not handled.
        /// </summary>
        public void InvokeReportSendEMailDocument()
        {
            var args = new RoutedEventArgs(ReportSendEMailDocumentEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailDocument(args);
        }
        public void InvokeReportSendEMailPdf()
        {
            var args = new RoutedEventArgs(ReportSendEMailPdfEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailPdf(args);
        }
        public void InvokeReportSendEMailXps()
        {
            var args = new RoutedEventArgs(ReportSendEMailXpsEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailXps(args);
        }
        public void InvokeReportSendEMailPpt2007()
        {
            var args = new RoutedEventArgs(ReportSendEMailPpt2007Event);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailPpt2007(args);
        }
        public void InvokeReportSendEMailHtml()
        {
            var args = new RoutedEventArgs(ReportSendEMailHtmlEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailHtml(args);
        }
        public void InvokeReportSendEMailMht()
        {
            var args = new RoutedEventArgs(ReportSendEMailMhtEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailMht(args);
        }
        public void InvokeReportSendEMailText()
        {
            var args = new RoutedEventArgs(ReportSendEMailTextEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailText(args);
        }
        public void InvokeReportSendEMailRtf()
        {
            var args = new RoutedEventArgs(ReportSendEMailRtfEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailRtf(args);
        }
        public void InvokeReportSendEMailWord2007()
        {
            var args = new RoutedEventArgs(ReportSendEMailWord2007Event);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailWord2007(args);
        }
        public void InvokeReportSendEMailOpenDocumentWriter()
        {
            var args = new RoutedEventArgs(ReportSendEMailOpenDocumentWriterEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailOpenDocumentWriter(args);
        }
        public void InvokeReportSendEMailExcel()
        {
            var args = new RoutedEventArgs(ReportSendEMailExcelEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailExcel(args);
        }
        public void InvokeReportSendEMailExcelXml()
        {
            var args = new RoutedEventArgs(ReportSendEMailExcelXmlEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailExcelXml(args);
        }
        public void InvokeReportSendEMailExcel2007()
        {
            var args = new RoutedEventArgs(ReportSendEMailExcel2007Event);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailExcel2007(args);
        }
        public void InvokeReportSendEMailOpenDocumentCalc()
        {
            var args = new RoutedEventArgs(ReportSendEMailOpenDocumentCalcEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailOpenDocumentCalc(args);
        }
        public void InvokeReportSendEMailCsv()
        {
            var args = new RoutedEventArgs(ReportSendEMailCsvEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailCsv(args);
        }
        public void InvokeReportSendEMailDbf()
        {
            var args = new RoutedEventArgs(ReportSendEMailDbfEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailDbf(args);
        }
        public void InvokeReportSendEMailXml()
        {
            var args = new RoutedEventArgs(ReportSendEMailXmlEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailXml(args);
        }
        public void InvokeReportSendEMailDif()
        {
            var args = new RoutedEventArgs(ReportSendEMailDifEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailDif(args);
        }
        public void InvokeReportSendEMailSylk()
        {
            var args = new RoutedEventArgs(ReportSendEMailSylkEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailSylk(args);
        }
        public void InvokeReportSendEMailBmp()
        {
            var args = new RoutedEventArgs(ReportSendEMailBmpEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailBmp(args);
        }
        public void InvokeReportSendEMailGif()
        {
            var args = new RoutedEventArgs(ReportSendEMailGifEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailGif(args);
        }
        public void InvokeReportSendEMailJpeg()
        {
            var args = new RoutedEventArgs(ReportSendEMailJpegEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailJpeg(args);
        }
        public void InvokeReportSendEMailPcx()
        {
            var args = new RoutedEventArgs(ReportSendEMailPcxEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailPcx(args);
        }
        /// <summary>
        /// PNG is the last email format that has an invoker in this class; SVG and SVGZ email have
        /// only the virtual handlers near the top.
        /// </summary>
        public void InvokeReportSendEMailPng()
        {
            var args = new RoutedEventArgs(ReportSendEMailPngEvent);
            this.RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailPng(args);
        }
        #endregion
    }    
}
