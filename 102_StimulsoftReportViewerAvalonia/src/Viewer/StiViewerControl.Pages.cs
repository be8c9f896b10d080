/*
 * Decides which viewer toolbar parts are shown, enabled and checked, and lays out the rendered
 * report pages in one vertical column inside the scroll viewer. BuildReport renders the report
 * unless it is already a document. BuildPageInfos then stacks one StiPageInfo for each rendered
 * page, ShowPagesModeContinuous creates StiPageVisual objects only for a window of pages near the
 * viewport, and UpdatePageVisualViewState renders and positions them at the current zoom. Scroll
 * and zoom handlers repeat the last two steps. allPagesInfo, showingPages, lastStartPageInfo,
 * lastScrollY and lastZoom are the shared state, so that order of calls must hold.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Visuals;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{

    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        #region Override Methods

        /// <summary>
        /// When the config sets PreviousPageEnabled, that value decides alone; otherwise the
        /// PageControl flag in Settings and ShowPagePrevious must both be set.
        /// </summary>
        private bool GetPagePreviousVisibility()
        {
            if (config?.PreviousPageEnabled != null)
                return config.PreviousPageEnabled ?? true;

            return ((Settings & StiPreviewSettings.PageControl) > 0) && ShowPagePrevious;
        }

        /// <summary>
        /// Same rule as the previous-page button, using PageControlEnabled and ShowPageGoTo.
        /// </summary>
        private bool GetPageGoToVisibility()
        {
            if (config?.PageControlEnabled != null)
                return config.PageControlEnabled ?? true;

            return ((Settings & StiPreviewSettings.PageControl) > 0) && ShowPageGoTo;
        }

        /// <summary>
        /// Same rule, using NextPageEnabled and ShowPageNext.
        /// </summary>
        private bool GetPageNextVisibility()
        {
            if (config?.NextPageEnabled != null)
                return config.NextPageEnabled ?? true;

            return ((Settings & StiPreviewSettings.PageControl) > 0) && ShowPageNext;
        }

        /// <summary>
        /// Same rule, using LastPageEnabled and ShowPageLast.
        /// </summary>
        private bool GetPageLastVisibility()
        {
            if (config?.LastPageEnabled != null)
                return config.LastPageEnabled ?? true;

            return ((Settings & StiPreviewSettings.PageControl) > 0) && ShowPageLast;
        }

        /// <summary>
        /// Unlike the page buttons, the fallback ignores Settings and follows only
        /// IsToolFindActivated.
        /// </summary>
        private bool GetFindToolBarVisibility()
        {
            if (config?.ToolFindEnabled != null)
                return config.ToolFindEnabled ?? true;

            return IsToolFindActivated;
        }

        /// <summary>
        /// Returns whether the main toolbar is enabled.
        /// </summary>
        private bool GetMainToolBarVisibility()
        {
            if (config?.ToolbarEnabled != null)
                return config.ToolbarEnabled ?? true;

            return ((Settings & StiPreviewSettings.Toolbar) > 0) && ShowMainToolBar;
        }

        /// <summary>
        /// Returns whether the slider zoom is enabled.
        /// </summary>
        private bool GetSliderZoomVisibility()
        {
            if (config?.ZoomEnabled != null)
                return config.ZoomEnabled ?? true;

            return ((Settings & StiPreviewSettings.Zoom) > 0) && ShowSliderZoom;
        }

        /// <summary>
        /// Returns whether the Slider Zoom separator is enabled.
        /// </summary>
        private bool GetSliderZoomSeparatorVisibility()
        {
            // Reads sliderZoom.IsVisible, so the slider's own visibility must be assigned before
            // this is evaluated.
            return sliderZoom.IsVisible && ShowSliderZoomSeparator;
        }

        /// <summary>
        /// Returns whether the dot matrix mode switcher is enabled.
        /// </summary>
        private bool GetDotMatrixModeVisibility()
        {
            // With no report there is no preview mode to check, so the switcher is hidden.
            if (CurrentReport == null)
                return false;

            return ((CurrentReport.PreviewMode == StiPreviewMode.DotMatrix) ||
                (CurrentReport.PreviewMode == StiPreviewMode.StandardAndDotMatrix)) && ShowDotMatrixMode;
        }

        private bool GetCloseVisibility()
        {
            if (config?.CloseEnabled != null)
                return config.CloseEnabled ?? true;

            // Here either the Close flag in Settings or ShowClose alone is enough, where the other
            // getters need both.
            return ((Settings & StiPreviewSettings.Close) > 0) || ShowClose;
        }

        private bool GetIsToolEditorEnabled()
        {
            // Without a config value the editor needs the Editor flag, ShowToolEditor and
            // isEditableComponentsPresent; BuildReport calls CheckEditableComponents before
            // UpdateControlsState.
            if (config != null && config.ToolEditorEnabled.HasValue)
                return config.ToolEditorEnabled ?? true;

            return (Settings & StiPreviewSettings.Editor) > 0 && ShowToolEditor && isEditableComponentsPresent;
        }

        /// <summary>
        /// Recomputes enabled, visible and checked state for the toolbar, scroll bars, find bar and
        /// bookmarks panel from CurrentReport, Settings, config and the Show properties;
        /// AssignNewReport, ClearAll and BuildReport each end by calling it.
        /// </summary>
        private void UpdateControlsState()
        {
            var report = CurrentReport;

            OnRefreshControlState();

            bool reportEnabled = report != null;

            buttonPrint.IsEnabled = reportEnabled;
            buttonOpen.IsEnabled = true;
            buttonSave.IsEnabled = reportEnabled;
            menuSendEMail.IsEnabled = reportEnabled;

            // First and previous need more than one page and a selection past page 0. With 5 pages
            // and CurrentPrintPage 4, these two are enabled while next and last are disabled,
            // since 4 equals Count - 1.
            buttonPageFirst.IsEnabled = report != null && report.RenderedPages.Count > 1 && this.CurrentPrintPage > 0;
            buttonPagePrevious.IsEnabled = report != null && report.RenderedPages.Count > 1 && this.CurrentPrintPage > 0;
            // Go-to stays enabled for any loaded report, even one with a single page.
            buttonPageGoTo.IsEnabled = report != null;
            buttonPageNext.IsEnabled = report != null && report.RenderedPages.Count > 1 && this.CurrentPrintPage < report.RenderedPages.Count - 1;
            buttonPageLast.IsEnabled = report != null && report.RenderedPages.Count > 1 && this.CurrentPrintPage < report.RenderedPages.Count - 1;

            buttonBookmarksSwitch.IsEnabled = reportEnabled;
            buttonParametersSwitch.IsEnabled = reportEnabled && IsParametersEnabled;

            buttonToolFindSwitch.IsEnabled = reportEnabled;
            buttonToolEditorSwitch.IsEnabled = reportEnabled && GetIsToolEditorEnabled();

            buttonPrint.IsVisible = GetReportPrintVisibility();
            buttonOpen.IsVisible = GetReportOpenVisibility();
            buttonSave.IsVisible = GetReportSaveVisibility();
            // The e-mail menu is hidden here whatever its enabled state.
            menuSendEMail.IsVisible = false;

            buttonPageNew.IsVisible = GetPageNewVisibility();
            buttonPageDelete.IsVisible = GetPageDeleteVisibility();
            buttonPageFirst.IsVisible = GetPageFirstVisibility();
            buttonPagePrevious.IsVisible = GetPagePreviousVisibility();
            buttonPageGoTo.IsVisible = GetPageGoToVisibility();
            buttonPageNext.IsVisible = GetPageNextVisibility();
            buttonPageLast.IsVisible = GetPageLastVisibility();
            // Each separator is shown only when at least one button of its group is visible; this
            // one depends only on the new and delete buttons.
            separatorPages.IsVisible = buttonPageNew.IsVisible || buttonPageDelete.IsVisible;

            buttonBookmarksSwitch.IsVisible = GetBookmarkVisibility();
            buttonParametersSwitch.IsVisible = GetParametersVisibility();
            separatorPanels.IsVisible = buttonBookmarksSwitch.IsVisible || buttonParametersSwitch.IsVisible;

            buttonToolEditorSwitch.IsVisible = GetToolEditorVisibility();
            buttonToolFindSwitch.IsVisible = GetToolFindVisibility();
            buttonToolSignatureSwitch.IsVisible = GetToolSignatureVisibility();
            separatorToolFind.IsVisible = buttonToolEditorSwitch.IsVisible || buttonToolFindSwitch.IsVisible || buttonToolSignatureSwitch.IsVisible;

            // The close button and its separator share a single visibility value.
            separatorClose.IsVisible = buttonClose.IsVisible = GetCloseVisibility();

            var isSettingsStatusBar = (Settings & StiPreviewSettings.StatusBar) > 0;
            pageControlToolBar.IsVisible = isSettingsStatusBar && ShowStatusBar;

            scrollViewerView.HorizontalScrollBarVisibility =
                ((Settings & StiPreviewSettings.HorScrollBar) > 0) && ShowHorScrollBar ?
                ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;

            scrollViewerView.VerticalScrollBarVisibility =
                ((Settings & StiPreviewSettings.VertScrollBar) > 0) && ShowVertScrollBar ?
                ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;

            // The find toolbar follows the switch's checked state, so without a report it stays
            // hidden even if IsToolFindActivated is true.
            buttonToolFindSwitch.IsChecked = reportEnabled && IsToolFindActivated;
            findToolBar.IsVisible = buttonToolFindSwitch.IsChecked.GetValueOrDefault();

            // isBookmarkShowing makes show and hide run once per change, so repeated calls keep
            // the user's splitter width. Column 0 holds the bookmarks panel and column 1 the
            // splitter.
            if (reportEnabled && IsBookmarksActivated)
            {
                if (!isBookmarkShowing)    //Show
                {
                    isBookmarkShowing = true;

                    var columnBookmark = panelContent.ColumnDefinitions[0];
                    var columnSplitter = panelContent.ColumnDefinitions[1];

                    columnBookmark.MinWidth = 150;
                    // Restores the width saved on the last hide; MinWidth 150 keeps the splitter
                    // from shrinking the panel below that.
                    columnBookmark.Width = new GridLength(storedWidthOfBookmarks, GridUnitType.Pixel);
                    columnSplitter.Width = new GridLength(5, GridUnitType.Pixel);

                    panelBookmarks.IsVisible = true;
                    splitterBookmarks.IsVisible = true;

                    buttonBookmarksSwitch.IsChecked = true;
                }
            }
            else
            {
                if (isBookmarkShowing)  //Hide
                {
                    isBookmarkShowing = false;

                    panelBookmarks.IsVisible = false;
                    splitterBookmarks.IsVisible = false;

                    buttonBookmarksSwitch.IsChecked = false;

                    var columnBookmark = panelContent.ColumnDefinitions[0];
                    var columnSplitter = panelContent.ColumnDefinitions[1];

                    // The width is saved before the column is collapsed to 0; in the reverse order
                    // the next show would restore 0.
                    storedWidthOfBookmarks = columnBookmark.Width.Value;

                    columnBookmark.MinWidth = 0;
                    columnBookmark.Width = new GridLength(0);

                    columnSplitter.Width = new GridLength(0);
                }
            }
            buttonParametersSwitch.IsChecked = reportEnabled && IsParametersEnabled && IsParametersChecked;
        }

        private void RefreshPageNofM()
        {
            // CurrentPrintPage of -1 means no page is selected, so the label is blanked instead of
            // formatted.
            if (CurrentPrintPage == -1)
            {
                buttonPageGoToLabel.Text = string.Empty;
                return;
            }
            else
            {
                // The localized pattern receives CurrentPage and TotalPageCount as its two
                // arguments.
                buttonPageGoToLabel.Text = string.Format(StiLocalization.Get("FormViewer", "PageNofM"), CurrentPage, TotalPageCount);
                return;
            }
        }

        private void UpdateCurrentPrintPageInThumbs()
        {
        }

        private void BuildThumbs()
        {
        }

        /// Gets info about the page by the specified index.
        private StiPageInfo GetPageInfoByIndex(int index)
        {
            // Returns null with no report, for index -1, or for an index at or past the end of
            // allPagesInfo.
            if (CurrentReport == null)
                return null;

            if (index == -1)
                return null;

            if (index >= allPagesInfo.Count)
                return null;

            return allPagesInfo[index];
        }

        /// <summary>
        /// Only pages in showingPages are tested, because only they have visuals. The viewport
        /// rectangle is built from the scroll offset and viewport size, in the view's own
        /// coordinates.
        /// </summary>
        public List<StiPageInfo> GetVisiblePages()
        {
            var pagesInfo = new List<StiPageInfo>();

            if (CurrentReport == null)
                return pagesInfo;

            if (allPagesInfo == null)
                return pagesInfo;

            var visibleRect = new Rect(scrollViewerView.Offset.X, scrollViewerView.Offset.Y,
                   scrollViewerView.Viewport.Width, scrollViewerView.Viewport.Height);

            foreach (var pageInfo in showingPages)
            {
                if (IntersectsWith(visibleRect, pageInfo.Rect))
                    pagesInfo.Add(pageInfo);
            }

            return pagesInfo;
        }

        private bool IntersectsWith(Rect rect1, Rect rect2)
        {
            // A rectangle with zero or negative width or height never counts as overlapping.
            if (rect1.Width <= 0 || rect1.Height <= 0 || rect2.Width <= 0 || rect2.Height <= 0)
                return false;

            // Edges that touch count as overlapping: a rectangle whose Left equals the other's
            // Right returns true.
            return rect2.Left <= rect1.Right && rect2.Right >= rect1.Left
                && rect2.Top <= rect1.Bottom && rect2.Bottom >= rect1.Top;
        }

        /// <summary>
        /// Maps a component's paint rectangle into the view coordinates of its page visual. A page
        /// maps to the whole pageInfo.Rect. Otherwise the left and top margins are added and the
        /// result is scaled by visual size over display size. Example: display width 850 and visual
        /// width 425 give factor 0.5, so paint X 100 with margin 40 lands at Rect.Left + 70.
        /// </summary>
        internal Rect GetComponentRectangle(StiPageInfo pageInfo, StiComponent comp)
        {
            if (comp is StiPage)
                return pageInfo.Rect;

            var paintRect = comp.GetPaintRectangle(true, false);
            var rect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

            var offsetX = comp.Page.Unit.ConvertToHInches(comp.Page.Margins.Left);
            var offsetY = comp.Page.Unit.ConvertToHInches(comp.Page.Margins.Top);

            var pageWidth = comp.Page.Unit.ConvertToHInches(comp.Page.DisplayRectangle.Width);
            var pageHeight = comp.Page.Unit.ConvertToHInches(comp.Page.DisplayRectangle.Height);

            var factorX = pageInfo.PageVisual.Width / pageWidth;
            var factorY = pageInfo.PageVisual.Height / pageHeight;

            var x = pageInfo.Rect.Left + (offsetX + rect.X) * factorX;
            var y = pageInfo.Rect.Y + (offsetY + rect.Y) * factorY;

            return new Rect(x, y, rect.Width * factorX, rect.Height * factorY);
        }

        private StiToolTipVisual GetToolTip()
        {
            // The tool tip visual is created on first use, added to the view once and reused
            // afterwards.
            if (toolTipVisual != null)
                return toolTipVisual;

            toolTipVisual = new StiToolTipVisual();
            view.Children.Add(toolTipVisual);

            return toolTipVisual;
        }

        private StiHyperlinkVisual GetHyperlink()
        {
            // Same lazy create-and-cache pattern as the tool tip, for the hyperlink visual.
            if (this.hyperlinkVisual != null)
                return this.hyperlinkVisual;

            this.hyperlinkVisual = new StiHyperlinkVisual();
            this.view.Children.Add(this.hyperlinkVisual);

            return this.hyperlinkVisual;
        }

        /// <summary>
        /// Rebuilds the layout for the current report. Bookmark, editor and find state are closed
        /// first, then every visual and page info is dropped and rebuilt from RenderedPages. The
        /// new StiPageInfo objects never equal lastStartPageInfo, so the window is always
        /// recomputed.
        /// </summary>
        private void AssignNewReport()
        {
            if (CurrentReport == null)
                return;

            RemoveBookmark();
            CloseEditor();
            CloseFind();

            this.view.Children.Clear();
            this.showingPages.Clear();

            foreach (var pageInfo in this.allPagesInfo)
            {
                // Each page info is cleared before the list is emptied.
                pageInfo.Clear();
            }
            this.allPagesInfo.Clear();
            BuildPageInfos();

            this.ShowPagesModeContinuous(true);
            UpdatePageVisualViewState();

            UpdateControlsState();
        }

        /// <summary>
        /// Drops all visuals, page infos and report references.
        /// </summary>
        private void ClearAll()
        {
            RemoveBookmark();
            this.view.Children.Clear();
            this.showingPages.Clear();

            allPagesInfo.ForEach(x => x.Clear());
            allPagesInfo.Clear();

            this.CurrentReport = null;
            this.report = null;
            // Resetting lastStartPageInfo keeps a later ShowPagesModeContinuous from returning
            // early on a stale match.
            this.lastStartPageInfo = null;

            Clear();
            UpdateControlsState();
        }

        private void BuildReport()
        {
            // Does nothing until the control is initialized and a report is assigned.
            if (!isInitialized)
                return;

            if (this.report == null)
                return;

            CurrentReport = this.report;

            if (!report.IsDocument)
            {
                // Variable values are cleared before CheckVariables, so values from an earlier run
                // are not reused.
                variablesCurrentValues.Clear();

                CheckVariables();

                CurrentReport.IsReportRenderingAfterSubmit = true;
                // The try/finally resets IsReportRenderingAfterSubmit even when rendering throws.
                try
                {
                    CurrentReport.RenderWithWpf(false);
                }
                finally
                {
                    CurrentReport.IsReportRenderingAfterSubmit = false;
                }
            }

            // Layout runs for both freshly rendered reports and loaded documents.
            BuildPageInfos();
            this.ShowPagesModeContinuous();
            UpdatePageVisualViewState();

            RefreshPageNofM();
            BuildResourcesList();

            // A refresh timer starts only for a positive RefreshTime.
            if (this.report.RefreshTime > 0)
                StartRefreshReportTimer(this.report.RefreshTime);

            // After a build the first page is selected, before the signature, bookmarks and
            // control state are refreshed.
            this.CurrentPrintPage = 0;
            RefreshSignature();

            CheckEditableComponents();
            BuildBookmarks();

            RefreshDialogs();

            UpdateControlsState();
        }

        /// <summary>
        /// Appends one info for each rendered page, stacked from top 10 with a gap of 10;
        /// AssignNewReport empties allPagesInfo before calling. Sizes are unzoomed. Two pages of
        /// height 1100 get tops 10 and 1120, and the view height becomes 2230. Width is the widest
        /// page plus 20.
        /// </summary>
        private void BuildPageInfos()
        {
            if (CurrentReport == null)
                return;

            var totalHeight = 10d;
            var totalWidth = 0d;
            var top = 10d;

            foreach (StiPage page in CurrentReport.RenderedPages)
            {
                var pageInfo = new StiPageInfo(page, totalHeight);
                allPagesInfo.Add(pageInfo);

                if (totalWidth < pageInfo.Width)
                    totalWidth = pageInfo.Width;

                top += pageInfo.Height + 10;
                totalHeight += pageInfo.Height + 10;
            }

            totalWidth += 20;

            this.view.Width = totalWidth;
            this.view.Height = top;
        }

        /// <summary>
        /// Same stacking as BuildPageInfos but scaled by report zoom. Two 850 by 1100 pages at zoom
        /// 0.5 give width 425 + 20 = 445 and height 10 + 560 + 560 = 1130. It reads this.report, so
        /// callers must check it for null first.
        /// </summary>
        private void UpdateViewSize()
        {
            var width = 0d;
            var height = 10d;
            var zoom = this.report.Info.Zoom;

            foreach (var pageInfo in allPagesInfo)
            {
                var cwidth = pageInfo.Width * zoom;
                var cheight = pageInfo.Height * zoom;
                if (width < cwidth)
                    width = cwidth;
                height += cheight + 10.00;
            }
            width += 20;
            view.Width = width;
            view.Height = height;
        }

        /// <summary>
        /// Adds info about a new page, which will be add in the end of report.
        /// </summary>
        /// <param name="page">A new page.</param>
        private void AddNewPageInfoAtTheEnd(StiPage page)
        {
            if (CurrentReport == null)
                return;

            var totalHeight = 10d;

            if (allPagesInfo.Count > 0)
            {
                var lastPageInfo = allPagesInfo[allPagesInfo.Count - 1];
                totalHeight += lastPageInfo.Top + lastPageInfo.Height;
            }

            var totalWidth = view.Width;
            var viewHeight = view.Height;

            var pageInfo = new StiPageInfo(page, totalHeight);
            allPagesInfo.Add(pageInfo);

            if (totalWidth < pageInfo.Width)
                totalWidth = pageInfo.Width;

            viewHeight += pageInfo.Height + 10;

            if (view.Width != totalWidth)
                view.Width = totalWidth;

            if (view.Height != viewHeight)
                view.Height = viewHeight;

            pageInfo.PageVisual = new StiPageVisual(this, pageInfo, 10);
            pageInfo.PageVisual.IsActivePage = true;

            view.Children.Add(pageInfo.PageVisual);
            showingPages.Add(pageInfo);
        }

        /// <summary>
        /// Removes info about page.
        /// </summary>
        private void RemovePageInfo(StiPage page)
        {
            if (allPagesInfo == null)
                return;

            // A page not in allPagesInfo is ignored.
            var pageInfo = allPagesInfo.FirstOrDefault(x => x.Page == page);
            if (pageInfo == null)
                return;

            var index = allPagesInfo.IndexOf(pageInfo);
            allPagesInfo.RemoveAt(index);

            // Only pages in the current window have a visual to take out of the view.
            if (showingPages.Contains(pageInfo))
            {
                showingPages.Remove(pageInfo);
                if (view.Children.Contains(pageInfo.PageVisual))
                    view.Children.Remove(pageInfo.PageVisual);
            }

            // Every later page moves up by the removed page's height plus its 10-unit gap.
            var offsetTop = -pageInfo.Height - 10d;
            for (var i = index; i < allPagesInfo.Count; i++)
            {
                allPagesInfo[i].ChangeTop(offsetTop);
            }

            var height = view.Height;
            height -= pageInfo.Height;
            view.Height = height;

            // Setting lastScrollY far from any real offset makes the scroll handler's 5-unit
            // threshold pass, so the window and positions are rebuilt at once.
            this.lastScrollY = -1000;
            ScrollViewerView_ScrollChanged(null, null);     //force repaint
        }

        /// <summary>
        /// Shows up the pages in the continuous view.
        /// </summary>
        private void ShowPagesModeContinuous(bool setNewSelectedPage = false)
        {
            if (allPagesInfo.Count == 0)
                return;

            var zoom = report.Info.Zoom;
            StiPageInfo startPageInfo = null;

            #region search startPageInfo

            var top = 10d;
            // Before layout Bounds.Height is 0, so a height of 100 is used to still find a
            // starting page.
            var visibleRect = new Rect(0, scrollViewerView.Offset.Y, 1000,
                    scrollViewerView.Bounds.Height == 0 ? 100 : scrollViewerView.Bounds.Height);

            foreach (var pageInfo in allPagesInfo)
            {
                var rect = new Rect(0, top, 1000, pageInfo.Rect.Height * zoom);

                if (visibleRect.Intersects(rect))
                {
                    startPageInfo = pageInfo;
                    break;
                }

                top += rect.Height + 10;
            }

            if (startPageInfo == null)
                startPageInfo = allPagesInfo[0];

            #endregion

            // An unchanged start page means the window is already correct. SliderZoom_ValueChanged
            // and ClearAll reset lastStartPageInfo to force a rebuild.
            if (this.lastStartPageInfo == startPageInfo)
                return;

            this.lastStartPageInfo = startPageInfo;

            #region search start index and end index
            var startPageIndex = allPagesInfo.IndexOf(startPageInfo);
            // The window reaches further at small zooms, where more pages fit on screen. With
            // start index 10 and zoom 1 the window covers indices 7 to 12; the end index is
            // exclusive.
            var offset = zoom < 0.5 ? 5 : 3;

            var endPageIndex = startPageIndex + offset;
            // Clamping to Count is enough because the loop below stops before endPageIndex.
            if (endPageIndex >= allPagesInfo.Count)
                endPageIndex = allPagesInfo.Count;

            var startPageIndex2 = startPageIndex - offset;
            if (startPageIndex2 < 0)
                startPageIndex2 = 0;
            #endregion

            var priorityList = new List<StiPageInfo>();

            // Every shown page starts as a removal candidate; those found inside the window are
            // taken back out.
            List<StiPageInfo> removedPageInfos = new List<StiPageInfo>();
            foreach (var pageInfo in showingPages)
            {
                removedPageInfos.Add(pageInfo);
            }

            for (var i = startPageIndex2; i < endPageIndex; i++)
            {
                var pageInfo = allPagesInfo[i];

                if (showingPages.Contains(pageInfo))
                {
                    removedPageInfos.Remove(pageInfo);
                    continue;
                }

                priorityList.Add(pageInfo);
            }

            if (removedPageInfos.Count > 0)
            {
                foreach (var pageInfo in removedPageInfos)
                {
                    if (pageInfo.PageVisual != null)
                    {
                        view.Children.Remove(pageInfo.PageVisual);
                        pageInfo.PageVisual = null;
                    }
                    showingPages.Remove(pageInfo);
                }
            }

            if (priorityList.Count > 0)
            {
                foreach (var pageInfo in priorityList)
                {
                    // Any leftover visual is removed before a fresh one is created, so a page is
                    // never in the view twice.
                    if (pageInfo.PageVisual != null)
                    {
                        view.Children.Remove(pageInfo.PageVisual);
                        pageInfo.PageVisual = null;
                    }

                    var isActivePage = false;

                    // A page is marked active only when selection is allowed and it is the current
                    // print page.
                    if (this.AllowSelectionPage)
                        isActivePage = allPagesInfo.IndexOf(pageInfo) == this.CurrentPrintPage;

                    pageInfo.PageVisual = new StiPageVisual(this, pageInfo, 10);
                    pageInfo.PageVisual.IsActivePage = isActivePage;

                    view.Children.Add(pageInfo.PageVisual);
                    showingPages.Add(pageInfo);
                }
            }

            if (setNewSelectedPage)
            {
                // The start page becomes the current print page, with lockScroll held true only
                // during the assignment.
                this.lockScroll = true;
                this.CurrentPrintPage = startPageIndex;
                this.lockScroll = false;
            }
        }

        /// <summary>
        /// Updates the zoom and position of all the showed pages.
        /// </summary>
        private void UpdatePageVisualViewState()
        {
            if (this.CurrentReport == null || this.showingPages.Count == 0)
                return;

            var visibleWidth = scrollViewerView.Bounds.Width;
            var visibleHeight = scrollViewerView.Bounds.Height;

            if (visibleWidth == 0 || visibleHeight == 0)
                return;

            var top = 10d;
            var zoom = report.Info.Zoom;

            var visibleRect = new Rect(0, scrollViewerView.Offset.Y, 1000,
                        scrollViewerView.Bounds.Height == 0 ? 100 : scrollViewerView.Bounds.Height);

            foreach (var pageInfo in allPagesInfo)
            {
                var visualRect = new Rect(0, top, 1000, pageInfo.Rect.Height * zoom);

                // Content is rendered lazily, only for shown pages that overlap the viewport and
                // are not yet rendered. Checking showingPages first ensures PageVisual is set,
                // since pages enter that list only with a visual.
                if (this.showingPages.Contains(pageInfo) && !pageInfo.PageVisual.IsPageContentRendered &&
                    visibleRect.Intersects(visualRect))
                {
                    pageInfo.PageVisual.RenderPageContent();
                }

                // Every page with a visual is repositioned, including those outside the viewport,
                // so the layout stays consistent.
                pageInfo.PageVisual?.UpdateZoomAndPosition(zoom, top);

                top += visualRect.Height + 10;
            }
        }

        /// <summary>
        /// Scrolls view to the component.
        /// </summary>
        public void ScrollToComponent(StiComponent component)
        {
            // Returns for a null component, a component without a page, or a page not among the
            // rendered pages.
            if (component == null)
                return;

            if (component.Page == null)
                return;

            var pageNo = CurrentReport.RenderedPages.IndexOf(component.Page);
            if (pageNo == -1)
                return;

            // allPagesInfo is indexed in the same order as RenderedPages.
            var pageInfo = allPagesInfo[pageNo];
            CurrentPrintPage = pageNo;

            var zoom = report.Info.Zoom;
            var top = 10d;
            // Sums the zoomed heights and gaps of earlier pages. At zoom 1 with pages of height
            // 1100, page 2 starts at 10 + 1110 + 1110 = 2230.
            for (var i = 0; i < pageNo; i++)
                top += allPagesInfo[i].Rect.Height * zoom + 10;

            var rect = component.GetPaintRectangle(true, false);
            var offsetY = component.Page.Unit.ConvertToHInches(component.Page.Margins.Top);
            var pageHeight = component.Page.Unit.ConvertToHInches(component.Page.DisplayRectangle.Height);
            // The component top plus the top margin is scaled from page units to the zoomed visual
            // height. A top of 200 and margin 40 on a 1100-high page at zoom 1 add 240, giving
            // 2470; the offset becomes 2460, leaving 10 above.
            var y = top + (offsetY + rect.Top) * pageInfo.Rect.Height * zoom / pageHeight;
            scrollViewerView.Offset = new Vector(scrollViewerView.Offset.X, y - 10);
        }

        /// <summary>
        /// Forces redrawing of all viewing component on the specified page.
        /// </summary>
        public void InvalidatePage(StiPage page)
        {
            var pageInfo = allPagesInfo.FirstOrDefault(x => x.Page == page);
            if (pageInfo == null)
                return;
        }

        /// <summary>
        /// Forces redrawing of the component.
        /// </summary>
        public void InvalidateComponent(StiComponent comp)
        {
            // Redirects to the component's page.
            InvalidatePage(comp.Page);
        }
        #endregion

        #region Event methods
        /// <summary>
        /// sender and e are not read, so RemovePageInfo can call this with nulls.
        /// </summary>
        private void ScrollViewerView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (CurrentReport == null)
                return;

            // Scroll moves of 5 units or less since the last handled offset are ignored.
            if (Math.Abs(lastScrollY - scrollViewerView.Offset.Y) > 5)
            {
                this.lastScrollY = scrollViewerView.Offset.Y;
                this.ShowPagesModeContinuous(true);
                UpdatePageVisualViewState();
            }
        }
        #endregion

        private void SliderZoom_ValueChanged(object sender, RangeBaseValueChangedEventArgs e)
        {
            if (this.report == null)
                return;

            // The slider value is a percentage truncated to an integer; a new value is acted on
            // only when it differs from lastZoom.
            var zoom = (int)sliderZoom.Value;

            if (zoom != this.lastZoom)
            {
                this.lastZoom = zoom;
                this.labelZoom.Text = $"{zoom}%";

                // Stored as a fraction, so 150 becomes 1.5.
                var zoomD = zoom / 100d;
                this.report.Info.Zoom = zoomD;

                // The view is resized, then the window is rebuilt, then positions are updated;
                // clearing lastStartPageInfo first forces that rebuild at the new zoom.
                this.lastStartPageInfo = null;
                UpdateViewSize();
                this.ShowPagesModeContinuous(true);

                UpdatePageVisualViewState();
            }
        }

        private void SliderZoom_PropertyChanged(object sender, AvaloniaPropertyChangedEventArgs e)
        {
        }

        #region MenuItemZoom
        private void MenuItemZoom200_Click(object sender, RoutedEventArgs e)
        {
            // Only the slider is set; the zoom change itself happens in SliderZoom_ValueChanged
            // when that handler is attached to the slider.
            sliderZoom.Value = 200;
        }
        #endregion
    }
}
