using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl
    {
        #region Fields
        private bool isToolFindActivated;
        private bool isToolEditorActivated;
        private bool isLeftMouseButtonPressed;
        private bool blockHandMove;
        internal bool lockRefreshViewer;

        /// <summary>
        /// The progress of the load or save of a document that the viewer runs (its load and save
        /// dialogs set it while they work).
        /// </summary>
        internal IStiProgressInformation progress;
        private StiTextEditor textEditor;
        private DispatcherTimer mouseWheelPageRotationTimer;
        private StiZoomMode zoomMode = StiZoomMode.Advanced;
        private int currentPrintPage = -1;
        private bool isBookmarksActivated;
        private bool isThumbnailsActivated;
        private bool showParameters = true;
        private bool showResources = true;
        private bool showSignature = true;
        private bool showSliderZoomSeparator = true;
        private readonly List<StiElectronicSignature> signaturesList = new List<StiElectronicSignature>();
        private readonly Cursor cursorHandMove = Cursors.Hand;
        private readonly double tapMoveThreshold = 10;
        private readonly double tapScaleThreshold = 0.05;
        private static System.Windows.Media.LinearGradientBrush linearGradientBrushSuperToolTip;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a touch on the view is a tap (neither a drag nor a pinch).
        /// </summary>
        public event EventHandler TapDetected;

        /// <summary>
        /// Occurs when a component of the shown report is clicked; the sender is the component.
        /// </summary>
        public event RoutedEventHandler ClickComponent;

        public event RoutedEventHandler DoubleClickComponent;

        public event EventHandler MouseEnterComponent;

        public event EventHandler MouseLeaveComponent;

        /// <summary>
        /// Occurs before the state of the buttons and panels is worked out again.
        /// </summary>
        public event EventHandler RefreshControlState;

        /// <summary>
        /// Occurs before a rendered page is drawn in the view; the sender is the page.
        /// </summary>
        public event EventHandler PageRender;

        /// <summary>
        /// Occurs for each item that a long pass over the pages or page visuals handles.
        /// </summary>
        public event EventHandler ItemProcessing;
        #endregion

        #region Properties.Report
        /// <summary>
        /// Gets or sets the report the viewer shows (a rendered report, or one that is rendered when set).
        /// </summary>
        public StiReport Report
        {
            get
            {
                return (StiReport)GetValue(ReportProperty);
            }
            set
            {
                SetValue(ReportProperty, value);
            }
        }

        private StiReport report => this.Report;

        /// <summary>
        /// Gets the report whose pages are shown.
        /// </summary>
        public StiReport CurrentReport => this.Report;

        /// <summary>
        /// Gets the reports of the tabs: the report and the reports that its drill-down opened.
        /// </summary>
        public List<StiReport> Reports => reports;

        internal bool LockRefreshReports
        {
            get
            {
                return lockRefreshReports;
            }
            set
            {
                lockRefreshReports = value;
            }
        }

        /// <summary>
        /// Gets whether the shown report keeps its rendered pages in the cache (the open, save and page
        /// size buttons are then hidden).
        /// </summary>
        public bool IsCacheMode => CurrentReport != null && CurrentReport.RenderedPages.CacheMode;

        /// <summary>
        /// Gets or sets the index of the current page; -1 when there is none.
        /// </summary>
        public int CurrentPrintPage
        {
            get
            {
                return currentPrintPage;
            }
            set
            {
                var count = CurrentReport == null ? 0 : CurrentReport.RenderedPages.Count;
                var page = count == 0 ? -1 : Math.Max(0, Math.Min(value, count - 1));
                if (page == currentPrintPage)
                    return;

                var oldVisual = GetPageVisualFromIndex(currentPrintPage);
                currentPrintPage = page;

                if (oldVisual != null)
                    oldVisual.AnimateBorderColorAndSizeTo(Wpf.StiThemesHelper.GetColor("PageBorderInactiveColor", this, System.Windows.Media.Colors.Gray), 1, TimeSpan.FromSeconds(0.3), TimeSpan.Zero);

                var newVisual = GetPageVisualFromIndex(currentPrintPage);
                if (newVisual != null)
                    newVisual.AnimateBorderColorAndSizeTo(Wpf.StiThemesHelper.GetColor("PageBorderActiveColor", this, System.Windows.Media.Colors.Gold), 3, TimeSpan.FromSeconds(0.3), TimeSpan.Zero);

                if (!lockScrollToPage && !isSimpleSelectedPage)
                    ScrollToCurPage();

                isSimpleSelectedPage = false;
                RefreshPageNofM();
                UpdateControlsState();
            }
        }

        /// <summary>
        /// Gets the number (from 1) of the current page among the printed pages.
        /// </summary>
        public int CurrentPage => CurrentReport == null || CurrentPrintPage < 0 ? 0 : CurrentReport.GetPageNumber(CurrentPrintPage);

        /// <summary>
        /// Gets the number of the printed pages of the shown report.
        /// </summary>
        public int TotalPageCount => CurrentReport == null ? 0 : CurrentReport.GetPageNumber(CurrentReport.RenderedPages.Count) - 1;

        public string LabelPageNofM
        {
            get
            {
                return (string)GetValue(LabelPageNofMProperty);
            }
            set
            {
                SetValue(LabelPageNofMProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets how the pages are placed in the view.
        /// </summary>
        public StiPageViewMode PageViewMode
        {
            get
            {
                return pageViewMode;
            }
            set
            {
                if (pageViewMode == value)
                    return;

                pageViewMode = value;
                UpdatePagesPlacement();
                ScrollToCurPage();
                UpdateControlsState();
            }
        }

        /// <summary>
        /// Gets the width of the visible area of the view.
        /// </summary>
        public double WidthOfView => scrollViewer == null ? 0 : scrollViewer.ViewportWidth;

        /// <summary>
        /// Gets the height of the visible area of the view.
        /// </summary>
        public double HeightOfView => scrollViewer == null ? 0 : scrollViewer.ViewportHeight;

        internal StiView View => this.view;

        internal System.Windows.Controls.ToolBar FindToolBar => this.findToolBar;

        internal StiTextEditor TextEditor => this.textEditor;
        #endregion

        #region Properties.Tools
        public bool IsToolFindActivated => isToolFindActivated;

        public bool IsToolEditorActivated => isToolEditorActivated;

        /// <summary>
        /// Gets or sets whether the view is moved with the hand (the mouse drags the pages).
        /// </summary>
        public bool IsHandModeActivated { get; set; }

        internal bool BlockHandMove
        {
            get
            {
                return blockHandMove;
            }
            set
            {
                blockHandMove = value;
            }
        }

        public bool IsBookmarksActivated
        {
            get
            {
                return isBookmarksActivated;
            }
            set
            {
                isBookmarksActivated = value;
            }
        }

        public bool IsThumbnailsActivated
        {
            get
            {
                return isThumbnailsActivated;
            }
            set
            {
                isThumbnailsActivated = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the viewer answers the interactions of the components (hyperlinks,
        /// drill-down, sorting, collapsing).
        /// </summary>
        public bool AllowInteractions { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the Escape key saves the settings and unloads the report (else it only
        /// closes the editor and the find panel).
        /// </summary>
        public bool IgnoreEscapeKey { get; set; }
        #endregion

        #region Properties.Settings
        /// <summary>
        /// Gets or sets which parts of the viewer are shown: all but the close and help buttons at first.
        /// </summary>
        public StiViewerSettings Settings { get; set; } = StiViewerSettings.All & ~(StiViewerSettings.ShowCloseButton | StiViewerSettings.ShowHelpButton);

        public bool ShowClose
        {
            get
            {
                return showClose;
            }
            set
            {
                showClose = value;
                UpdateControlsState();
            }
        }

        public bool ShowHelp
        {
            get
            {
                return showHelp;
            }
            set
            {
                showHelp = value;
                UpdateControlsState();
            }
        }

        public bool ShowContextMenu
        {
            get
            {
                return showContextMenu;
            }
            set
            {
                showContextMenu = value;
                UpdateControlsState();
            }
        }

        public bool ShowStatusBar
        {
            get
            {
                return showStatusBar;
            }
            set
            {
                showStatusBar = value;
                UpdateControlsState();
            }
        }

        public bool ShowHorScrollBar
        {
            get
            {
                return showHorScrollBar;
            }
            set
            {
                showHorScrollBar = value;
                UpdateControlsState();
            }
        }

        public bool ShowVertScrollBar
        {
            get
            {
                return showVertScrollBar;
            }
            set
            {
                showVertScrollBar = value;
                UpdateControlsState();
            }
        }

        public bool ShowMainToolBar
        {
            get
            {
                return showMainToolBar;
            }
            set
            {
                showMainToolBar = value;
                UpdateControlsState();
            }
        }

        public bool ShowPageSize
        {
            get
            {
                return showPageSize;
            }
            set
            {
                showPageSize = value;
                UpdateControlsState();
            }
        }

        public bool ShowParameters
        {
            get
            {
                return showParameters;
            }
            set
            {
                showParameters = value;
                UpdateControlsState();
            }
        }

        public bool ShowResources
        {
            get
            {
                return showResources;
            }
            set
            {
                showResources = value;
                UpdateControlsState();
            }
        }

        public bool ShowSignature
        {
            get
            {
                return showSignature;
            }
            set
            {
                showSignature = value;
                UpdateControlsState();
            }
        }

        public bool ShowSliderZoomSeparator
        {
            get
            {
                return showSliderZoomSeparator;
            }
            set
            {
                showSliderZoomSeparator = value;
                UpdateControlsState();
            }
        }
        #endregion

        #region Methods.Report
        /// <summary>
        /// The report was set: the viewer leaves the old report, renders the new one when it is not
        /// rendered yet, shows its first page and builds its tabs, bookmarks and thumbnails.
        /// </summary>
        private static void OnReportChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            var oldReport = e.OldValue as StiReport;
            var newReport = e.NewValue as StiReport;

            if (oldReport != null)
            {
                oldReport.RefreshViewer -= viewer.OnRefreshViewer;
                viewer.CloseFind();
                viewer.CloseEditor();
            }

            if (!viewer.lockRefreshReports)
            {
                viewer.reports.Clear();
                viewer.tabStripReports?.Items.Clear();
                if (viewer.stackPanelReports != null)
                    viewer.stackPanelReports.Visibility = Visibility.Collapsed;

                if (newReport != null)
                    viewer.reports.Add(newReport);
            }

            if (newReport != null)
            {
                newReport.RefreshViewer += viewer.OnRefreshViewer;
                if (newReport.Info == null)
                    newReport.Info = new StiDesignerInfo(newReport);

                if (!newReport.IsRendered && !newReport.ContainsDashboard)
                    newReport.RenderWithWpf(false);
            }

            viewer.AssignNewReport();
        }

        /// <summary>
        /// Shows the pages of the current report from its first page: the page visuals, the page
        /// label, the bookmarks, the thumbnails, the list of electronic signatures and the state of the
        /// buttons are built anew.
        /// </summary>
        private void AssignNewReport()
        {
            if (this.view == null)
                return;

            this.view.ClearVisuals();
            this.currentPrintPage = CurrentReport != null && CurrentReport.RenderedPages.Count > 0 ? 0 : -1;

            CheckEditableComponents();
            signaturesList.Clear();
            if (CurrentReport != null) signaturesList.AddRange(CurrentReport.GetRenderedComponents<StiElectronicSignature>());
            SetZoomByDefault();
            UpdatePagesPlacement(false, 1);
            RefreshPageNofM();
            BuildBookmarks();
            BuildThumbs();
            ShowDialogRequestFromUserVariables();
            UpdateControlsState();
        }

        /// <summary>
        /// Draws the pages of the current report again (after the report changed them).
        /// </summary>
        public void Refresh()
        {
            if (this.view == null)
                return;

            this.view.ClearVisuals();
            UpdatePagesPlacement(false, 1);
            RerenderThumbnails();
            RefreshPageNofM();
            UpdateControlsState();
        }

        private static void OnLabelPageNofMChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (viewer.buttonPageGoTo != null)
                viewer.buttonPageGoTo.Content = e.NewValue as string;
        }

        private static void OnLabelZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (viewer.labelZoom != null)
                viewer.labelZoom.Text = e.NewValue as string;
        }

        private void OnRefreshControlState()
        {
            RefreshControlState?.Invoke(this, EventArgs.Empty);
        }

        private void InvokePageRender(StiPage page)
        {
            PageRender?.Invoke(page, EventArgs.Empty);
        }

        private void InvokeItemProcessing()
        {
            ItemProcessing?.Invoke(this, EventArgs.Empty);
        }

        private void InvokeClickComponent(StiComponent comp, RoutedEventArgs e)
        {
            ClickComponent?.Invoke(comp, e);
        }

        private void InvokeDoubleClickComponent(StiComponent comp, RoutedEventArgs e)
        {
            DoubleClickComponent?.Invoke(comp, e);
        }

        private void InvokeMouseEnterComponent(StiComponent comp, EventArgs e)
        {
            MouseEnterComponent?.Invoke(comp, e);
        }

        private void InvokeMouseLeaveComponent(StiComponent comp, EventArgs e)
        {
            MouseLeaveComponent?.Invoke(comp, e);
        }
        #endregion

        #region Methods.Pages
        /// <summary>
        /// Returns the rendered pages whose visuals are in the visible area of the view.
        /// </summary>
        internal List<StiPage> GetVisiblePages()
        {
            var pages = new List<StiPage>();
            if (CurrentReport == null)
                return pages;

            foreach (var visual in this.view.Visuals)
            {
                var pageVisual = visual as StiPageVisual;
                if (pageVisual != null && pageVisual.PageIndex < CurrentReport.RenderedPages.Count && IsCanvasVisible(pageVisual))
                    pages.Add(CurrentReport.RenderedPages[pageVisual.PageIndex]);
            }
            return pages;
        }

        /// <summary>
        /// Returns the rectangle of the component in the coordinates of the view.
        /// </summary>
        internal RectangleD GetComponentRectangle(StiComponent comp)
        {
            var rect = GetComponentRect(comp);
            return rect.IsEmpty ? RectangleD.Empty : new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Scrolls the view so the current page is at its top.
        /// </summary>
        public void ScrollToCurPage()
        {
            var pageVisual = GetPageVisualFromIndex(CurrentPrintPage);
            if (pageVisual == null || this.scrollViewer == null)
                return;

            this.scrollViewer.ScrollToHorizontalOffset(Math.Max(0, pageVisual.destLeft - StiOptions.Viewer.Windows.WPFViewer.DistanceFromLeft));
            this.scrollViewer.ScrollToVerticalOffset(Math.Max(0, pageVisual.destTop - StiOptions.Viewer.Windows.WPFViewer.DistanceFromTop));
        }

        /// <summary>
        /// Makes the page of the component the current page and scrolls the view to the component.
        /// </summary>
        public void ScrollToComponent(StiComponent comp)
        {
            if (comp == null || CurrentReport == null)
                return;

            var page = comp as StiPage ?? comp.Page;
            var index = CurrentReport.RenderedPages.IndexOf(page);
            if (index < 0)
                return;

            this.lockScrollToPage = true;
            try
            {
                CurrentPrintPage = index;
            }
            finally
            {
                this.lockScrollToPage = false;
            }

            var rect = GetComponentRect(comp);
            if (rect.IsEmpty)
            {
                ScrollToCurPage();
                return;
            }

            this.scrollViewer.ScrollToHorizontalOffset(Math.Max(0, rect.X - StiOptions.Viewer.Windows.WPFViewer.DistanceFromLeft));
            this.scrollViewer.ScrollToVerticalOffset(Math.Max(0, rect.Y - StiOptions.Viewer.Windows.WPFViewer.DistanceFromTop));
        }

        /// <summary>
        /// Scrolls the view as little as needed to show the rectangle (in the coordinates of the view).
        /// </summary>
        public void ScrollToRect(Rect rect)
        {
            if (this.scrollViewer == null || rect.IsEmpty)
                return;

            var left = this.scrollViewer.HorizontalOffset;
            if (rect.Left < left)
                this.scrollViewer.ScrollToHorizontalOffset(rect.Left);
            else if (rect.Right > left + this.scrollViewer.ViewportWidth)
                this.scrollViewer.ScrollToHorizontalOffset(rect.Right - this.scrollViewer.ViewportWidth);

            var top = this.scrollViewer.VerticalOffset;
            if (rect.Top < top)
                this.scrollViewer.ScrollToVerticalOffset(rect.Top);
            else if (rect.Bottom > top + this.scrollViewer.ViewportHeight)
                this.scrollViewer.ScrollToVerticalOffset(rect.Bottom - this.scrollViewer.ViewportHeight);
        }
        #endregion

        #region Events.TextEditor
        /// <summary>
        /// Occur when the in-place editor of a text opens over a component and when it closes; the
        /// arguments hold the editor.
        /// </summary>
        public event StiTextEditorEventHandler TextEditorOpen;

        public event StiTextEditorEventHandler TextEditorClose;

        internal void InvokeTextEditorOpen(Control textBox)
        {
            TextEditorOpen?.Invoke(this, new StiTextEditorEventArgs(textBox));
        }

        internal void InvokeTextEditorClose(Control textBox)
        {
            TextEditorClose?.Invoke(this, new StiTextEditorEventArgs(textBox));
        }
        #endregion

        #region Methods.Panels
        public void OpenBookmarks()
        {
            this.isBookmarksActivated = true;
            UpdateControlsState();
            SaveConfig();
        }

        public void CloseBookmarks()
        {
            this.isBookmarksActivated = false;
            UpdateControlsState();
            SaveConfig();
        }

        public void OpenThumbnails()
        {
            this.isThumbnailsActivated = true;
            UpdateControlsState();
            BuildThumbs();
            SaveConfig();
        }

        public void CloseThumbnails()
        {
            this.isThumbnailsActivated = false;
            UpdateControlsState();
            SaveConfig();
        }

        /// <summary>
        /// Shows or hides the bookmarks panel (its column and splitter keep the width it had).
        /// </summary>
        private void SetBookmarksPanelVisibility(bool visible)
        {
            if (this.columnBookmarks == null)
                return;

            if (!visible && this.columnBookmarks.Width.Value > 0)
                this.storedWidthOfBookmarks = this.columnBookmarks.Width.Value;

            this.columnBookmarks.Width = new GridLength(visible ? this.storedWidthOfBookmarks : 0);
            this.columnSplitterLeft.Width = new GridLength(visible ? 4 : 0);
            this.panelBookmarks.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            this.gridSplitterLeft.Visibility = this.panelBookmarks.Visibility;
        }

        /// <summary>
        /// Shows or hides the thumbnails panel (its column and splitter keep the width it had).
        /// </summary>
        private void SetThumbnailsPanelVisibility(bool visible)
        {
            if (this.columnThumbnails == null)
                return;

            if (!visible && this.columnThumbnails.Width.Value > 0)
                this.storedWidthOfThumbnails = this.columnThumbnails.Width.Value;

            this.columnThumbnails.Width = new GridLength(visible ? this.storedWidthOfThumbnails : 0);
            this.columnSplitterRight.Width = new GridLength(visible ? 4 : 0);
            this.panelThumbnails.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            this.gridSplitterRight.Visibility = this.panelThumbnails.Visibility;
        }
        #endregion

        #region Methods.Thumbnails
        /// <summary>
        /// Builds the thumbnails of the rendered pages in the thumbnails panel, one under another at the
        /// width of the panel; their content is drawn when they come into view.
        /// </summary>
        private void BuildThumbs()
        {
            if (this.canvasThumbnails == null)
                return;

            this.canvasThumbnails.ClearVisuals();
            if (CurrentReport == null || !IsThumbnailsActivated)
                return;

            var width = Math.Max(10, this.scrollViewerThumbnails.ViewportWidth - 20);
            var top = 10d;
            var index = 0;
            foreach (StiPage page in CurrentReport.RenderedPages)
            {
                InvokeItemProcessing();

                var pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
                var pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
                var height = pageWidth > 0 ? width * pageHeight / pageWidth : width;

                var visual = new StiThumbPageVisual
                {
                    PageIndex = index,
                    ViewerControl = this,
                    Left = 10,
                    Top = top,
                    Width = width,
                    Height = height,
                    BorderSize = index == CurrentPrintPage ? 3 : 1
                };
                this.canvasThumbnails.AddVisual(visual);

                top += height + 10;
                index++;
            }

            this.canvasThumbnails.Width = width + 20;
            this.canvasThumbnails.Height = top;
            CheckThumbnailPagesContent();
        }

        /// <summary>
        /// Adds the thumbnail of a page added at the end of the report.
        /// </summary>
        private void ShowNewThumbnails()
        {
            BuildThumbs();
        }

        /// <summary>
        /// Draws the content of the thumbnails that are in the visible area of the panel.
        /// </summary>
        private void CheckThumbnailPagesContent()
        {
            if (CurrentReport == null || this.canvasThumbnails == null)
                return;

            var area = new Rect(this.scrollViewerThumbnails.HorizontalOffset, this.scrollViewerThumbnails.VerticalOffset,
                this.scrollViewerThumbnails.ViewportWidth, this.scrollViewerThumbnails.ViewportHeight);

            foreach (var visual in this.canvasThumbnails.Visuals)
            {
                var pageVisual = visual as StiPageVisual;
                if (pageVisual == null || pageVisual.ContentPresent || pageVisual.PageIndex >= CurrentReport.RenderedPages.Count)
                    continue;

                if (area.IntersectsWith(new Rect(pageVisual.Left, pageVisual.Top, pageVisual.Width, pageVisual.Height)))
                    RenderThumbnailPageContent(pageVisual);
            }
        }

        /// <summary>
        /// Draws the page of the thumbnail into it, scaled to its size.
        /// </summary>
        private void RenderThumbnailPageContent(StiPageVisual pageVisual)
        {
            var page = CurrentReport.RenderedPages[pageVisual.PageIndex];
            if (page.Report != null && page.Report.RenderedPages.CacheMode)
                page.Report.RenderedPages.GetPage(page);

            var visual = new System.Windows.Media.DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                page.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(dc, RectangleD.Empty) { IsPaintThumbnail = true });
            }

            var pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            var pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
            if (pageWidth > 0 && pageHeight > 0)
                visual.Transform = new System.Windows.Media.ScaleTransform(pageVisual.Width / pageWidth, pageVisual.Height / pageHeight);

            pageVisual.ContentPresent = true;
            pageVisual.AddVisual(visual);
        }

        /// <summary>
        /// Draws the thumbnail of the page at the index again.
        /// </summary>
        internal void RerenderThumbnailPageContent(int pageIndex)
        {
            if (this.canvasThumbnails == null)
                return;

            foreach (var visual in this.canvasThumbnails.Visuals)
            {
                var pageVisual = visual as StiPageVisual;
                if (pageVisual != null && pageVisual.PageIndex == pageIndex)
                {
                    pageVisual.ClearVisuals();
                    pageVisual.ContentPresent = false;
                    RenderThumbnailPageContent(pageVisual);
                    return;
                }
            }
        }

        private void RerenderThumbnails()
        {
            BuildThumbs();
        }

        /// <summary>
        /// Scrolls the thumbnails panel so the rectangle (of a thumbnail) is in view.
        /// </summary>
        private void ScrollToRectInThumbs(Rect rect)
        {
            var offset = this.scrollViewerThumbnails.VerticalOffset;
            if (rect.Top < offset)
                this.scrollViewerThumbnails.ScrollToVerticalOffset(rect.Top);
            else if (rect.Bottom > offset + this.scrollViewerThumbnails.ViewportHeight)
                this.scrollViewerThumbnails.ScrollToVerticalOffset(rect.Bottom - this.scrollViewerThumbnails.ViewportHeight);
        }
        #endregion

        #region Methods.Config
        private const string ConfigGroup = "StiWpfViewer";

        /// <summary>
        /// Reads the state of the viewer that the user left (panels, view mode) from the settings.
        /// </summary>
        internal void LoadConfig()
        {
            this.blockSaveConfig = true;
            try
            {
                this.isBookmarksActivated = StiSettings.GetBool(ConfigGroup, "BookmarksActivated", this.isBookmarksActivated);
                this.isThumbnailsActivated = StiSettings.GetBool(ConfigGroup, "ThumbnailsActivated", this.isThumbnailsActivated);
                this.storedWidthOfBookmarks = StiSettings.GetDouble(ConfigGroup, "WidthOfBookmarks", this.storedWidthOfBookmarks);
                this.storedWidthOfThumbnails = StiSettings.GetDouble(ConfigGroup, "WidthOfThumbnails", this.storedWidthOfThumbnails);
                this.pageViewMode = (StiPageViewMode)StiSettings.GetInt(ConfigGroup, "PageViewMode", (int)this.pageViewMode);
                this.isConfigLoaded = true;
            }
            finally
            {
                this.blockSaveConfig = false;
            }
        }

        /// <summary>
        /// Keeps the state of the viewer (panels, view mode) in the settings.
        /// </summary>
        public void SaveConfig()
        {
            if (this.blockSaveConfig || !this.isConfigLoaded)
                return;

            if (this.columnBookmarks != null && this.columnBookmarks.Width.Value > 0)
                this.storedWidthOfBookmarks = this.columnBookmarks.Width.Value;
            if (this.columnThumbnails != null && this.columnThumbnails.Width.Value > 0)
                this.storedWidthOfThumbnails = this.columnThumbnails.Width.Value;

            StiSettings.Set(ConfigGroup, "BookmarksActivated", this.isBookmarksActivated);
            StiSettings.Set(ConfigGroup, "ThumbnailsActivated", this.isThumbnailsActivated);
            StiSettings.Set(ConfigGroup, "WidthOfBookmarks", this.storedWidthOfBookmarks);
            StiSettings.Set(ConfigGroup, "WidthOfThumbnails", this.storedWidthOfThumbnails);
            StiSettings.Set(ConfigGroup, "PageViewMode", (int)this.pageViewMode);
            StiSettings.Save();
        }
        #endregion
    }
}
