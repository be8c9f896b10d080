/*
 * A report viewer control that keeps the loaded report, the per-page layout info, drill-down tabs
 * and the interaction caches in shared fields. Assigning Report detaches the old report's events,
 * clears the view, attaches the new report's events and calls BuildReport. Page navigation goes
 * through CurrentPrintPage, which deactivates the old page visual, activates the new one, scrolls
 * to it and refreshes the toolbar, the status text and the thumbnails. ProcessHyperlinkString
 * routes a link by its prefix, and ProcessDrillDown opens a drill-down report in a new tab.
 * Dispose runs Clear, drops the report, then empties and nulls the remaining caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;
using Avalonia.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Visuals;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        #region Variables.Statics

        private bool isInitialized;
        private double lastScrollY;
        private StiViewerConfigService config;
        /// <summary>
        /// When true, setting CurrentPrintPage updates the active page but leaves the scroll offset
        /// alone, so a scroll-driven page change does not move the view again.
        /// </summary>
        private bool lockScroll;
        private DispatcherTimer refreshReportTimer;
        private static bool seatLimitDialogShown;

        #endregion

        #region IStiViewerControl

        private bool IsParametersEnabled { get; set; }

        /// <summary>
        /// Layout info for every rendered page. Its count is the upper bound that the
        /// CurrentPrintPage setter checks against.
        /// </summary>
        private readonly List<StiPageInfo> allPagesInfo = new();
        private readonly List<StiPageInfo> showingPages = new();

        public StiReport Report
        {
            get
            {
                return report;
            }
            // The order of steps matters here. Zoom is copied from the slider before BuildReport
            // runs, and the old report's handlers are detached before ClearAll so its events stop
            // reaching this control. For example, a slider value of 150 gives Info.Zoom 1.5.
            set
            {
                StiAvaloniaScale.Update();

                if (value != null)
                {
                    value.Info.Zoom = sliderZoom.Value / 100.0;

                    // On macOS the report is switched to interpretation mode before it is built.
                    if (OperatingSystem.IsMacOS())
                        value.CalculationMode = StiCalculationMode.Interpretation;
                }   

                // The parameters panel is turned off on every assignment, including null.
                IsParametersEnabled = false;
                OnParametersSwitch();

                // While lockRefreshReports is set, the drill-down report list and its tab strip
                // survive the report swap.
                if (!lockRefreshReports)
                {
                    Reports?.Clear();
                    stackPanelReports.IsVisible = false;
                    tabStripReports.Items.Clear();
                }

                // Without removing these handlers, the previous report would keep calling into
                // this control after it is replaced.
                if (report != null)
                {
                    StopRefreshReportTimer();
                    report.RefreshViewer -= OnRefreshViewer;
                    report.Paint -= Report_Paint;
                    report.GotoComp -= Report_GotoComponent;
                }

                ClearAll();

                report = value;
                if (value != null)
                {
                    value.RefreshViewer += OnRefreshViewer;
                    value.Paint += Report_Paint;
                    value.GotoComp += Report_GotoComponent;
                }

                BuildReport();
            }
        }

        public StiReport CurrentReport { get; private set; }

        /// <summary>
        /// Zero-based index into the rendered pages. The getter returns 0 when no report is shown.
        /// </summary>
        public int CurrentPrintPage
        {
            get
            {
                if (CurrentReport == null)
                    return 0;

                return CurrentReport.CurrentPrintPage;
            }
            set
            {
                if (CurrentReport == null)
                    return;

                // -1 is ignored, and so is any index at or past the page-info count. In both cases
                // nothing changes and no events fire.
                if (value == -1)
                    return;

                if (value >= allPagesInfo.Count)
                    return;

                // The previous page is deactivated first, so at most the new page is highlighted.
                if (CurrentPrintPage != -1)
                {
                    var currentPageInfo = GetPageInfoByIndex(CurrentPrintPage);
                    if (currentPageInfo?.PageVisual != null)
                        currentPageInfo.PageVisual.IsActivePage = false;
                }

                CurrentReport.CurrentPrintPage = value;
                var pageInfo = GetPageInfoByIndex(CurrentPrintPage);
                if (pageInfo != null)
                {
                    if (pageInfo.PageVisual != null)
                        pageInfo.PageVisual.IsActivePage = AllowSelectionPage;

                    // Scrolls so the page's top edge sits 10 units below the top of the viewport.
                    if (!lockScroll)
                        scrollViewerView.Offset = new Vector(scrollViewerView.Offset.X, pageInfo.Top - 10);
                }

                // These refreshes run even when lockScroll suppresses the scroll, so the toolbar,
                // the page counter and the thumbnails follow the new index.
                UpdateControlsState();
                RefreshPageNofM();
                UpdateCurrentPrintPageInThumbs();
                OnCurrentPageChanged();
            }
        }

        /// <summary>
        /// One-based page number as counted by the report. A segmented page uses SegmentPerWidth ×
        /// SegmentPerHeight numbers.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                if (CurrentReport == null)
                    return 0;

                return CurrentReport.GetPageNumber(CurrentPrintPage);
            }
            set
            {
                if (CurrentReport == null)
                    return;

                // The requested value is clamped to 1..totalCount. With 5 pages, 7 becomes 5 and 0
                // becomes 1.
                int totalCount = CurrentReport.GetTotalRenderedPageCount();

                if (value < 1)
                    value = 1;

                if (value > totalCount)
                    value = totalCount;

                int page = 1;
                int pageIndex = 0;

                // Walks the rendered pages and adds each page's segment count until the running
                // number reaches the target. For segment counts 1, 4, 1 and a value of 6: page
                // becomes 2 at index 1, then 6 at index 2, so the loop stops and index 2 is used.
                foreach (StiPage pg in CurrentReport.RenderedPages)
                {
                    if (page >= value)
                        break;

                    page += pg.SegmentPerWidth * pg.SegmentPerHeight;
                    pageIndex++;
                }

                CurrentPrintPage = pageIndex;
            }
        }

        /// <summary>
        /// Zero when no report is loaded.
        /// </summary>
        public int TotalPageCount => CurrentReport?.GetTotalRenderedPageCount() ?? 0;

        private bool AllowSelectionPage => StiOptions.Viewer.Windows.ShowPageSelection && ShowPageSelection;

        /// <summary>
        /// Falls back to StiPreviewSettings.Default when no report is loaded. Otherwise it casts
        /// the report's own PreviewSettings value.
        /// </summary>
        public StiPreviewSettings Settings
        {
            get
            {
                if (CurrentReport == null)
                    return StiPreviewSettings.Default;

                return (StiPreviewSettings)CurrentReport.PreviewSettings;
            }
        }

        private bool IsCacheMode => CurrentReport != null && CurrentReport.RenderedPages.CacheMode;

        /// <summary>
        /// Drill-down reports opened in tabs. The Report setter clears this list unless
        /// lockRefreshReports is set.
        /// </summary>
        public List<StiReport> Reports { get; private set; } = [];

        public bool AllowInteractions { get; set; } = true;

        [Browsable(false)]
        public bool AllowUseConfig { get; set; } = true;

        public string CategoryInConfiguration { get; set; } = "AvaloniaViewer";

        public double Zoom { get; set; } = 1.0;
        
        #region Variables

        private StiReport report;
        private Hashtable bookmarksHash;
        private List<bool> pageIsProcessed;
        private Hashtable chartComponentToInteraction = new();
        private StiChart chartInteractionLatestChart;
        private Point chartInteractionPoint;
        private Point lastPosition = new(0, 0);
        private RectangleD chartInteractionRect;
        private DispatcherTimer chartInteractionRecallTimer;
        private Hashtable componentsMouseOver = new();
        private bool chartInteractionDragEnabled;
        private Point chartInteractionDragStartPoint;
        private StiCellGeom chartInteractionDragGeom;
        private StiChart chartInteractionDragChart;
        private StiComponentsCollection componentsOnPages;
        private bool isEditableComponentsPresent;
        private StiViewerScrollViewerAction scrollViewerAction;
        private bool lockScrollViewerAction;
        /// <summary>
        /// Zoom and scroll offsets kept per drill-down report. ProcessDrillDown fills them, keyed
        /// by the report object.
        /// </summary>
        private Hashtable reportsZooms = new();
        private Hashtable reportsHScrollBars = new();
        private Hashtable reportsVScrollBars = new();
        
        #endregion

        #endregion

        #region Properties

        private bool isInitBookmarksItemContainerGenerator;
        private bool lockBookmarksSelectedItem;
       
        /// <summary>
        /// Bubbling routed events that containers can handle for open and close requests.
        /// </summary>
        public static readonly RoutedEvent<RoutedEventArgs> ReportOpenEvent =
            RoutedEvent.Register<StiViewerControl, RoutedEventArgs>("ReportOpen",
                RoutingStrategies.Bubble);

        public static readonly RoutedEvent<RoutedEventArgs> CloseEvent =
            RoutedEvent.Register<StiViewerControl, RoutedEventArgs>("Close", RoutingStrategies.Bubble);

        private bool isLatestLeftMouseButtonPressed;

        #endregion

        #region Variables

        private Hashtable storedInteractionComponentSelected;
        private Hashtable storedInteractionComponentStyles;

        #endregion

        #region Properties

        private bool showReportPrint = true;
        private bool showReportOpen = true;
        private bool showReportSave = true;
        private bool showReportSendEMail = true;
        private bool showReportSaveDocument = true;
        private bool showReportSendEMailDocument = true;
        private bool showBookmarks = true;
        private bool showParameters = true;
        private bool showResources = true;
        private bool showThumbnails = true;
        private bool showToolFind = true;
        private bool showToolEditor = true;
        private bool showSignature = true;
        private bool showFullScreen = true;
        private bool showZoomOnePage = true;
        private bool showZoomTwoPages = true;
        private bool showZoomMultiplePages = true;
        private bool showZoomPageWidth = true;
        private bool showSliderZoom = true;
        private bool showSliderZoomSeparator = true;
        private bool showViewModeSinglePage = true;
        private bool showViewModeContinuous = true;
        private bool showDotMatrixMode = true;
        private bool showPageFirst = true;
        private bool showPagePrevious = true;
        private bool showPageGoTo = true;
        private bool showPageNext = true;
        private bool showPageLast = true;
        private bool showPageNew = true;
        private bool showPageDelete = true;
        private bool showPageDesign = true;
        private bool showPageSize = true;
        private bool showHorScrollBar = true;
        private bool showVertScrollBar = true;
        private bool showStatusBar = true;
        private bool showContextMenu = true;
        private bool showMainToolBar = true;
        private bool showPageSelection = true;

        #endregion

        #region Variables.Html5

        private int? currentCountPages;

        #endregion

        #region Fields
        
        private readonly List<StiElectronicSignature> signaturesList = [];
        private Hashtable databandSelectedLineTable;
        private StiReport mainReport;
        private bool lockRefreshReports;
        private bool lockPointerReleased;
        private bool lockTabControlSelected;
        private bool lockRequstFromUser;
        private bool showClose = false;
        private bool blockSaveConfig;
        private double storedWidthOfBookmarks = 200;
        private StiPageInfo lastStartPageInfo;
        private Hashtable controlVariables = new();
        private Hashtable variablesCurrentValues = new();
        private StiToolTipVisual toolTipVisual;
        private StiHyperlinkVisual hyperlinkVisual;
        private bool isBookmarkShowing = true;
        private StiComponent bookmarkComponent;
        private int lastZoom = 100;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once before any instance is created, so the configuration reports Avalonia from the
        /// first control onward.
        /// </summary>
        static StiViewerControl()
        {
            StiOptions.Configuration.IsAvalonia = true;
        }

        /// <summary>
        /// InitializeComponent must come first because the later steps use named controls such as
        /// scrollViewerView and sliderZoom. config takes the first registered viewer config
        /// service, or null if there is none.
        /// </summary>
        public StiViewerControl()
        {
            InitializeComponent();
            StiAvaloniaScale.FactorChanged += AvaloniaScale_FactorChanged;
            config = StiOptions.Services.ViewerConfig.FirstOrDefault();

            LoadConfig();
            InitHotKeys();
            Localize();
            UpdateControlsState();
            AttachedToVisualTree += This_AttachedToVisualTree;
            Initialized += This_Initialized;
            scrollViewerView.ScrollChanged += ScrollViewerView_ScrollChanged;
            PropertyChanged += This_PropertyChanged;
            sliderZoom.ValueChanged += SliderZoom_ValueChanged;
        }
        #endregion


        #region IStiAvaloniaInfographicsViewerControl

        [Category("Parameters"), DefaultValue(false), Browsable(false)]
        public bool IsBookmarksActivated { get; private set; }

        [Category("Parameters"), DefaultValue(false), Browsable(false)]
        public bool IsThumbnailsActivated { get; private set; }

        [Category("Parameters"), DefaultValue(false), Browsable(false)]
        public bool IsToolEditorActivated { get; private set; }

        [Category("Parameters"), DefaultValue(false), Browsable(false)]
        public bool IsToolSignatureEnabled { get; private set; }

        [Category("Parameters"), DefaultValue(false), Browsable(false)]
        public virtual bool IsToolFindActivated { get; private set; }


        [Category("Parameters"), DefaultValue(false), Browsable(false)]
        [Obsolete("Need to delete")]
        public bool IsHandModeActivated { get; private set; }

        internal string LoadedReportFileName { get; set; }

        public Canvas View => view;

        /// <summary>
        /// Null or empty text is ignored. Otherwise the tooltip sits 10 units right of the point
        /// and above it by its full height plus 2. For a point at (100, 200) and a height of 20, it
        /// is placed at (110, 178).
        /// </summary>
        public void ShowToolTip(string str, Point point)
        {
            if (string.IsNullOrEmpty(str)) return;

            var toolTip = GetToolTip();
            toolTip.UpdateText(str);
            var size = toolTip.FullSize;

            toolTip.RenderTransform = new TranslateTransform(point.X + 10, point.Y - size.Height - 2);
        }

        /// <summary>
        /// Same placement rule as ShowToolTip, applied to the hyperlink visual.
        /// </summary>
        public void ShowHyperlink(string str, Point point)
        {
            if (string.IsNullOrEmpty(str)) return;

            var hyperlink = GetHyperlink();
            hyperlink.UpdateText(str);
            var size = hyperlink.FullSize;

            hyperlink.RenderTransform = new TranslateTransform(point.X + 10, point.Y - size.Height - 2);
        }

        /// <summary>
        /// The field is nulled after the visual leaves the canvas, so the next call finds nothing
        /// to remove.
        /// </summary>
        public void RemoveToolTip()
        {
            if (toolTipVisual != null)
            {
                View.Children.Remove(toolTipVisual);
                toolTipVisual = null;
            }
        }

        public void RemoveHyperlink()
        {
            if (hyperlinkVisual != null)
            {
                View.Children.Remove(hyperlinkVisual);
                hyperlinkVisual = null;
            }
        }

        /// <summary>
        /// Routes a hyperlink by its prefix. "###" means a component GUID, "##" a component tag,
        /// "#" a bookmark name, and anything else goes to the global handler or is started as a
        /// process. A "###" link also passes the "##" test, so after the GUID lookup its remainder
        /// is looked up as a tag that starts with "#". The method returns true only when that tag
        /// lookup succeeds.
        /// </summary>
        public bool ProcessHyperlinkString(string hyperlink)
        {
            if ((hyperlink.Length > 3) && (hyperlink.Substring(0, 3) == "###"))
            {
                var comp = FindComponentByGuid(hyperlink.Substring(3, hyperlink.Length - 3));
                if (comp != null)
                    ShowBookmark(comp);
            }
            if ((hyperlink.Length > 2) && (hyperlink.Substring(0, 2) == "##"))
            {
                var comp = FindComponentByTag(hyperlink.Substring(2, hyperlink.Length - 2));
                if (comp != null)
                {
                    ShowBookmark(comp);

                    return true;
                }

            }
            else if ((hyperlink.Length > 1) && (hyperlink.Substring(0, 1) == "#"))
            {
                var comp = FindComponentByBookmark(hyperlink.Substring(1, hyperlink.Length - 1));
                if (comp != null)
                {
                    ShowBookmark(comp);
                    return true;
                }
            }
            else if ((hyperlink.Length > 0) && (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this, hyperlink)))
            {
                // A failed process start is only logged, and the method then returns false.
                try
                {
                    StiProcess.Start(hyperlink);

                    return true;
                }
                catch (Exception ex)
                {
                    StiLogService.Write(GetType(), $"Hyperlink start ({hyperlink})...ERROR");
                    StiLogService.Write(GetType(), ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves the drill-down target from the component interaction, or from the chart series
        /// interaction when present. It then opens the result as a new tab and stores the current
        /// zoom and scroll position under that report.
        /// </summary>
        public void ProcessDrillDown(StiComponent comp, StiInteraction interaction, StiSeriesInteractionData seriesInteraction)
        {
            // Drill-down is ignored while the tool editor is active.
            if (IsToolEditorActivated)
                return;

            // The first drill-down adds the main report as a tab, so the user has a tab to go back
            // to.
            if (tabStripReports.Items.Count == 0)
                AddMainReportToTabs();

            StiReport drillDownReport = null;
            string drillDownReportStr = null;
            string drillPageGuid = null;
            if (interaction != null)
            {
                drillDownReportStr = interaction.DrillDownReport;
                drillPageGuid = interaction.DrillDownPageGuid;
            }
            // A series interaction overrides the component interaction's report and page values.
            if (seriesInteraction?.Series != null && seriesInteraction.Series.Interaction != null)
            {
                drillDownReportStr = ((StiSeriesInteraction)seriesInteraction.Series.Interaction).DrillDownReport;
                drillPageGuid = ((StiSeriesInteraction)seriesInteraction.Series.Interaction).DrillDownPageGuid;
            }

            // A report string is tried first, then a page GUID, then the generic lookup. When the
            // report or generic path returns true, the method stops and no tab is added.
            if (!string.IsNullOrEmpty(drillDownReportStr))
            {
                if (ProcessDrillDownReport(comp, interaction, seriesInteraction, ref drillDownReport))
                    return;
            }
            else if (!string.IsNullOrEmpty(drillPageGuid))
            {
                ProcessDrillDownPage(comp, interaction, seriesInteraction, ref drillDownReport);
            }
            else
            {
                if (ProcessGetDrillDownReport(comp, ref drillDownReport, seriesInteraction))
                    return;
            }

            // With no component interaction, for example on a chart series, the mode defaults to
            // SinglePage.
            var mode = interaction == null ? StiDrillDownMode.SinglePage : interaction.DrillDownMode;
            AddReportToTabs(drillDownReport, comp, mode);

            reportsZooms[drillDownReport] = Zoom;
            reportsHScrollBars[drillDownReport] = scrollViewerView.Offset.X;
            reportsVScrollBars[drillDownReport] = scrollViewerView.Offset.Y;

            // Selects the tab just added and shows the tab strip.
            tabStripReports.SelectedIndex = tabStripReports.Items.Count - 1;
            stackPanelReports.IsVisible = true;
        }
        #endregion IStiAvaloniaInfographicsViewerControl

        /// <summary>
        /// Closes the editor and find tool, then drops the per-report lookup caches.
        /// componentsMouseOver is emptied but kept, while the other caches are set to null.
        /// </summary>
        private void Clear()
        {
            CloseEditor();
            CloseFind();

            componentsMouseOver.Clear();
            if(componentsOnPages != null)
            {
                componentsOnPages.Clear();
                componentsOnPages = null;
            }

            if (bookmarksHash != null)
            {
                bookmarksHash.Clear();
                bookmarksHash = null;
            }

            if (pageIsProcessed != null)
            {
                pageIsProcessed.Clear();
                pageIsProcessed = null;
            }
        }

        /// <summary>
        /// Setting Report to null goes through its setter, which detaches the current report's
        /// handlers and rebuilds an empty view. After that, the remaining caches are emptied and
        /// set to null.
        /// </summary>
        public void Dispose()
        {
            Clear();
            Report = null;
            mainReport = null;
            config = null;
            bookmarkComponent = null;
            chartInteractionLatestChart = null;
            chartInteractionDragGeom = null;
            chartInteractionDragChart = null;

            if (componentsOnPages != null)
            {
                componentsOnPages.Clear();
                componentsOnPages = null;
            }

            if (bookmarksHash != null)
            {
                bookmarksHash.Clear();
                bookmarksHash = null;
            }

            if (pageIsProcessed != null)
            {
                pageIsProcessed.Clear();
                pageIsProcessed = null;
            }

            // The timer is stopped before it is released so it does not fire after disposal.
            if(chartInteractionRecallTimer != null)
            {
                chartInteractionRecallTimer.Stop();
                chartInteractionRecallTimer = null;
            }

            if(storedInteractionComponentStyles != null)
            {
                storedInteractionComponentStyles.Clear();
                storedInteractionComponentStyles = null;
            }
            
            if(storedInteractionComponentSelected != null)
            {
                storedInteractionComponentSelected.Clear();
                storedInteractionComponentSelected = null;
            }

            if(chartComponentToInteraction != null)
            {
                chartComponentToInteraction.Clear();
                chartComponentToInteraction = null;
            }

            if (databandSelectedLineTable != null)
            {
                databandSelectedLineTable.Clear();
                databandSelectedLineTable = null;
            }

            if(controlVariables != null)
            {
                controlVariables.Clear();
                controlVariables = null;
            }

            // The find helper's results are cleared before the reference is dropped.
            if (FindHelper != null)
            {
                FindHelper.ClearFind();
                FindHelper = null;
            }

            if(componentsMouseOver != null)
            {
                componentsMouseOver.Clear();
                componentsMouseOver = null;
            }

            if(Reports != null)
            {
                Reports.Clear();
                Reports = null;
            }

            if (reportsZooms != null)
            {
                reportsZooms.Clear();
                reportsZooms = null;
            }

            if (reportsHScrollBars != null)
            {
                reportsHScrollBars.Clear();
                reportsHScrollBars = null;
            }

            if (reportsVScrollBars != null)
            {
                reportsVScrollBars.Clear();
                reportsVScrollBars = null;
            }
        }
    }
}
