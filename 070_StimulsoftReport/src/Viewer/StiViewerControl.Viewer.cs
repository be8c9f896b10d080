using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The state of the viewer control: the report shown, the page on screen, the zoom, the view
    /// mode and how the pages are laid out on the view.
    /// </summary>
    public partial class StiViewerControl
    {
        #region Fields
        private StiReport report;
        private int currentPrintPage;
        private bool lockRefreshReports;
        private bool lockSliderItemZoom;
        private bool lockSliderItemTimerZoom;
        private bool lockResourcesState;
        private bool lockScroll;
        private bool isZoomPageWidth;
        private bool isZoomOnePage;
        private bool isZoomTwoPages;
        private bool isZoomMultiplePages;
        private bool isLeftMouseButtonPressed;
        private bool isExportSaveMenuInitialized;
        private bool isExportSendEMailMenuInitialized;
        private bool isFindActivated;
        private bool isEditorActivated;
        private StiComponentsCollection componentsOnPages = new StiComponentsCollection();

        /// <summary>
        /// The bounds of the laid out pages on the view (before scrolling), by page index; pages
        /// that are not shown have an empty rectangle.
        /// </summary>
        private List<Rectangle> pageRects = new List<Rectangle>();
        private Size viewSize = Size.Empty;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the close button of the viewer is clicked.
        /// </summary>
        public event EventHandler Close;

        /// <summary>
        /// Occurs after the page shown has changed.
        /// </summary>
        public event EventHandler PageChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the report shown in the viewer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report
        {
            get
            {
                return report;
            }
            set
            {
                if (report != null)
                {
                    report.RefreshViewer -= Report_RefreshViewer;
                    findHelper.CloseFind(report);
                }

                report = value;

                if (!lockRefreshReports)
                {
                    Reports.Clear();
                    tabStripReports.Tabs.Clear();
                    if (value != null)
                    {
                        Reports.Add(value);
                        tabStripReports.Tabs.Add(new TabItem(value.ReportAlias));
                    }
                    tabStripReports.Visible = false;
                }

                if (value != null)
                {
                    value.RefreshViewer += Report_RefreshViewer;
                    if (value.Info == null) value.Info = new StiDesignerInfo(value);
                    zoom = value.Info.Zoom > 0 ? value.Info.Zoom : 1;
                }

                currentPrintPage = 0;
                lastIndexOfPageSelectedByBookmark = -1;
                vScrollBar.Value = 0;
                hScrollBar.Value = 0;

                BuildComponentsOnPages();
                BuildBookmarks();
                Parameters?.RefreshDialogs();

                PrepareReport();
                lbThumbs.Invalidate();
                UpdateControlsState();
                RefreshPageNofM();
                view.Invalidate();
            }
        }

        /// <summary>
        /// Gets the report on the selected tab (a drill-down report or the report itself).
        /// </summary>
        [Browsable(false)]
        public StiReport CurrentReport => report;

        [Browsable(false)]
        public StiViewerConfigService Config { get; set; }

        [Browsable(false)]
        public StiParametersAccessor Parameters { get; private set; }

        [Browsable(false)]
        internal StiReportTabHelper ReportTabHelper { get; private set; }

        [Browsable(false)]
        internal StiTextEditor TextEditor { get; private set; }

        /// <summary>
        /// Gets or sets the dialog that opens documents instead of the viewer's own.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Base.Viewer.IStiViewerOpenDialog ExternalOpenDialog { get; set; }

        /// <summary>
        /// Gets the view that paints the pages.
        /// </summary>
        [Browsable(false)]
        public StiPageViewControl View => view;

        [Browsable(false)]
        public Stimulsoft.Controls.Win.DotNetBar.ScrollBar.HScrollBarAdv HScrollBar => hScrollBar;

        [Browsable(false)]
        public Stimulsoft.Controls.Win.DotNetBar.ScrollBar.VScrollBarAdv VScrollBar => vScrollBar;

        /// <summary>
        /// Gets the space in pixels between the pages and around them.
        /// </summary>
        internal int DistancePage => StiScaleUI.I(10);

        /// <summary>
        /// Gets or sets whether the view takes the focus when the viewer is loaded.
        /// </summary>
        [DefaultValue(false)]
        public bool FocusOnLoad { get; set; }

        /// <summary>
        /// Gets or sets the zoom (1 is 100%).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                SetZoom(value * 100);
            }
        }

        /// <summary>
        /// Gets or sets how the pages are shown: one page, one below the other, or side by side.
        /// </summary>
        [DefaultValue(StiPageViewMode.SinglePage)]
        public StiPageViewMode PageViewMode
        {
            get
            {
                return pageViewMode;
            }
            set
            {
                pageViewMode = value;
                tbViewModeSinglePage.Checked = value == StiPageViewMode.SinglePage;
                tbViewModeContinuous.Checked = value == StiPageViewMode.Continuous;
                tbViewModeMultiplePages.Checked = value == StiPageViewMode.MultiplePages;
                PrepareReport();
                ScrollToPage(currentPrintPage);
                view.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the index of the page shown.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentPrintPage
        {
            get
            {
                return currentPrintPage;
            }
            set
            {
                var count = PageCount;
                if (count == 0) return;
                value = Math.Max(0, Math.Min(count - 1, value));

                var changed = currentPrintPage != value;
                currentPrintPage = value;
                if (CurrentReport != null) CurrentReport.CurrentPrintPage = value;

                if (pageViewMode == StiPageViewMode.SinglePage) PrepareReport();
                ScrollToPage(value);
                RefreshCurrentPage();
                if (changed) PageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the count of the rendered pages of the report shown.
        /// </summary>
        [Browsable(false)]
        public int PageCount => CurrentReport?.RenderedPages?.Count ?? 0;

        [Browsable(false)]
        internal bool IsFindActivated
        {
            get
            {
                return isFindActivated;
            }
            set
            {
                isFindActivated = value;
                tbFind.Checked = value;
                tbFindBar.Visible = value;
                if (value)
                    tbFindValue.Focus();
                else
                {
                    findHelper.CloseFind(CurrentReport);
                    view.Invalidate();
                }
            }
        }

        [Browsable(false)]
        internal bool IsEditorActivated
        {
            get
            {
                return isEditorActivated;
            }
            set
            {
                isEditorActivated = value;
                tbEditor.Checked = value;
                if (!value) CloseEditor();
                view.Invalidate();
            }
        }

        [Browsable(false)]
        internal bool IsHandModeActivated { get; set; }
        #endregion

        #region Properties.Show
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowToolbar
        {
            get { return showToolbar; }
            set { showToolbar = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowStatusBar
        {
            get { return showStatusBar; }
            set { showStatusBar = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowHorScrollBar
        {
            get { return showHorScrollBar; }
            set { showHorScrollBar = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowVertScrollBar
        {
            get { return showVertScrollBar; }
            set { showVertScrollBar = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPrint
        {
            get { return showPrint; }
            set { showPrint = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowOpen
        {
            get { return showOpen; }
            set { showOpen = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSave
        {
            get { return showSave; }
            set { showSave = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSendEMail
        {
            get { return showSendEMail; }
            set { showSendEMail = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowBookmarksPanel
        {
            get { return showBookmarksPanel; }
            set { showBookmarksPanel = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowThumbsPanel
        {
            get { return showThumbsPanel; }
            set { showThumbsPanel = value; UpdateControlsState(); }
        }

        /// <summary>
        /// Gets or sets whether the thumbnails panel can be opened.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ThumbsPanelEnabled { get; set; } = true;

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowParametersButton
        {
            get { return showParametersButton; }
            set { showParametersButton = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowEditor
        {
            get { return showEditor; }
            set { showEditor = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowFind
        {
            get { return showFind; }
            set { showFind = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowFullScreen
        {
            get { return showFullScreen; }
            set { showFullScreen = value; UpdateControlsState(); }
        }

        /// <summary>
        /// Gets or sets whether the zoom buttons and the zoom slider are shown.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoom
        {
            get { return showZoomOnePage && showZoomTwoPages && showZoomMultiplePages && showZoomPageWidth && showSliderZoom; }
            set
            {
                showZoomOnePage = showZoomTwoPages = showZoomMultiplePages = showZoomPageWidth = showSliderZoom = value;
                UpdateControlsState();
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageViewMode
        {
            get { return showPageViewMode; }
            set { showPageViewMode = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageControl
        {
            get { return showPageControl; }
            set { showPageControl = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageNew
        {
            get { return showPageNew; }
            set { showPageNew = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageDelete
        {
            get { return showPageDelete; }
            set { showPageDelete = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageDesign
        {
            get { return showPageDesign; }
            set { showPageDesign = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageSize
        {
            get { return showPageSize; }
            set { showPageSize = value; UpdateControlsState(); }
        }

        /// <summary>
        /// Gets or sets whether the close button is shown (the viewer window shows it).
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(false)]
        public bool ShowCloseButton
        {
            get { return showCloseButton ?? false; }
            set { showCloseButton = value; }
        }

        /// <summary>
        /// Gets or sets whether the export formats are offered (the older name of the report's Export flag).
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowExport
        {
            get { return showExport; }
            set { showExport = value; UpdateControlsState(); }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowContextMenu
        {
            get { return showContextMenu; }
            set { showContextMenu = value; UpdateControlsState(); }
        }

        /// <summary>
        /// The older name of ShowEditor.
        /// </summary>
        [Browsable(false)]
        public bool ShowEditorTool
        {
            get { return ShowEditor; }
            set { ShowEditor = value; }
        }

        /// <summary>
        /// The older name of ShowFind.
        /// </summary>
        [Browsable(false)]
        public bool ShowFindTool
        {
            get { return ShowFind; }
            set { ShowFind = value; }
        }

        /// <summary>
        /// Gets the report's preview settings as the viewer shows its parts now: a flag for each part shown;
        /// the flags that no part of the viewer stands for (and the close button while it was not set) keep
        /// the values of the report.
        /// </summary>
        [Browsable(false)]
        public StiPreviewSettings PreviewSettings
        {
            get
            {
                var shown = new[]
                {
                    (StiPreviewSettings.Print, showPrint), (StiPreviewSettings.Open, showOpen), (StiPreviewSettings.Save, showSave),
                    (StiPreviewSettings.SendEMail, showSendEMail), (StiPreviewSettings.PageControl, showPageControl),
                    (StiPreviewSettings.Editor, showEditor), (StiPreviewSettings.Find, showFind),
                    (StiPreviewSettings.PageViewMode, showPageViewMode), (StiPreviewSettings.Zoom, ShowZoom),
                    (StiPreviewSettings.Bookmarks, showBookmarksPanel), (StiPreviewSettings.Parameters, showParametersButton),
                    (StiPreviewSettings.Thumbs, showThumbsPanel), (StiPreviewSettings.Toolbar, showToolbar),
                    (StiPreviewSettings.StatusBar, showStatusBar), (StiPreviewSettings.VertScrollBar, showVertScrollBar),
                    (StiPreviewSettings.HorScrollBar, showHorScrollBar), (StiPreviewSettings.Export, showExport),
                    (StiPreviewSettings.PageNew, showPageNew), (StiPreviewSettings.PageDelete, showPageDelete),
                    (StiPreviewSettings.PageDesign, showPageDesign), (StiPreviewSettings.PageSize, showPageSize),
                    (StiPreviewSettings.ToolSelect, ShowSelectTool), (StiPreviewSettings.ToolHand, ShowHandTool),
                    (StiPreviewSettings.ContextMenu, showContextMenu)
                };

                var settings = report != null ? (StiPreviewSettings)report.PreviewSettings : (StiPreviewSettings)0x0FFFFFFF;
                if (showCloseButton != null)
                    shown = shown.Concat(new[] { (StiPreviewSettings.Close, showCloseButton.Value) }).ToArray();

                foreach (var (flag, isShown) in shown)
                    settings = isShown ? settings | flag : settings & ~flag;

                return settings;
            }
        }
        #endregion

        #region Methods.Layout
        /// <summary>
        /// Returns the size in pixels of a page at the current zoom.
        /// </summary>
        internal Size GetPageSize(StiPage page)
        {
            var unit = page.Unit;
            return new Size(
                (int)Math.Round(unit.ConvertToHInches(page.PageWidth) * zoom),
                (int)Math.Round(unit.ConvertToHInches(page.PageHeight) * zoom));
        }

        /// <summary>
        /// Returns the width of the widest page in hundredths of an inch.
        /// </summary>
        internal double GetMaxPageWidth()
        {
            double width = 1;
            if (CurrentReport == null) return width;
            foreach (StiPage page in CurrentReport.RenderedPages)
                width = Math.Max(width, page.Unit.ConvertToHInches(page.PageWidth));
            return width;
        }

        /// <summary>
        /// Returns the height of the highest page in hundredths of an inch.
        /// </summary>
        internal double GetMaxPageHeight()
        {
            double height = 1;
            if (CurrentReport == null) return height;
            foreach (StiPage page in CurrentReport.RenderedPages)
                height = Math.Max(height, page.Unit.ConvertToHInches(page.PageHeight));
            return height;
        }

        /// <summary>
        /// Lays the pages out on the view for the view mode and zoom, and sets the scroll bars.
        /// </summary>
        internal void PrepareReport()
        {
            pageRects.Clear();
            viewSize = Size.Empty;
            var currentReport = CurrentReport;
            if (currentReport == null || currentReport.RenderedPages == null || view == null)
            {
                UpdateScrollBars();
                return;
            }

            var pages = currentReport.RenderedPages;
            var distance = DistancePage;
            var viewWidth = Math.Max(view.ClientSize.Width, 1);
            var y = distance;
            var maxWidth = 0;

            if (pageViewMode == StiPageViewMode.MultiplePages)
            {
                var columns = isZoomMultiplePages ? zoomMultiplePagesByWidth : 0;
                var index = 0;
                while (index < pages.Count)
                {
                    var rowWidth = distance;
                    var rowHeight = 0;
                    var row = new List<int>();
                    while (index < pages.Count)
                    {
                        var size = GetPageSize(pages[index]);
                        var fits = columns > 0 ? row.Count < columns : row.Count == 0 || rowWidth + size.Width + distance <= viewWidth;
                        if (!fits) break;
                        pageRects.Add(new Rectangle(rowWidth, y, size.Width, size.Height));
                        row.Add(index);
                        rowWidth += size.Width + distance;
                        rowHeight = Math.Max(rowHeight, size.Height);
                        index++;
                    }

                    var shift = Math.Max(0, (viewWidth - rowWidth) / 2);
                    foreach (var rowIndex in row)
                        pageRects[rowIndex] = new Rectangle(pageRects[rowIndex].X + shift, pageRects[rowIndex].Y, pageRects[rowIndex].Width, pageRects[rowIndex].Height);

                    maxWidth = Math.Max(maxWidth, rowWidth);
                    y += rowHeight + distance;
                }
            }
            else
            {
                for (var index = 0; index < pages.Count; index++)
                {
                    if (pageViewMode == StiPageViewMode.SinglePage && index != currentPrintPage)
                    {
                        pageRects.Add(Rectangle.Empty);
                        continue;
                    }

                    var size = GetPageSize(pages[index]);
                    var x = Math.Max(distance, (viewWidth - size.Width) / 2);
                    pageRects.Add(new Rectangle(x, y, size.Width, size.Height));
                    maxWidth = Math.Max(maxWidth, size.Width + distance * 2);
                    y += size.Height + distance;
                }
            }

            viewSize = new Size(maxWidth, y);
            UpdateScrollBars();
        }

        private void UpdateScrollBars()
        {
            if (view == null) return;

            lockScroll = true;
            try
            {
                var height = Math.Max(view.ClientSize.Height, 1);
                vScrollBar.Minimum = 0;
                vScrollBar.LargeChange = height;
                vScrollBar.SmallChange = Math.Max(height / 10, 1);
                vScrollBar.Maximum = Math.Max(viewSize.Height, 0);
                vScrollBar.Enabled = viewSize.Height > height;
                if (vScrollBar.Value > Math.Max(0, vScrollBar.Maximum - height)) vScrollBar.Value = Math.Max(0, vScrollBar.Maximum - height);

                var width = Math.Max(view.ClientSize.Width, 1);
                hScrollBar.Minimum = 0;
                hScrollBar.LargeChange = width;
                hScrollBar.SmallChange = Math.Max(width / 10, 1);
                hScrollBar.Maximum = Math.Max(viewSize.Width, 0);
                hScrollBar.Enabled = viewSize.Width > width;
                isHorizontalScrollBarVisible = viewSize.Width > width;
                if (hScrollBar.Value > Math.Max(0, hScrollBar.Maximum - width)) hScrollBar.Value = Math.Max(0, hScrollBar.Maximum - width);
            }
            finally
            {
                lockScroll = false;
            }
        }

        /// <summary>
        /// Returns the bounds of the page on the view, with the scroll taken off.
        /// </summary>
        internal Rectangle GetPageRect(int index)
        {
            if (index < 0 || index >= pageRects.Count) return Rectangle.Empty;
            var rect = pageRects[index];
            if (rect.IsEmpty) return rect;
            rect.Offset(-hScrollBar.Value, -vScrollBar.Value);
            return rect;
        }

        /// <summary>
        /// Returns the bounds of a rendered component on the view.
        /// </summary>
        internal Rectangle GetComponentRect(StiComponent component)
        {
            var page = component as StiPage ?? component.Page;
            if (page == null || CurrentReport == null) return Rectangle.Empty;

            var pageRect = GetPageRect(CurrentReport.RenderedPages.IndexOf(page));
            if (pageRect.IsEmpty) return Rectangle.Empty;
            if (component is StiPage) return pageRect;

            var unit = page.Unit;
            var rect = component.ComponentToPage(component.DisplayRectangle);
            var left = unit.ConvertToHInches(rect.Left + page.Margins.Left) * zoom;
            var top = unit.ConvertToHInches(rect.Top + page.Margins.Top) * zoom;
            var width = unit.ConvertToHInches(rect.Width) * zoom;
            var height = unit.ConvertToHInches(rect.Height) * zoom;
            return new Rectangle(pageRect.X + (int)left, pageRect.Y + (int)top, (int)Math.Ceiling(width), (int)Math.Ceiling(height));
        }

        /// <summary>
        /// Returns the pages that are (partly) shown on the view.
        /// </summary>
        internal StiPagesCollection GetVisiblePages()
        {
            var pages = new StiPagesCollection();
            if (CurrentReport == null) return pages;

            var client = view.ClientRectangle;
            for (var index = 0; index < pageRects.Count && index < CurrentReport.RenderedPages.Count; index++)
            {
                var rect = GetPageRect(index);
                if (!rect.IsEmpty && rect.IntersectsWith(client))
                    pages.Add(CurrentReport.RenderedPages[index]);
            }
            return pages;
        }

        /// <summary>
        /// Scrolls the view so that the page stands at its top.
        /// </summary>
        internal void ScrollToPage(int index)
        {
            if (index < 0 || index >= pageRects.Count || pageRects[index].IsEmpty) return;

            lockScroll = true;
            try
            {
                var y = Math.Max(0, pageRects[index].Y - DistancePage);
                vScrollBar.Value = Math.Min(y, Math.Max(0, vScrollBar.Maximum - vScrollBar.LargeChange + 1));
            }
            finally
            {
                lockScroll = false;
            }
            view.Invalidate();
        }

        /// <summary>
        /// Shows the page of the component and scrolls the view to the component.
        /// </summary>
        public void ScrollToComponent(StiComponent component)
        {
            if (component == null || CurrentReport == null) return;

            var page = component as StiPage ?? component.Page;
            var index = CurrentReport.RenderedPages.IndexOf(page);
            if (index < 0) return;

            CurrentPrintPage = index;
            var rect = GetComponentRect(component);
            if (!rect.IsEmpty && !view.ClientRectangle.Contains(rect))
            {
                lockScroll = true;
                try
                {
                    var y = vScrollBar.Value + rect.Y - DistancePage;
                    vScrollBar.Value = Math.Max(0, Math.Min(y, Math.Max(0, vScrollBar.Maximum - vScrollBar.LargeChange + 1)));
                }
                finally
                {
                    lockScroll = false;
                }
            }
            view.Invalidate();
        }

        /// <summary>
        /// Takes as the current page the first page that shows at the top of the view after scrolling.
        /// </summary>
        private void RefreshCurrentPageFromScroll()
        {
            if (pageViewMode == StiPageViewMode.SinglePage || CurrentReport == null) return;

            var top = vScrollBar.Value;
            for (var index = 0; index < pageRects.Count; index++)
            {
                var rect = pageRects[index];
                if (rect.IsEmpty || rect.Bottom < top + DistancePage) continue;
                if (currentPrintPage != index)
                {
                    currentPrintPage = index;
                    CurrentReport.CurrentPrintPage = index;
                    RefreshCurrentPage();
                    PageChanged?.Invoke(this, EventArgs.Empty);
                }
                break;
            }
        }

        private void RefreshCurrentPage()
        {
            RefreshPageNofM();
            if (lbThumbs.SelectedIndex != currentPrintPage) lbThumbs.SelectedIndex = currentPrintPage;
            UpdateControlsState();
        }
        #endregion

        #region Methods.Zoom
        /// <summary>
        /// Sets the zoom in percent (10% to 500%) and lays the pages out anew.
        /// </summary>
        public void SetZoom(double percent)
        {
            zoom = Math.Max(0.1, Math.Min(5, percent / 100));
            if (CurrentReport?.Info != null) CurrentReport.Info.Zoom = zoom;

            lockSliderItemZoom = true;
            try
            {
                var value = (int)Math.Round(zoom * 100);
                siZoom.Value = Math.Max(siZoom.Minimum, Math.Min(siZoom.Maximum, value));
                lbZoom.Text = value + "%";
            }
            finally
            {
                lockSliderItemZoom = false;
            }

            PrepareReport();
            ScrollToPage(currentPrintPage);
            lbThumbs.Invalidate();
            view.Invalidate();
        }

        /// <summary>
        /// Shows width x height pages side by side, zoomed to fit them on the view.
        /// </summary>
        public void SetZoomMultiplePages(int width, int height)
        {
            if (width < 1 || height < 1 || CurrentReport == null) return;

            zoomMultiplePagesByWidth = width;
            zoomMultiplePagesByHeight = height;
            pageViewMode = StiPageViewMode.MultiplePages;
            tbViewModeSinglePage.Checked = false;
            tbViewModeContinuous.Checked = false;
            tbViewModeMultiplePages.Checked = true;

            var distance = DistancePage;
            var zoomW = (view.ClientSize.Width - distance * (width + 1)) / (GetMaxPageWidth() * width) * 100;
            var zoomH = (view.ClientSize.Height - distance * (height + 1)) / (GetMaxPageHeight() * height) * 100;
            ClearZoomFields();
            isZoomMultiplePages = true;
            SetZoom(Math.Round(Math.Min(zoomW, zoomH), 0));
            UpdateControlsState();
            tbZoomMultiplePages.ClosePopup();
        }

        private void ClearZoomFields()
        {
            isZoomPageWidth = false;
            isZoomOnePage = false;
            isZoomTwoPages = false;
            isZoomMultiplePages = false;
        }

        /// <summary>
        /// Fits the pages again when the view is resized with a fitting zoom; returns true when it did.
        /// </summary>
        private bool SetZoomByDefault()
        {
            if (isZoomPageWidth)
            {
                ButtonZoomPageWidth_Click(null, EventArgs.Empty);
                return true;
            }
            if (isZoomOnePage)
            {
                ButtonZoomOnePage_Click(null, EventArgs.Empty);
                return true;
            }
            if (isZoomTwoPages)
            {
                ButtonZoomTwoPages_Click(null, EventArgs.Empty);
                return true;
            }
            return false;
        }
        #endregion
    }
}
