namespace Stimulsoft.Report.Viewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.SL.Helpers;
    using Stimulsoft.Report.SL.VisualComponents.Viewer;
    using Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml;

    /// <summary>
    /// The other half of the Silverlight viewer control (in no part; written from the calls of its first half and of
    /// its callers): the report and its rendered pages in the view (one page visual a page, painted by the
    /// engine's painters), single, continuous or multiple pages, the zoom (set, one page, two pages, page width),
    /// the current page, the bookmarks panel and the toolbars.
    /// </summary>
    public partial class StiSLViewerControl
    {
        #region Fields
        private bool ignoreEscapeKey;
        private bool isBookmarksActivated;
        private bool isToolEditorActivated;
        private bool isToolFindActivated;
        private bool isHandModeActivated;
        private bool isZoomPageWidth;
        private bool isZoomOnePage;
        private bool isZoomTwoPages;

        private RoutedEventHandler y;
        private EventHandler z;
        private StiTextEditorEventHandler aa;
        private StiTextEditorEventHandler ab;
        private EventHandler ac;
        private EventHandler ad;
        private EventHandler ae;
        private EventHandler af;

        private readonly StiToolBar mainToolBar = new StiToolBar();
        private readonly StiToolBar findToolBar = new StiToolBar { Visibility = Visibility.Collapsed };
        private readonly StiToolBar viewModeToolBar = new StiToolBar();
        private readonly StiToolBar pageControlToolBar = new StiToolBar();
        private readonly TextBlock textBlockPageNofM = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };

        private readonly StiTreeView treeViewBookmarks = new StiTreeView { Visibility = Visibility.Collapsed };
        private readonly GridSplitter gridSplitterLeft = new GridSplitter { Visibility = Visibility.Collapsed, HorizontalAlignment = HorizontalAlignment.Stretch };
        private readonly ColumnDefinition columnBookmarks = new ColumnDefinition { Width = new GridLength(0) };
        private readonly ColumnDefinition columnSplitterLeft = new ColumnDefinition { Width = new GridLength(0) };
        private double storedWidthOfBookmarks;

        internal readonly StiPagesView view = new StiPagesView();
        private readonly ScrollViewer scrollViewer = new ScrollViewer
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            Background = Brushes.LightGray
        };

        internal StiToolTipService tooltipService = new StiToolTipService();

        /// <summary>
        /// The values of the variables' data columns that the host page sends (a variable's name, then rows of key,
        /// value and label); none without a host.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<string, object> dataColumnsVariables;

        /// <summary>
        /// The report as the server had it (the rendered report is read against it).
        /// </summary>
        internal StiReport BaseReport;

        /// <summary>
        /// Set while a report asked for by the user's parameters is applied.
        /// </summary>
        internal bool LockRequestFromUser;

        private StiReport report;
        private int currentPrintPage;
        private double zoom = 1;
        private StiPageViewMode pageViewMode = StiPageViewMode.Continuous;

        private const double PageSpace = 10;
        #endregion

        #region Properties
        public StiReport Report
        {
            get { return report; }
            set
            {
                report = value;
                currentPrintPage = 0;
                if (report != null && !report.IsRendered) report.Render(false);
                view.Visuals.Clear();
                Refresh();
            }
        }

        /// <summary>
        /// The report whose rendered pages are shown.
        /// </summary>
        public StiReport CurrentReport => report;

        public StiPageViewMode PageViewMode
        {
            get { return pageViewMode; }
            set
            {
                pageViewMode = value;
                UpdatePagesPlacement();
            }
        }

        /// <summary>
        /// The index of the current page in the rendered pages.
        /// </summary>
        public int CurrentPrintPage
        {
            get { return currentPrintPage; }
            set
            {
                if (currentPrintPage == value) return;
                currentPrintPage = value;
                if (pageViewMode == StiPageViewMode.SinglePage) UpdatePagesPlacement();
                RefreshPageNofM();
                OnCurrentPageChanged(new RoutedEventArgs());
            }
        }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                zoom = Math.Max(0.1, Math.Min(10, value));
                isZoomPageWidth = isZoomOnePage = isZoomTwoPages = false;
                UpdatePagesPlacement();
            }
        }

        /// <summary>
        /// True when the control runs as the native viewer (its ClickComponent handlers are called).
        /// </summary>
        public bool IsSilverlightNative { get; set; } = true;

        /// <summary>
        /// The address of the host page's viewer handler; empty without a host.
        /// </summary>
        public string WebUri { get; set; }

        /// <summary>
        /// How the rendered pages come from the host page's handler.
        /// </summary>
        public StiPageLoadingMode PageLoadingMode { get; set; } = StiPageLoadingMode.AllPages;
        #endregion

        #region Events
        public event StiClickComponentEventHandler ClickComponent;
        #endregion

        #region Methods.Interaction
        /// <summary>
        /// The engine's Click event of the component (its interaction script).
        /// </summary>
        private void InvokeClickComponentInteraction(StiComponent comp)
        {
            comp?.InvokeClick(comp, EventArgs.Empty);
        }

        private void InvokeMouseEnterComponentInteraction(StiComponent comp)
        {
            comp?.InvokeMouseEnter(comp, EventArgs.Empty);
        }

        private void InvokeMouseLeaveComponentInteraction(StiComponent comp)
        {
            comp?.InvokeMouseLeave(comp, EventArgs.Empty);
        }
        #endregion

        #region Methods.Pages
        internal StiPageVisual GetPageVisualFromIndex(int pageIndex)
        {
            foreach (UIElement element in view.Visuals)
                if (element is StiPageVisual visual && visual.PageIndex == pageIndex) return visual;
            return null;
        }

        /// <summary>
        /// True when some of the page visual shows in the scroll viewer's viewport.
        /// </summary>
        internal bool IsRectVisible(StiPageVisual visual)
        {
            if (visual.Visibility != Visibility.Visible || !scrollViewer.IsAncestorOf(visual)) return false;
            var bounds = visual.TransformToAncestor(scrollViewer).TransformBounds(new Rect(0, 0, visual.Width, visual.Height));
            return bounds.IntersectsWith(new Rect(0, 0, scrollViewer.ViewportWidth, scrollViewer.ViewportHeight));
        }

        internal void RenderPageContent(StiPageVisual visual)
        {
            if (report == null || visual.PageIndex >= report.RenderedPages.Count) return;
            visual.Page = report.RenderedPages[visual.PageIndex];
            InvokePageRender(visual.Page);
            visual.InvalidateVisual();
            visual.IsVisibleContentPersent = true;
        }

        internal void RerenderPageContent(int pageIndex)
        {
            var visual = GetPageVisualFromIndex(pageIndex);
            if (visual != null) RenderPageContent(visual);
        }

        /// <summary>
        /// One page visual a rendered page, sized to the zoom and placed as the view mode asks: the current page
        /// alone, one under another, or side by side as many as the view's width holds.
        /// </summary>
        public void UpdatePagesPlacement()
        {
            var count = report?.RenderedPages.Count ?? 0;
            if (view.Visuals.Count != count)
            {
                view.Visuals.Clear();
                for (int index = 0; index < count; index++)
                {
                    var visual = new StiPageVisual { PageIndex = index };
                    view.Visuals.Add(visual);
                    RenderPageContent(visual);
                }
            }

            double x = PageSpace, y = PageSpace, rowHeight = 0, width = 0;
            var viewWidth = Math.Max(scrollViewer.ViewportWidth, 1);
            foreach (UIElement element in view.Visuals)
            {
                var visual = (StiPageVisual)element;
                visual.Zoom = zoom;
                visual.UpdateSize();
                visual.Visibility = pageViewMode != StiPageViewMode.SinglePage || visual.PageIndex == currentPrintPage ? Visibility.Visible : Visibility.Collapsed;
                if (visual.Visibility != Visibility.Visible) continue;

                if (pageViewMode == StiPageViewMode.MultiplePages && x > PageSpace && x + visual.Width > viewWidth)
                {
                    x = PageSpace;
                    y += rowHeight + PageSpace;
                    rowHeight = 0;
                }
                Canvas.SetLeft(visual, x);
                Canvas.SetTop(visual, y);
                width = Math.Max(width, x + visual.Width + PageSpace);
                rowHeight = Math.Max(rowHeight, visual.Height);

                if (pageViewMode == StiPageViewMode.MultiplePages)
                    x += visual.Width + PageSpace;
                else
                {
                    y += visual.Height + PageSpace;
                    rowHeight = 0;
                }
            }
            view.Width = width;
            view.Height = y + rowHeight + PageSpace;
        }

        /// <summary>
        /// The zoom that the one page, two pages or page width choice asks for at the view's size.
        /// </summary>
        private void SetZoomByDefault()
        {
            if (isZoomOnePage) InvokeZoomOnePage();
            else if (isZoomTwoPages) InvokeZoomTwoPages();
            else if (isZoomPageWidth) InvokeZoomPageWidth();
        }

        private StiPage FirstPage => report != null && report.RenderedPages.Count > 0 ? report.RenderedPages[Math.Max(0, Math.Min(currentPrintPage, report.RenderedPages.Count - 1))] : null;

        private void SetZoomTo(double value, bool pageWidth, bool onePage, bool twoPages)
        {
            if (value > 0) zoom = value;
            isZoomPageWidth = pageWidth;
            isZoomOnePage = onePage;
            isZoomTwoPages = twoPages;
            UpdatePagesPlacement();
        }

        public void InvokeZoomOnePage()
        {
            var page = FirstPage;
            if (page == null) { SetZoomTo(0, false, true, false); return; }
            var height = page.Unit.ConvertToHInches(page.PageHeight);
            SetZoomTo((scrollViewer.ViewportHeight - 2 * PageSpace) / height, false, true, false);
        }

        public void InvokeZoomTwoPages()
        {
            var page = FirstPage;
            if (page == null) { SetZoomTo(0, false, false, true); return; }
            var width = page.Unit.ConvertToHInches(page.PageWidth);
            SetZoomTo((scrollViewer.ViewportWidth - 3 * PageSpace) / (2 * width), false, false, true);
        }

        public void InvokeZoomPageWidth()
        {
            var page = FirstPage;
            if (page == null) { SetZoomTo(0, true, false, false); return; }
            var width = page.Unit.ConvertToHInches(page.PageWidth);
            SetZoomTo((scrollViewer.ViewportWidth - 2 * PageSpace) / width, true, false, false);
        }
        #endregion

        #region Methods.State
        /// <summary>
        /// The report's bookmarks in the bookmarks tree; the panel shows while it is asked for and there are any.
        /// </summary>
        private void BuildBookmarks()
        {
            treeViewBookmarks.Items.Clear();
            var root = report?.Bookmark;
            if (root != null && root.Bookmarks.Count > 0)
                treeViewBookmarks.Items.Add(CreateBookmarkItem(root, StiBookmarksImage.Report));
            SetBookmarksPanelVisibility(isBookmarksActivated && treeViewBookmarks.Items.Count > 0);
        }

        private static StiTreeViewItem CreateBookmarkItem(StiBookmark bookmark, StiBookmarksImage image)
        {
            var item = new StiTreeViewItem { Header = Helpers.StiBookmarksHelper.GetTreeViewContent(bookmark.Text, image), Tag = bookmark, IsExpanded = true };
            foreach (var child in bookmark.Bookmarks)
                item.Items.Add(CreateBookmarkItem(child, child.Bookmarks.Count > 0 ? StiBookmarksImage.Items : StiBookmarksImage.Item));
            return item;
        }

        private void UpdateControlsState()
        {
            bool enabled = report != null && report.RenderedPages.Count > 0;
            mainToolBar.IsEnabled = enabled;
            findToolBar.IsEnabled = enabled;
            viewModeToolBar.IsEnabled = enabled;
            pageControlToolBar.IsEnabled = enabled;
            OnRefreshControlState();
        }

        private void RefreshPageNofM()
        {
            var count = report?.RenderedPages.Count ?? 0;
            textBlockPageNofM.Text = count == 0 ? string.Empty : $"{currentPrintPage + 1} / {count}";
        }
        #endregion

        public StiSLViewerControl()
        {
            pageControlToolBar.Items.Add(textBlockPageNofM);
            var tray = new ToolBarTray();
            tray.ToolBars.Add(mainToolBar);
            tray.ToolBars.Add(findToolBar);
            tray.ToolBars.Add(viewModeToolBar);
            tray.ToolBars.Add(pageControlToolBar);

            scrollViewer.Content = view;
            scrollViewer.SizeChanged += (sender, e) => SetZoomByDefault();

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(columnBookmarks);
            grid.ColumnDefinitions.Add(columnSplitterLeft);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumnSpan(tray, 3);
            Grid.SetRow(treeViewBookmarks, 1);
            Grid.SetRow(gridSplitterLeft, 1);
            Grid.SetColumn(gridSplitterLeft, 1);
            Grid.SetRow(scrollViewer, 1);
            Grid.SetColumn(scrollViewer, 2);
            grid.Children.Add(tray);
            grid.Children.Add(treeViewBookmarks);
            grid.Children.Add(gridSplitterLeft);
            grid.Children.Add(scrollViewer);
            Content = grid;
        }
    }
}
