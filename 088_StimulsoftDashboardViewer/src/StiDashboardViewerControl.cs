/*
 * Shows a report's dashboards and report pages as tabs in a WinForms control, laying out live
 * element controls for dashboards and handing report pages to a separately loaded report viewer
 * control. Setting Report hooks the report's refresh events, rebuilds the dashboard list, the
 * parameters panel and the tab buttons, then selects a tab. CheckBoxButton_Click either assigns
 * Dashboard, which runs RenderView for layout and schedules RenderData 300 ms later, or shows
 * report pages whose rendered copies are kept in ReportsCache by page Guid. WinForms timers drive
 * periodic refresh, automatic tab rotation and a debounced watermark redraw, while the
 * lockCreateTabButtons, blockPaintingWatermark, IsRendering and lockFullScreeClosing flags stop
 * these paths from re-entering each other. The constructor and the Load handler also evaluate the
 * license key and show trial notices when it does not validate.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Gis;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Licences;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Viewer;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Elements.Chart;
using Stimulsoft.Dashboard.Viewer.Extensions;
using Stimulsoft.Dashboard.Viewer.FullScreen;
using Stimulsoft.Dashboard.Viewer.Trial;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Surface;
using Stimulsoft.Report.Viewer;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Panel = System.Windows.Forms.Panel;

namespace Stimulsoft.Dashboard.Viewer
{
    [Guid("A50AE83B-53D2-4B7B-A93C-CF41DA7C5D6A")]
    [ToolboxBitmap(typeof(StiDashboardViewerControl), "Toolbox.StiViewerControl.bmp")]
    public class StiDashboardViewerControl : UserControl, IStiDashboardViewer, IStiViewerControl, IStiViewerAccessor
    {
        #region Fields
        /// <summary>
        /// Surface that holds the element controls; RenderElements sets its dock, size and location
        /// from the dashboard's content alignment, and the scroll bars move it by negative offsets.
        /// </summary>
        internal StiElementPanel panelElements;
        private System.Windows.Forms.Panel panelToolBar;
        /// <summary>
        /// Pixels of padding added on each side of the dashboard content when panelElements is
        /// sized and when the toolbar buttons are placed; starts at 0.
        /// </summary>
        private int dashboardHorizontallyMargin = 0;
        private int dashboardVerticallyMargin = 0;
        private Stimulsoft.Dashboard.Viewer.Controls.StiViewerMenuActionButton buttonMenuDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiEditDashboardActionButton buttonEditDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiRefreshDashboardActionButton buttonRefreshDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiResetAllFiltersDashboardActionButton buttonResetAllFiltersDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiOpenDashboardActionButton buttonOpenDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiOpenViewerFullScreenActionButton buttonOpenFullScreenDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiParametersDashboardActionButton buttonParametersDashboard;
        private Stimulsoft.Dashboard.Viewer.Controls.StiCloseViewerFullScreenActionButton buttonCloseFullScreenDashboard;        
        /// <summary>
        /// Stays false until a parameters submit (OnSubmit); while false, RenderElements refuses to
        /// lay out a dashboard whose report still asks the user for parameter values.
        /// </summary>
        private bool allowDashboardRendering;
        /// <summary>
        /// True while a tab switch or the delayed watermark timer is pending; CreateWatermarkImage
        /// then drops the watermark bitmap, and OnPaintBackground paints the back color plus the
        /// existing image unscaled instead of the normal background path.
        /// </summary>
        private bool blockPaintingWatermark;
        private Form ownerForm;
        private System.Windows.Forms.Timer timerRefreshReport;
        private System.Windows.Forms.Timer timerScrollReport;
        private System.Windows.Forms.Timer timerRenderReport;
        private System.Windows.Forms.Timer timerDelayedWatermark;
        /// <summary>
        /// Per-dashboard first-render flags keyed by the dashboard's Tag value or, when that is
        /// blank, its GetKey(); a missing key counts as a first render (see IsFirstRendering).
        /// </summary>
        private Dictionary<string, bool> isFirstRenderingDictionary = new Dictionary<string, bool>();
        /// <summary>
        /// Report viewer control for non-dashboard pages, created on first use by GetViewerControl
        /// and reused for every report-page tab afterwards.
        /// </summary>
        private UserControl reportViewer = null;
        /// <summary>
        /// Page of the currently checked tab, either a dashboard or a report page;
        /// CheckBoxButton_Click assigns it only after the Dashboard setter has run.
        /// </summary>
        private StiPage selectedPage = null;
        /// <summary>
        /// While true, CreateTabButtons does nothing and CheckBoxButton_Click returns at once,
        /// which keeps the constructor and a running tab switch from rebuilding or re-selecting
        /// tabs midway.
        /// </summary>
        private bool lockCreateTabButtons = false;
        /// <summary>
        /// Set while the parameters panel is toggled so the holder resize this causes does not
        /// close full-screen views or trigger a second layout in PanelElements_SizeChanged.
        /// </summary>
        private bool lockFullScreeClosing = false;
        private StiContextMenu menuActions;
        /// <summary>
        /// Extra tabs opened by NewTab and AddReportToTabs; CreateTabButtons appends them after the
        /// report's own enabled pages, and their reports live in ReportsCache under the page Guid.
        /// </summary>
        private List<StiPage> nestedPages = new List<StiPage>();
        /// <summary>
        /// Checked and visible states of the parameters button, set through the IStiViewerAccessor
        /// methods and read each time RefreshViewerButtons runs.
        /// </summary>
        private bool parametersChecked = false;
        private bool parametersVisible = false;
        /// <summary>
        /// Seconds between automatic tab switches, copied from the report's ScrollTime when Report
        /// is set; 0 leaves the scroll timer off.
        /// </summary>
        private int scrollTime = 0;
        private StiDashboard dashboard;
        private List<StiDashboard> dashboards;
        private StiReport report = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerRefreshScrollView;
        private VScrollBarAdv VScrollBar;
        private HScrollBarAdv HScrollBar;
        private Panel panelHScrollBar;
        private Panel panelCorner;
        private ToolTip toolTipActionButtons;
        private Panel panelDialogs;
        private Panel panelHolder;

        #endregion

        #region Constructors
        public StiDashboardViewerControl() : this(null, -1)
        {
        }

        /// <summary>
        /// startPage is an index into report.Pages, disabled pages included; -1 or an index out of
        /// range selects the first tab.
        /// </summary>
        public StiDashboardViewerControl(StiReport report, int startPage = -1)
        {
            if (report != null)
            {
                // Dashboards used as drill-down targets are flagged SkipDashboard so SkipPage
                // keeps them out of the tab strip.
                var reportDashboards = report.Pages.ToList().Where(p => p.IsDashboard).Cast<StiDashboard>().ToList();
                reportDashboards.ForEach(p => p.SkipDashboard = StiRenderProviderV2.IsUsedAsDrillDownPage(p));
            }

            // Subscribes to a static event; This_Disposed removes the handler, otherwise the
            // static event would keep this control referenced after disposal.
            StiUXTheme.ViewerIconSetChanged += this.Theme_ViewerIconSetChanged;

            StiGisMapRepaintHelper.Init();
            StiRegionMapZoomHelper.Reset();

            // Both full-screen helpers must exist before InitializeComponent, because the holder
            // SizeChanged handler wired there calls Close on each of them.
            this.ElementFullScreen = new StiElementFullScreenHelper(this);
            this.ViewerFullScreen = new StiViewerFullScreenHelper(this);

            this.InitializeComponent();

            if (StiLicense.Key == null)
                Console.WriteLine("You are using a trial version of the Stimulsoft product!");

            this.menuActions = new StiContextMenu();

            this.panelElements.Dock = DockStyle.Fill;
            this.panelHScrollBar.Visible = false;
            this.VScrollBar.Visible = false;

            // Double buffering avoids flicker when the full-size watermark background is
            // repainted, and ResizeRedraw repaints the whole control on resize because that
            // background is sized to the control.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Parameters must be created before Report is assigned, since the Report setter calls
            // CleanAllVariableStates and RefreshDialogs on it.
            this.CreateParameters();

            // With the lock set, the CreateTabButtons and SelectedTab calls inside the Report
            // setter do nothing; tabs are then built once below and the requested start page is
            // selected.
            this.lockCreateTabButtons = true;
            report?.ProcessAutoLocalizeReportOnRun();
            this.Report = report;
            this.lockCreateTabButtons = false;

            // Toolbar action buttons are created here before the tabs panel exists, so their first
            // layout has no tab width to skip over; later calls re-lay them out.
            this.RefreshViewerButtons(report);
            this.CreateTabButtons();
            this.SelectedDefaultTab(startPage);

            // Marks the dashboard chosen by the tab selection above as not yet rendered, so the
            // deferred RenderData takes the first-render path with default filters.
            this.IsFirstRendering = true;

            StiCacheCleaner.Clean((IStiElement)this.dashboard);

            this.Load += this.This_Load;
            this.Disposed += this.This_Disposed;

            // When drag and drop is enabled, a dropped file is opened through StiOpenDialog (see
            // This_DragDrop).
            if (StiOptions.Viewer.AllowUseDragDrop)
            {
                this.AllowDrop = true;
                this.DragDrop += this.This_DragDrop;
                this.DragOver += this.This_DragOver;
            }

            #region Check license
            // Starts as trial unless the license key validates for the product identifier passed
            // as 14 in dashboards designer or platform use.
            var licenseKey = StiLicenseKeyValidator.GetLicenseKey();
            var isTrial = !StiLicenseKeyValidator.IsValidInDashboardsDesignerOrOnPlatform((StiProductIdent)14, licenseKey);

            // Also treats the run as trial when the StiLicense type is not loaded from an assembly
            // whose qualified name carries the expected public key token.
            if (!typeof(StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                isTrial = true;

            if (!isTrial)
            {
                try
                {
                    // Verifies the key's signature bytes over its check bytes with an embedded RSA
                    // public key using SHA-1 and PKCS#1 v1.5 padding; a failed check or any
                    // exception leaves isTrial true.
                    using (var rsa = RSA.Create())
                    {
                        rsa.ImportParameters(new RSAParameters
                        {
                            Modulus = Convert.FromBase64String("iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs="),
                            Exponent = new byte[] { 1, 0, 1 }
                        });

                        isTrial = !rsa.VerifyData(licenseKey.GetCheckBytes(), licenseKey.GetSignatureBytes(), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                    }
                }
                catch (Exception)
                {
                    isTrial = true;
                }
            }

            if (isTrial)
            {
                // A trailing ".0" is dropped from the version label, so "a.b.c.0" becomes "a.b.c"
                // while "a.b.c.d" with a non-zero last part is shown unchanged.
                var version = "2026.1.6.0";
                if (version.EndsWithInvariant(".0"))
                    version = version.Substring(0, version.Length - 2);

                var labelTrial = new Label
                {
                    Text = version + " Trial Version",
                    Font = new Font("Arial", 12f),
                    BackColor = StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, false),
                    ForeColor = Color.Red,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    Anchor = AnchorStyles.Bottom | AnchorStyles.Right
                };

                // The label is made twice the text height and 1.2 times the text width, then
                // placed against the control's current bottom-right corner; its anchor keeps it
                // there as the control resizes.
                var size = TextRenderer.MeasureText(labelTrial.Text, labelTrial.Font);
                labelTrial.Height = size.Height * 2;
                labelTrial.Width = (int)(size.Width * 1.2);
                labelTrial.Top = this.Bottom - labelTrial.Height;
                labelTrial.Left = this.Right - labelTrial.Width;

                this.Controls.Add(labelTrial);
                labelTrial.BringToFront();
            }
            #endregion
        }
        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StiDashboard Dashboard
        {
            get
            {
                return this.dashboard;
            }
            set
            {
                // Compares with selectedPage, not the dashboard field: CheckBoxButton_Click
                // assigns this property before updating selectedPage, so re-assigning the page
                // that is already selected is ignored.
                if (this.selectedPage == value) return;

                this.dashboard = value;

                // Timers are stopped whatever the new value; with a null dashboard, such as a
                // report-page tab, nothing is re-armed.
                this.StopRefreshReportTimer();
                this.StopDelayedWatermarkTimer();

                if (this.dashboard != null)
                {
                    // Layout happens now, while RunRenderData loads data about 300 ms later; the
                    // refresh and scroll timers are then re-armed for the new dashboard.
                    this.RenderView();
                    this.RunRenderData();

                    this.FindForm()?.Invalidate();
                    this.Invalidate();

                    this.CheckSetRefreshReportTimer();
                    this.CheckSetScrollReportTimer();
                }
            }
        }

        public Panel GetElementsPanel()
        {
            return this.panelElements;
        }

        public System.Windows.Forms.Panel GetToolBarPanel()
        {
            return this.panelToolBar;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal Hashtable ReportsCache { get; set; } = new Hashtable();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        private StiDashboardContentAlignment Alignment => this.Dashboard.ContentAlignment;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal IStiParametersAccessor Parameters { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal IStiProgressInformation Progress { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal List<StiDashboard> Dashboards
        {
            get
            {
                return this.dashboards;
            }
            // Assigning the list selects its first dashboard through the Dashboard setter and then
            // clears all first-render flags; because the data load is deferred by a timer, that
            // dashboard is still treated as first-rendered when its data arrives.
            set
            {
                this.dashboards = value;
                this.Dashboard = this.dashboards?.FirstOrDefault();
                this.isFirstRenderingDictionary.Clear();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StiReport Report
        {
            get
            {
                return this.report;
            }
            // Equal values return at once, so a report reloaded in place must be set to null and
            // back (see GlobalEvents_ClosedDesigner) to run this setter again.
            set
            {
                if (this.report == value) return;

                // Unhooks the outgoing report and its compiled report so their refresh events no
                // longer reach this control, and clears their ViewerControl back-reference.
                if (this.report != null)
                {
                    this.report.RefreshViewer -= this.Viewer_RefreshViewer;
                    this.report.RefreshControl -= this.Viewer_RefreshControl;

                    if (this.report.CompiledReport != null)
                    {
                        this.report.CompiledReport.RefreshViewer -= this.Viewer_RefreshViewer;
                        this.report.CompiledReport.RefreshControl -= this.Viewer_RefreshControl;
                    }

                    this.report.ViewerControl = null;

                    if (this.report.CompiledReport != null)
                        this.report.CompiledReport.ViewerControl = null;
                }

                if (value != null)
                {
                    value.RefreshViewer += this.Viewer_RefreshViewer;
                    value.RefreshControl += this.Viewer_RefreshControl;

                    if (value.CompiledReport != null)
                    {
                        value.CompiledReport.RefreshViewer += this.Viewer_RefreshViewer;
                        value.CompiledReport.RefreshControl += this.Viewer_RefreshControl;
                    }

                    value.ViewerControl = this;

                    if (value.CompiledReport != null)
                        value.CompiledReport.ViewerControl = this;
                }

                this.report = value;

                // Compiles on assignment only for compilation-mode reports that need it and are
                // not compiled yet; interpretation-mode reports are prepared below instead.
                if (value?.NeedsCompiling == true && !value.IsCompiled && value.CalculationMode == StiCalculationMode.Compilation)
                    value.Compile();

                // Drops every element control, the report viewer included, and clears the element
                // map, since controls built for the old report cannot be reused.
                this.CleanUp(false, true);

                this.Parameters?.CleanAllVariableStates();

                if (value != null)
                    StiCacheCleaner.Clean((IStiApp)value);

                this.StopRefreshReportTimer();
                this.StopDelayedWatermarkTimer();

                // Setting Dashboards also sets Dashboard to the first one, which lays it out once
                // here before the tab selection further down.
                this.Dashboards = StiDashboardViewerHelper.GetDashboardList(value);

                if (value != null)
                {
                    // Interpretation mode needs report variables prepared by the parser, but only
                    // when they have not been prepared yet.
                    if (value.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
                    {
                        if (value.Variables == null) 
                            StiParser.PrepareReportVariables(value);
                    }

                    StiDashboardVariables.FillParameters(value);

                    StiVariableHelper.SetDefaultValueForRequestFromUserVariables(value.CompiledReport ?? value, true, true);
                }

                this.Parameters?.RefreshDialogs();
                this.ApplyStyleColorsToDialogs();

                var reportForCheck = value?.CompiledReport ?? value;

                // The dialogs panel appears only in Panel parameter mode when at least one
                // request-from-user variable is usable: its name, after ReplaceSymbols, is a field
                // on the compiled report type, or the report is interpreted. this.Report already
                // equals value here, so a null value is covered by the reportForCheck test.
                this.panelDialogs.Visible =
                    reportForCheck != null &&
                    this.Report.ParametersDisplayMode == StiParametersDisplayMode.Panel &&
                    reportForCheck.Dictionary.Variables.ToList().Any(v =>
                    {
                        var variableName = StiCodeDomSerializator.ReplaceSymbols(v.Name);
                        return v.RequestFromUser && (reportForCheck.GetType().GetField(variableName) != null || reportForCheck.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode);
                    });

                this.CreateTabButtons();
                this.SelectedTab();

                this.IsFirstRendering = true;

                // Each dashboard gets its BeginRender event before layout and data loading start.
                this.Dashboards?.ForEach(d => d?.InvokeBeginRender());

                this.RenderView();
                this.RunRenderData();

                this.FindForm()?.Invalidate();
                this.Invalidate();

                // ScrollTime is taken from the report of the dashboard now selected; 0 or a
                // negative value leaves tab rotation off.
                this.scrollTime = this.dashboard?.Report != null && this.dashboard.Report.ScrollTime > 0 ? this.dashboard.Report.ScrollTime : 0;

                this.CheckSetRefreshReportTimer();
                this.CheckSetScrollReportTimer();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        internal Hashtable ElementToControl { get; } = new Hashtable();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        internal ToolTip ToolTipActionButtons => this.toolTipActionButtons;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        private bool IsRendering { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        private bool IsFirstRendering
        {
            get
            {
                // Key choice: a non-blank Tag value wins over GetKey(), and a null result falls
                // back to "", so all states without a dashboard share one entry.
                var key = string.IsNullOrWhiteSpace(this.Dashboard?.Tag?.Value) ? this.Dashboard?.GetKey() : this.Dashboard?.Tag?.Value;
                key = key ?? "";

                // True when the key is missing or stored as true; false only after
                // RenderDataFirstTime (or its background worker) has stored false for this key.
                return this.isFirstRenderingDictionary.ContainsKey(key) && this.isFirstRenderingDictionary[key] || !this.isFirstRenderingDictionary.ContainsKey(key);
            }
            set
            {
                var key = string.IsNullOrWhiteSpace(this.Dashboard?.Tag?.Value) ? this.Dashboard?.GetKey() : this.Dashboard?.Tag?.Value;
                key = key ?? "";

                this.isFirstRenderingDictionary[key] = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public StiElementFullScreenHelper ElementFullScreen { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public StiViewerFullScreenHelper ViewerFullScreen { get; }

        private bool IsShowWatermark => this.Dashboard?.DashboardWatermark != null && this.Dashboard.DashboardWatermark.IsVisible;

        #endregion

        #region Methods
        void IStiViewerAccessor.CheckParametersButton()
        {
            this.parametersChecked = true;
        }

        void IStiViewerAccessor.UncheckParametersButton()
        {
            this.parametersChecked = false;
        }

        void IStiViewerAccessor.EnableParametersButton()
        {
            this.parametersVisible = true;
        }

        IStiReport IStiViewerAccessor.GetReport()
        {
            return this.report;
        }

        IStiReport IStiViewerAccessor.GetCurrentReport()
        {
            return this.report;
        }

        object IStiViewerAccessor.GetPanelDialogs()
        {
            return this.panelDialogs;
        }

        System.ComponentModel.IContainer IStiViewerAccessor.GetIContainer()
        {
            return this.components;
        }

        bool IStiViewerAccessor.BlockFormClose { get; set; }

        /// <summary>
        /// Validates variables, discards the cached rendered report of the selected page and lifts
        /// the RenderElements guard, then rebuilds element controls while keeping the report viewer
        /// (CleanUp with removeViewerControl false) and re-renders.
        /// </summary>
        bool IStiViewerAccessor.OnSubmit()
        {
            this.Parameters?.CheckVariables();

            if (this.selectedPage?.Guid != null)
                this.ReportsCache.Remove(this.selectedPage.Guid);

            this.allowDashboardRendering = true;

            StiCacheCleaner.Clean((IStiElement)this.Dashboard);

            this.CleanUp(false, false);
            this.RefreshViewer();

            return true;
        }

        /// <summary>
        /// Returning false reports that no reset was carried out here.
        /// </summary>
        bool IStiViewerAccessor.OnReset()
        {
            return false;
        }

        void IStiViewerAccessor.OnShowParameters()
        {
            this.ApplyStyleColorsToDialogs();
        }

        void DoScalingIcons()
        {
        }

        #endregion

        #region Methods.Watermark
        /// <summary>
        /// Redraws when a watermark is visible and painting is not blocked, or whenever update is
        /// true; otherwise the background image is removed. A zero width or height yields no
        /// bitmap, which also clears the background.
        /// </summary>
        private void CreateWatermarkImage(bool update = false)
        {
            if ((this.IsShowWatermark && !this.blockPaintingWatermark) | update)
            {
                Bitmap bmp = null;
                if (this.Width > 0 && this.Height > 0)
                {
                    bmp = new Bitmap(this.Width, this.Height);

                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // Alpha is removed from the back color so the bitmap is opaque and fully
                        // replaces what was behind it.
                        g.Clear(StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, true).RemoveAlpha());

                        double scale = 1 * StiScaleUI.Factor;
                        
                        var watermark = this.Dashboard.DashboardWatermark;
                        if (watermark != null)
                        {
                            // When watermark expressions are allowed, the text is parsed against
                            // the dashboard before painting.
                            var text = StiOptions.Engine.Watermark.AllowExpression ? StiExpressionHelper.ParseText(this.Dashboard, watermark.Text) : watermark.Text;
                            StiAdvancedWatermarkGdiPainter.PaintWatermark(g, watermark, null, new RectangleD(0, 0, this.Width, this.Height), scale, text);
                        }
                    }
                }

                // The new bitmap is installed before the old one is disposed, so the control never
                // points at a disposed image.
                var bitmap = this.BackgroundImage;
                this.BackgroundImage = bmp;
                bitmap?.Dispose();
            }
            else
            {
                var bitmap = this.BackgroundImage;
                this.BackgroundImage = null;
                bitmap?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Pushes the dashboard style's colors into every panel, label, surface and themed control
        /// of the parameters panel so it matches the selected dashboard.
        /// </summary>
        private void ApplyStyleColorsToDialogs()
        {
            var backColor = StiDashboardStyleHelper.GetDashboardBackColor(this.dashboard, false);

            // The Black style uses a fixed light fore color instead of the style's own fore color.
            var foreColor = StiDashboardStyleHelper.GetStyle(this.Dashboard) == StiElementStyleIdent.Black
                ? StiColor.Get("e4ffff")
                : StiDashboardStyleHelper.GetForeColor(this.Dashboard);

            var isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(this.Dashboard);

            this.panelDialogs.BackColor = backColor;

            StiControlFinder.FindControlsAll(this.panelDialogs, typeof(Panel)).ToList().ForEach(c => c.BackColor = backColor);

            StiControlFinder.FindControls<Label>(this.panelDialogs).ToList().ForEach(c => c.ForeColor = foreColor);

            StiControlFinder.FindControlsAll(this.panelDialogs).Where(c => c is IStiSurfaceBackground).Cast<IStiSurfaceBackground>().ToList()
                .ForEach(c => c.SurfaceColor = backColor);

            StiControlFinder.FindControlsAll(this.panelDialogs).Where(c => c is IStiSurfaceBackground2).Cast<IStiSurfaceBackground2>().ToList()
                .ForEach(c => c.SurfaceColor = backColor);

            StiControlFinder.FindControlsAll(this.panelDialogs).Where(c => c is IStiControlTheme).Cast<IStiControlTheme>().ToList().ForEach(c =>
            {
                c.ControlTheme = isDarkStyle ? StiControlTheme.Dark : StiControlTheme.Light;

                // Accent color is the style's title back color, replaced by the theme's
                // focused-input border color without a dashboard, or by the focused-button border
                // color for the Black, Office2013 and VividWithShadows styles.
                var styleIdent = StiDashboardStyleHelper.GetStyle(this.Dashboard);
                var style = StiOptions.Services.Dashboards.DashboardStyles.FirstOrDefault(s => s.Ident == styleIdent);
                var accentColor = style.TitleBackColor;

                if (this.Dashboard == null)
                    accentColor = StiUX.GetInputBorderFocused(isDarkStyle ? StiControlTheme.Dark : StiControlTheme.Light);

                else if (styleIdent == StiElementStyleIdent.Black || styleIdent == StiElementStyleIdent.Office2013 || styleIdent == StiElementStyleIdent.VividWithShadows)
                    accentColor = StiUX.GetButtonBorderFocused(isDarkStyle ? StiControlTheme.Dark : StiControlTheme.Light);

                c.ControlAccentColor = accentColor;
            });
        }

        private void CreateParameters()
        {
            // The parameters accessor is loaded by type name from a separate assembly; if that
            // type cannot be loaded, Parameters stays null.
            var paramsType = Type.GetType("Stimulsoft.Report.Viewer.StiParametersAccessor, Stimulsoft.Report.Win");

            if (paramsType != null)
                this.Parameters = StiActivator.CreateObject(paramsType, new object[] { this }) as IStiParametersAccessor;
        }

        #region Methods.RefreshControls
        /// <summary>
        /// Re-applies toolbar, button, tab and dialog colors after a tab switch or style change.
        /// </summary>
        private void CheckUiState()
        {
            // With a visible watermark the toolbar is transparent so the watermark shows through;
            // otherwise dashboards use the dashboard back color and report pages the UX
            // background.
            if (this.IsShowWatermark)
                this.panelToolBar.BackColor = Color.Transparent;
            else
                this.panelToolBar.BackColor = this.selectedPage == null || this.selectedPage.IsDashboard ? StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, true) : StiUX.Background;

            var selectedPage = this.GetCurrentShowPage();
            if (this.buttonMenuDashboard != null && selectedPage != null)
                this.buttonMenuDashboard.Enabled = selectedPage.IsDashboard;

            this.RefreshViewerButtons(this.Report);

            this.SetThemeToAllTabs();

            this.ApplyStyleColorsToDialogs();
        }

        #endregion

        #region Methods.Render
        /// <summary>
        /// Loads or refreshes data for the current dashboard's element controls; IsRendering makes
        /// nested calls return at once, including those raised while filters are reset.
        /// </summary>
        public void RenderData()
        {
            if (this.Dashboard == null || this.IsRendering) return;

            try
            {
                this.IsRendering = true;

                this.SuspendLayout();

                // A first render shows progress and applies default filters, possibly on a
                // background thread; later renders only refresh each control's status with
                // progress checking.
                if (this.IsFirstRendering)
                    this.RenderDataFirstTime();
                else
                    this.RefreshStatusAllElements(true);

                this.SetActionButtonToolTips();
            }
            finally
            {
                this.ResumeLayout();
                this.IsRendering = false;
            }
        }

        /// <summary>
        /// Dispatches on the checked tab's page: dashboards get their element controls laid out,
        /// any other page goes to the report viewer.
        /// </summary>
        public void RenderView()
        {
            var page = this.GetCurrentShowPage();
            if (page == null) return;

            if (page.IsDashboard)
                this.RenderElements();
            else
                this.ShowReportPages();
        }

        /// <summary>
        /// Sizes panelElements and positions each element control, scaling the dashboard's
        /// coordinates to the available space while keeping fixed-height rows at their own height.
        /// </summary>
        public void RenderElements()
        {
            // Waits for a parameters submit: when the report requests parameters (or uses NoDialog
            // mode) and any parameters exist, nothing is laid out until OnSubmit sets
            // allowDashboardRendering.
            if (!this.allowDashboardRendering && 
                (this.report.RequestParameters || this.report.ParametersDisplayMode == StiParametersDisplayMode.NoDialog))
            {
                if (this.Parameters != null && this.Parameters.GetParametersCount() > 0) return;
            }

            // The watermark bitmap is rebuilt only when its visibility flips; otherwise the
            // existing background is kept.
            var needReCreateWatermark = this.panelElements.IsShowWatermark != this.IsShowWatermark;

            // Panel state is updated even without a dashboard so the empty-dashboard state is
            // drawn.
            this.panelElements.IsEmptyDashboard = this.Dashboard == null || this.Dashboard.Components.Count == 0;
            this.panelElements.IsShowWatermark = this.IsShowWatermark;
            this.panelElements.DisableShadow = (this.ElementFullScreen != null && this.ElementFullScreen.CurrentControl != null);
            this.panelElements.UpdateVisualSettings(this.Dashboard);

            if (needReCreateWatermark)
                this.CreateWatermarkImage(needReCreateWatermark);

            if (this.Dashboard == null) return;

            try
            {
                this.SuspendLayout();

                // Element full screen is closed because the element controls are about to be
                // re-positioned.
                this.ElementFullScreen.Close();

                this.panelCorner.Width = this.VScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
                this.panelHScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;

                var backColor = StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, true);
                var foreColor = StiDashboardStyleHelper.GetForeColor(this.Dashboard);

                this.panelHScrollBar.BackColor = this.panelCorner.BackColor = backColor;

                if (this.VScrollBar.ScrollBar != null && this.HScrollBar.ScrollBar != null)
                {
                    this.HScrollBar.ScrollBar.ScrollBarAreaColor = this.VScrollBar.ScrollBar.ScrollBarAreaColor = backColor;
                    this.HScrollBar.ScrollBar.ScrollBarThumbColor = this.VScrollBar.ScrollBar.ScrollBarThumbColor = this.HScrollBar.ScrollBar.ScrollBarArrowColor = this.VScrollBar.ScrollBar.ScrollBarArrowColor = foreColor;
                }

                this.CorrectElementLocations();
                
                this.AdoptDashboardViewMode();

                this.panelElements.SendToBack();

                var elements = StiDashboardViewerHelper.GetElementList(this.Dashboard, false);

                // Each element's paint rectangle, rounded to whole units, is the unscaled source
                // for both the band split and the horizontal positions below.
                var rects = elements
                    .Cast<StiComponent>()
                    .ToDictionary(
                        e => e as IStiElement,
                        e => StiRectangleHelper.Round(e.GetPaintRectangle())
                    );

                // StretchXY or an empty dashboard fills the holder with no scroll bars.
                if (this.Alignment == StiDashboardContentAlignment.StretchXY || this.panelElements.IsEmptyDashboard)
                {
                    this.panelElements.Dock = DockStyle.Fill;

                    this.panelHScrollBar.Visible = false;
                    this.VScrollBar.Visible = false;
                }
                else if (this.Alignment == StiDashboardContentAlignment.StretchX)
                {
                    // StretchX keeps full width minus a reserved vertical scroll bar, and the
                    // height starts as the scaled dashboard height before being recomputed from
                    // the elements below.
                    this.VScrollBar.Value = 0;
                    this.panelHScrollBar.Visible = false;

                    this.panelElements.Dock = DockStyle.None;
                    this.panelElements.Location = new Point(0, 0);
                    this.panelElements.Width = this.panelHolder.Width - SystemInformation.VerticalScrollBarWidth;
                    this.panelElements.Height = (int)(this.Dashboard.Height * StiScaleUI.Factor) + this.dashboardVerticallyMargin * 2;
                }
                else if (this.Alignment == StiDashboardContentAlignment.Left || this.Alignment == StiDashboardContentAlignment.Center || this.Alignment == StiDashboardContentAlignment.Right)
                {
                    // Left, Center and Right keep the dashboard at its UI-scaled size and offset
                    // the panel inside the holder only when the holder is wider.
                    this.HScrollBar.Value = 0;
                    this.VScrollBar.Value = 0;

                    this.panelElements.Dock = DockStyle.None;
                    this.panelElements.Location = new Point(0, 0);
                    this.panelElements.Width = (int)(this.Dashboard.Width * StiScaleUI.Factor) + this.dashboardHorizontallyMargin * 2;
                    this.panelElements.Height = (int)(this.Dashboard.Height * StiScaleUI.Factor) + this.dashboardVerticallyMargin * 2;

                    if (this.Alignment == StiDashboardContentAlignment.Right)
                    {
                        if (this.panelHolder.Width > this.panelElements.Width)
                            this.panelElements.Location = new Point(this.panelHolder.Width - this.panelElements.Width, 0);
                    }
                    else if (this.Alignment == StiDashboardContentAlignment.Center)
                    {
                        if (this.panelHolder.Width > this.panelElements.Width)
                            this.panelElements.Location = new Point((this.panelHolder.Width - this.panelElements.Width) / 2, 0);
                    }
                }

                var width = this.panelElements.Width;
                var height = this.panelElements.Height;

                // Horizontal scale maps dashboard units to panel pixels: a 983 px wide panel with
                // no margin and an 800 unit dashboard gives about 1.23; Left alignment uses the
                // plain UI factor.
                var scaleX = (width - this.dashboardHorizontallyMargin * 2) / this.Dashboard.Width;
                if (this.Alignment == StiDashboardContentAlignment.Left)
                    scaleX = StiScaleUI.Factor;

                var leftOffset = this.dashboardHorizontallyMargin;
                // With the toolbar shown, content starts directly under it with no top margin.
                var topOffset = this.panelToolBar.Visible ? 0 : this.dashboardVerticallyMargin;

                var allLocations = this.GetAllLocations(elements, rects);

                // Consecutive distinct edges become horizontal bands; elements at 0-100 and 50-200
                // on a 300 high dashboard give bands 0-50, 50-100, 100-200 and 200-300.
                var bands = new List<StiRangeBand>();
                for (var index = 0; index < allLocations.Count - 1; index++)
                    bands.Add(new StiRangeBand(allLocations[index], allLocations[index + 1]));

                // Every band crossed by a fixed-height element is marked fixed, so its height is
                // not stretched with the rest.
                foreach (var element in elements.Where(e => e is IStiFixedHeightElement && (e as IStiFixedHeightElement).IsFixedHeight))
                    bands.Where(b => b.Intersect(rects[element])).ToList().ForEach(c => c.IsFixed = true);

                var fixedHeightSum = bands.Where(b => b.IsFixed).Sum(b => b.Height);

                // Only non-fixed bands share the leftover height: a 550 px panel, a 300 unit
                // dashboard and a 50 unit fixed band at factor 1 give (550 - 50) / (300 - 50) = 2.
                var scaleY = (height - this.dashboardVerticallyMargin * 2 - StiScaleUI.I(fixedHeightSum)) / (this.Dashboard.Height - fixedHeightSum);
                if (this.Alignment == StiDashboardContentAlignment.StretchX)
                {
                    // StretchX scales both axes equally and then sizes the panel to the lowest
                    // element bottom, which can make it taller than the holder.
                    scaleY = scaleX;

                    if (rects.Any())
                        this.panelElements.Height = (int)(rects.Max(r => r.Value.Bottom) * scaleY) + this.dashboardVerticallyMargin * 2;

                    if (this.panelElements.Height < this.panelHolder.Height)
                    {
                        // Short content hides the vertical bar and moves the panel right by half
                        // the reserved bar width to center it in the space.
                        this.panelElements.Left += SystemInformation.VerticalScrollBarWidth / 2;
                        this.VScrollBar.Visible = false;
                    }
                    else
                    {
                        this.VScrollBar.Visible = true;
                        this.VScrollBar.LargeChange = this.panelHolder.Height;
                        this.VScrollBar.Maximum = this.panelElements.Height;
                    }
                }
                else if (this.Alignment == StiDashboardContentAlignment.Left || this.Alignment == StiDashboardContentAlignment.Center || this.Alignment == StiDashboardContentAlignment.Right)
                {
                    scaleY = scaleX;

                    // Each bar shows only when the content is larger than the holder in that
                    // direction; the corner panel follows the vertical bar.
                    this.panelHScrollBar.Visible = this.panelElements.Width > this.panelHolder.Width;
                    this.VScrollBar.Visible = this.panelCorner.Visible = this.panelElements.Height > this.panelHolder.Height;

                    // Page sizes subtract the other bar's thickness when it is visible, and
                    // non-positive results are not assigned.
                    var largeChangeV = this.panelHolder.Height - (this.panelHScrollBar.Visible ? this.panelHScrollBar.Height : 0);
                    if (largeChangeV > 0)
                        this.VScrollBar.LargeChange = largeChangeV;
                    this.VScrollBar.Maximum = this.panelElements.Height;

                    var largeChangeH = this.panelHolder.Width - (this.VScrollBar.Visible ? this.VScrollBar.Width : 0);
                    if (largeChangeH > 0)
                        this.HScrollBar.LargeChange = largeChangeH;
                    this.HScrollBar.Maximum = this.panelElements.Width;
                }

                // Bands are restacked from 0 in order; fixed bands keep their UI-scaled original
                // height, the others take original height times scaleY, each rounded so the next
                // band starts where this one ends.
                var shift = 0;
                foreach (var band in bands)
                {
                    band.Top = shift;
                    var height2 = StiRectangleHelper.Round(band.IsFixed ? StiScaleUI.YYI(band.OriginalHeight) : band.OriginalHeight * scaleY);
                    band.Bottom = band.Top + height2;

                    shift += height2;
                }

                foreach (var element in elements)
                {
                    var component = element as StiComponent;

                    // Elements with an empty client rectangle still get a control, kept hidden, so
                    // the element-to-control map stays complete.
                    if (component.ClientRectangle.IsEmpty)
                    {
                        var elementRenderControlEmpty = RenderElement(element);

                        elementRenderControlEmpty.Visible = false;

                        continue;
                    }

                    // Left and right edges are scaled and rounded separately, so elements that
                    // share an edge in the dashboard still share it on screen.
                    var left = StiRectangleHelper.Round(rects[element].Left * scaleX) + leftOffset;
                    var right = StiRectangleHelper.Round(rects[element].Right * scaleX) + leftOffset;

                    // Vertical edges come from the restacked bands whose original edges match the
                    // element's rectangle, because those bands were cut at exactly these edges.
                    var top = bands.FirstOrDefault(b => b.OriginalTop == rects[element].Top).Top + topOffset;
                    var bottom = bands.FirstOrDefault(b => b.OriginalBottom == rects[element].Bottom).Bottom + topOffset;

                    var marginElement = element as IStiMargin;
                    // Element margins shrink the box inward, scaled by the UI factors.
                    if (marginElement?.Margin != null)
                    {
                        left += (int)(marginElement.Margin.Left * StiScaleUI.X);
                        right -= (int)(marginElement.Margin.Right * StiScaleUI.X);
                        top += (int)(marginElement.Margin.Top * StiScaleUI.Y);
                        bottom -= (int)(marginElement.Margin.Bottom * StiScaleUI.Y);
                    }

                    var elementRenderControl = RenderElement(element);
                    if (elementRenderControl.Dock != DockStyle.Fill)
                    {
                        // Elements nested in a panel are positioned relative to the panel's
                        // control, so the panel's offset is subtracted from all four edges.
                        if (!(component.Parent is StiPage))
                        {
                            var panel = this.ElementToControl[component.Parent] as Control;
                            if (panel != null)
                            {
                                left -= panel.Left;
                                right -= panel.Left;
                                top -= panel.Top;
                                bottom -= panel.Top;
                            }
                        }

                        elementRenderControl.SetBounds(left, top, right - left, bottom - top);
                    }

                    elementRenderControl.Visible = true;
                }

                this.SetActionButtonToolTips();
            }
            finally 
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Pulls elements of the current dashboard back inside its bounds; this changes the
        /// elements themselves, not only their controls.
        /// </summary>
        private void CorrectElementLocations()
        {
            var elements = StiDashboardViewerHelper.GetElementList(this.Dashboard, false);

            foreach (var element in elements)
            {
                var comp = (StiComponent)element;

                if (comp.Page == this.Dashboard)
                {
                    // Correct right/bottom
                    if (comp.Right > this.Dashboard.Width)
                    {
                        // Right overflow trims the width, while bottom overflow moves the element
                        // up and keeps its height.
                        comp.Width -= comp.Right - this.Dashboard.Width;
                    }

                    if (comp.Bottom > this.Dashboard.Height)
                    {
                        comp.Top = this.Dashboard.Height - comp.Height;
                    }

                    // Correct left/top
                    if (comp.Left < 0)
                    {
                        comp.Left = 0;

                        if (comp.Width > this.Dashboard.Width)
                            comp.Width = this.Dashboard.Width;
                    }

                    // For a negative top, the element either is capped to the dashboard height or
                    // loses the part above 0: top -20 with height 100 becomes height 80 at top 0.
                    if (comp.Top < 0)
                    {
                        if (comp.Height > this.Dashboard.Height)
                        {
                            comp.Height = this.Dashboard.Height;
                        }
                        else
                        {
                            comp.Height += comp.Top;

                            // A panel moved down by its negative top shifts its children up by the
                            // same amount (Top += -20 in the example) so they keep their place on
                            // the page.
                            var panel = comp as StiPanelElement;
                            if (panel != null)
                            {
                                foreach (var child in panel.GetComponents())
                                {
                                    var childElement = child as StiElement;
                                    if (childElement != null)
                                        childElement.Top += comp.Top;
                                }
                            }
                        }
                        comp.Top = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Picks mobile or desktop layout for dashboards that have a mobile surface, based on the
        /// control width.
        /// </summary>
        private void AdoptDashboardViewMode()
        {
            if (!this.Dashboard.IsMobileSurfacePresent) return;

            var deviceWidth = this.Dashboard.DeviceWidth;
            // A device width of 0 or less falls back to 480 units.
            if (deviceWidth <= 0) deviceWidth = 480;

		    // Mobile applies when the control is at most the UI-scaled device width: factor 1.5
		    // and 480 units give a 720 px threshold, so a 700 px control gets the mobile layout.
		    var surfaceViewMode = this.Width <= StiScaleUI.I(deviceWidth) ? StiSurfaceViewMode.Mobile : StiSurfaceViewMode.Desktop;
            var dashboardViewMode = surfaceViewMode == StiSurfaceViewMode.Desktop ? StiDashboardViewMode.Desktop : StiDashboardViewMode.Mobile;

            // When the mode is about to change, existing controls and the dashboard has panel
            // elements, the element controls are dropped so the next layout rebuilds them.
            if (this.Dashboard.DashboardViewMode != dashboardViewMode && this.ElementToControl.Count > 0)
            {
                var dashboardPanels = this.dashboard.GetElements().Any(e => e is IStiPanel);
                if (dashboardPanels)
                    this.CleanUp(false, false);
            }

            this.Dashboard.SwitchSurfaceViewMode(surfaceViewMode);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Immediate layout and data load, unlike the Dashboard setter's timer-deferred data load.
        /// </summary>
        internal void RefreshViewer()
        {
            this.RenderView();
            this.RenderData();
        }

        /// <summary>
        /// Opens page as an extra tab backed by its own copy of the report, sharing the source's
        /// cache and variable collections so values and cached data match.
        /// </summary>
        internal void NewTab(StiPage page, string value, List<DictionaryEntry> parameters)
        {
            //Clone report 
            var cloneReport = StiReportCopier.Copy(this.report);
            // Only RefreshViewer is hooked on the copy, and a fresh key keeps it apart from the
            // source report.
            cloneReport.RefreshViewer += this.Viewer_RefreshViewer;
            cloneReport.Key = StiKeyHelper.GenerateKey();

            StiAppVariableHelper.MakeTheSameCache(report, cloneReport);

            cloneReport.Dictionary.Variables = this.report.Dictionary.Variables;
            cloneReport.Variables = this.report.Variables;
            cloneReport.ModifiedVariables = this.report.ModifiedVariables;

            //Disable all pages except for current
            cloneReport.Pages.ToList().Where(p => p.Guid != page.Guid).ToList().ForEach(p => p.Enabled = false);

            // Title and reportalias keys are matched case-insensitively; a missing entry yields a
            // default DictionaryEntry whose null Value falls through to the next choice, and
            // finally to value.
            var titleItem = parameters.FirstOrDefault(p => p.Key?.ToString().ToLowerInvariant() == "title");
            var aliasItem = parameters.FirstOrDefault(p => p.Key?.ToString().ToLowerInvariant() == "reportalias");

            //Enable current page in cloned report
            var nestedPage = cloneReport.Pages.ToList().FirstOrDefault(p => p.Guid == page.Guid);
            nestedPage.Enabled = true;

            if (titleItem.Value != null)
                nestedPage.Alias = titleItem.Value?.ToString();
            else if (aliasItem.Value != null)
                nestedPage.Alias = aliasItem.Value?.ToString();
            else
                nestedPage.Alias = value;

            //Set parameters
            parameters?.ForEach(p => cloneReport[p.Key?.ToString()] = p.Value);

            //Render cloned report only this page
            var previousSkipValue = nestedPage.Skip;

            // Skip is forced off during BeginRender so the page renders even when marked to skip,
            // then restored after rendering; dashboard pages are not pre-rendered here.
            cloneReport.BeginRender += (a, b) => nestedPage.Skip = false;

            if (nestedPage.IsPage)
                cloneReport.Render(false);

            nestedPage.Skip = previousSkipValue;

            this.ReportsCache[nestedPage.Guid] = cloneReport;
            this.nestedPages.Add(nestedPage);

            this.CreateTabButtons();
            this.SelectLastPage();

            // A new Tag key gives the opened page its own entry for IsFirstRendering, which
            // prefers Tag.Value over GetKey().
            nestedPage.Tag.Value = StiKeyHelper.GenerateKey();
        }

        /// <summary>
        /// Render data first time
        /// </summary>
        private void RenderDataFirstTime()
        {
            // Only queryable element controls of the current dashboard with data not entered
            // manually take part in the first data load.
            var connectElementControls = StiDashboardViewerHelper.GetElementControlList(this)
                .Where(c => c.IsQuerable && c.Element?.Page == this.Dashboard && !c.IsManuallyEnteredData)
                .ToList();

            connectElementControls.Where(c => c.IsDefined).ToList().ForEach(c =>
            {
                // Filter controls show progress only before their first initialization; other
                // defined controls always show it, and undefined controls show the no-result state
                // instead.
                if (c is StiFilterElementControl filterControl && !filterControl.IsFirstInitialized || !(c is StiFilterElementControl))
                    c.ShowProgress();
            });

            connectElementControls.Where(c => !c.IsDefined).ToList().ForEach(c => c.IsShowNoResult = true);

            var filterElements = StiDashboardViewerHelper.GetFilterElementList(this.Dashboard);
            if (filterElements.Any())
            {
                // Default filters are applied on a background worker; its completion handler
                // refreshes all statuses and clears the first-render flag for whichever dashboard
                // is current when it finishes, and any exception there is swallowed.
                var worker = new BackgroundWorker();
                worker.DoWork += (a, b) => filterElements.ForEach(f => f.ApplyDefaultFilters());
                worker.RunWorkerCompleted += (a, b) =>
                {
                    try
                    {
                        worker.Dispose();
                        this.RefreshStatusAllElements(false);
                        this.IsFirstRendering = false;
                    }
                    catch
                    {
                    }
                };

                worker.RunWorkerAsync();
            }
            else
            {
                this.RefreshStatusAllElements(false);
                this.IsFirstRendering = false;
            }
        }

        /// <summary>
        /// Returns the cached control for element, or builds one through its GDI visualizer and
        /// caches it; a null return means the element type has no GDI visualizer.
        /// </summary>
        private Control RenderElement(IStiElement element)
        {
            var elementRenderControl = this.ElementToControl[element] as Control;
            if (elementRenderControl != null)  return elementRenderControl;

            var gdiVisualizer = StiVisualizer.GetVisualizer(element.GetType(), StiGuiMode.Gdi) as StiGdiVisualizer;
            if (gdiVisualizer == null) return null;

            var control = gdiVisualizer.Render(element);
            var currentShowActionButtons = control is StiElementControl && ((StiElementControl)control).ShowActionButtons;

            // Button and panel elements are used as is; every other element is wrapped in a holder
            // control that carries the action buttons.
            elementRenderControl = element is IStiButtonElement || element is StiPanelElement 
                ? control 
                : new StiHolderElementControl(element, control, currentShowActionButtons);

            // The map entry is made before AddChild because child elements find their parent's
            // control in this map; a child rendered before its parent is created but never added
            // to a parent.
            this.ElementToControl[element] = elementRenderControl;

            this.AddChild(element, elementRenderControl);
            StiActionButtonsHelper.AttachEvents(elementRenderControl, element, this.menuActions);

            return elementRenderControl;
        }

        /// <summary>
        /// Top-level elements go into the viewer's controls, children of an enabled parent into the
        /// parent's control; children of a disabled parent are not added anywhere.
        /// </summary>
        private void AddChild(IStiElement element, Control control)
        {
            var component = element as StiComponent;
            ControlCollection controls = null;
            if (component.Parent is StiPage)
            {
                controls = StiDashboardViewerHelper.GetViewerControls(this);
            }
            else if (component.Parent.IsEnabled)
            {
                var parentElementRenderControl = this.ElementToControl[component.Parent] as Control;
                if (parentElementRenderControl == null) return;

                controls = parentElementRenderControl.Controls;
            }

            if (controls != null)
            {
                controls.Add(control);
                // Index 0 puts the newest control at the front of the z-order, so later elements
                // draw over earlier ones.
                controls.SetChildIndex(control, 0);
            }
        }

        private void RefreshStatusAllElements(bool checkProgressStatus)
        {
            // Status refresh touches controls, so calls from the filter worker thread are
            // marshaled to the UI thread first.
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(delegate { StiDashboardViewerHelper.GetElementControlList(this).ForEach(c => c.RefreshStatus(checkProgressStatus)); }));
                return;
            }

            StiDashboardViewerHelper.GetElementControlList(this).ForEach(c => c.RefreshStatus(checkProgressStatus));
        }

        /// <summary>
        /// Refresh the report in the viewer
        /// </summary>
        private void RunRenderData()
        {
            if (this.timerRenderReport == null)
            {
                this.timerRenderReport = new System.Windows.Forms.Timer();
                this.timerRenderReport.Tick += (a, b) =>
                {
                    this.timerRenderReport.Stop();

                    this.RenderData();
                    this.CheckSetRefreshReportTimer();
                };
            }
            else
            {
                // A pending auto-refresh is stopped so it cannot fire in between; the tick re-arms
                // it after rendering.
                this.timerRefreshReport?.Stop();
            }

            this.timerRenderReport.Interval = 300;
            this.timerRenderReport.Start();
        }

        private void SetActionButtonToolTips()
        {
            // Tooltips are rebuilt from scratch each time, with colors matched to a dark or light
            // dashboard style.
            this.ToolTipActionButtons.RemoveAll();

            var isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(this.Dashboard);

            this.ToolTipActionButtons.ForeColor = isDarkStyle ? StiColor.Get("a0a0a0") : StiColor.Get("aaaaaa");
            this.ToolTipActionButtons.BackColor = isDarkStyle ? StiColor.Get("2b2b2b") : StiColor.Get("ffffff");

            var controls = StiDashboardViewerHelper.GetControlList(this.Controls.Cast<Control>());

            controls.Where(c => c is IStiActionButton).Cast<IStiActionButton>().Where(c => !string.IsNullOrWhiteSpace(c.ToolTip)).ToList()
                .ForEach(c => this.ToolTipActionButtons.SetToolTip(c as Control, c.ToolTip));

            // Tab tooltips show the full alias or name, since tab captions may be shortened by
            // GetMeasureText.
            controls.Where(c => c is StiTabButton && c.Tag is StiPage).Cast<StiTabButton>().ToList()
                .ForEach(c => { var tag = c.Tag as StiPage; this.ToolTipActionButtons.SetToolTip(c, !string.IsNullOrEmpty(tag.Alias) ? tag.Alias : tag.Name); });
        }

        /// <summary>
        /// Distinct rounded top and bottom edges of all elements plus 0 and the dashboard height,
        /// sorted ascending: the band boundaries used by RenderElements.
        /// </summary>
        private List<int> GetAllLocations(IEnumerable<IStiElement> elements, Dictionary<IStiElement, Rectangle> rects)
        {
            var locations = new List<int>();
            foreach (var element in elements) { locations.Add(StiRectangleHelper.Round(rects[element].Top)); locations.Add(StiRectangleHelper.Round(rects[element].Bottom)); }

            locations.Add(0);
            locations.Add(StiRectangleHelper.Round(this.Dashboard.Height));

            return locations.Distinct().OrderBy(y => y).ToList();
        }

        /// <summary>
        /// Select a tab with the required index.
        /// </summary>
        private void SelectedDefaultTab(int startPage)
        {
            if (this.report?.Pages != null)
            {
                if (startPage >= 0 && startPage < this.report.Pages.Count)
                {
                    var pageGuid = this.report.Pages[startPage].Guid;

                    var tabs = this.panelToolBar.Controls.GetControlsOfType<StiTabButton>();
                    foreach (var check in tabs)
                    {
                        var page = check.Tag as StiPage;
                        if (page != null && page.Guid.Equals(pageGuid))
                        {
                            this.CheckBoxButton_Click(check, EventArgs.Empty);
                            return;
                        }
                    }
                }
            }

            this.SelectedTab(-1);
        }

        /// <summary>
        /// Select a tab with the required index.
        /// </summary>
        private void SelectedTab(int startPage = -1)
        {
            var tabButtons = this.panelToolBar.Controls.GetControlsOfType<StiTabButton>();            
            
            var tabButton = startPage == -1
                ? tabButtons.FirstOrDefault()
                : startPage < tabButtons.Count()
                    ? tabButtons.ElementAt(startPage) 
                    : tabButtons.FirstOrDefault();

            this.CheckBoxButton_Click(tabButton, EventArgs.Empty);
        }

        internal bool GetMainToolbarVisibility(StiReport report)
        {
            // The toolbar shows when there is no report or bit 1 of DashboardViewerSettings is
            // set, subject to the ShowToolbar option; a value of 6 has that bit clear, so the
            // toolbar is hidden.
            if (report == null || ((int)report.DashboardViewerSettings & 1) > 0)
                return StiOptions.Viewer.Windows.ShowToolbar.GetValueOrDefault(true);

            return false;
        }

        /// <summary>
        /// Report pages flagged Skip and dashboards flagged SkipDashboard get no tab.
        /// </summary>
        private bool SkipPage(StiPage page)
        {
            if (page.IsPage && page.Skip) return true;

            var dashboard = page as StiDashboard;
            if (dashboard != null && dashboard.SkipDashboard) return true;

            return false;
        }

        public void ResetAllFiltersDashboard()
        {
            try
            {
                // IsRendering stays set while every remove-filter button is clicked and every
                // filter control is reset, so the RenderData calls these trigger return early; a
                // single RefreshDashboard follows.
                this.IsRendering = true;

                StiDashboardViewerHelper.GetAllControls(this.GetElementsPanel().Controls)
                    .Where(c => c is StiRemoveFilterActionButton)
                    .Cast<StiRemoveFilterActionButton>()
                    .ToList()
                    .ForEach(c => c.InvokeClick());

                StiDashboardViewerHelper.GetAllControls(this.GetElementsPanel().Controls)
                    .Where(c => c is StiFilterElementControl)
                    .Cast<StiFilterElementControl>()
                    .ToList()
                    .ForEach(c =>
                    {
                        c.SetDefaultSelection();
                        c.RefreshFilter();
                        c.Invalidate();
                    });

                this.IsRendering = false;


                this.RefreshDashboard();
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Raises the report's and dashboard's Refreshing events, discards the selected page's
        /// cached report and element caches, then re-renders at once; errors are shown, not thrown.
        /// </summary>
        private void RefreshDashboard()
        {
            try
            {
                this.Dashboard?.Report.InvokeRefreshing();
                this.Dashboard?.InvokeRefreshing();

                this.ReportsCache.Remove(this.selectedPage.Guid);

                StiCacheCleaner.Clean((IStiElement)this.Dashboard);

                this.RefreshViewer();
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }
        #endregion

        #region Methods.TabButtons
        /// <summary>
        /// Create tab buttons for all the pages of the report.
        /// </summary>
        private void CreateTabButtons()
        {
            // The previous tabs panel is removed and a new one built from scratch, so the checked
            // state comes only from selectedPage.
            if (this.lockCreateTabButtons) return;

            this.panelToolBar.Controls.Cast<Control>().Where(c => c is StiDashboardTabsPanel).ToList()
                .ForEach(a => this.panelToolBar.Controls.Remove(a));

            var tabsPanel = new StiDashboardTabsPanel
            {
                Dock = DockStyle.Left,
                Height = this.panelToolBar.Height
            };
            this.panelToolBar.Controls.Add(tabsPanel);

            int left = StiScaleUI.I4;
            int top = StiScaleUI.I4;
            var pages = StiReportPagesHelper.FetchAllPages(this.report)?.ToList();

            // With no regular pages, the first page returned with the second argument true is used
            // as a single tab.
            if (pages == null || !pages.Any())
            {
                var dashboard = StiReportPagesHelper.FetchAllPages(this.report, true)?.FirstOrDefault();
                if (dashboard != null)
                    pages = new List<StiPage> { dashboard };
            }

            if (pages == null) return;

            // Enabled, non-skipped report pages come first, then nested pages, in the order used
            // by the close-button handler's index mapping.
            var enabledPages = pages.Where(p => p.IsEnabled && !this.SkipPage(p)).ToList();
            enabledPages.AddRange(this.nestedPages);

            foreach (StiPage page in enabledPages)
            {
                var pageName = !string.IsNullOrEmpty(page.Alias) ? page.Alias : page.Name;
                var pageIsCheck = page.Equals(this.selectedPage);

                var tabButton = this.GetCheckBoxNoFocus(
                    pageName,
                    StiPageImageHelper.GetPageImage(page, false),
                    new Point(left, top),
                    pageIsCheck,
                    page);

                // Tabs are hidden when there is only one page, and the panel width then drops to 0
                // so the toolbar buttons start at the left edge.
                tabButton.Visible = enabledPages.Count > 1;

                tabsPanel.Controls.Add(tabButton);
                left += (tabButton.Width + StiScaleUI.I4);
            }

            tabsPanel.Width = tabsPanel.Controls.Count > 1 ? tabsPanel.Controls.Cast<Control>().Max(c => c.Right) + StiScaleUI.I8 : 0;

            // When the selected page is missing, disabled or skipped, the first tab is selected.
            if (this.selectedPage == null || this.selectedPage != null && (!this.selectedPage.IsEnabled || this.SkipPage(this.selectedPage)))
                this.SelectedTab();
        }

        internal void SelectLastPage()
        {
            var tabsPanel = this.panelToolBar.Controls.Cast<Control>().LastOrDefault(c => c is StiDashboardTabsPanel);
            if (tabsPanel == null) return;

            // Uses the last tab button in the tabs panel, which is the most recently added nested
            // page.
            if (!(tabsPanel.Controls.Cast<Control>().LastOrDefault(c => c is StiDashboardTabsPanel || c is StiTabButton) is StiTabButton button)) return;

            this.CheckBoxButton_Click(button, EventArgs.Empty);
        }

        private StiTabButton GetCheckBoxNoFocus(string text, Image image, Point location, bool isCheck, object tag)
        {
            var cb = new StiTabButton(StiControlColorCollection.GetActionColors(this.Dashboard), location);
            cb.ShowCloseButton = true;

            cb.Tag = tag;
            cb.Checked = isCheck;
            cb.Image = image;
            // Captions are shortened to about 120 scaled pixels before the button computes its
            // width.
            cb.Text = this.GetMeasureText(text, cb.Font, StiScaleUI.XXI(120));

            cb.CalculateAutoWidth();

            cb.Click += this.CheckBoxButton_Click;
            cb.CloseButtonClick += this.CheckBoxButton_CloseButtonClick;

            return cb;
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Measures ever longer prefixes and returns the first one wider than maxWidth followed by
        /// "..."; if no measured prefix exceeds it, the text is returned unchanged.
        /// </summary>
        private string GetMeasureText(string text, Font font, double maxWidth)
        {
            for (var i = 0; text.Length > i; i++)
            {
                var textPart = text.Substring(0, i);
                if (maxWidth < TextRenderer.MeasureText(textPart, font).Width)
                    return textPart + "...";
            }

            return text;
        }

        internal void RemoveFilter(IStiElement element)
        {
            // Only elements with user filters are affected; clearing them triggers a data render.
            if (!(element is IStiUserFilters filters)) return;

            filters.UserFilters = new List<StiDataFilterRule>();
            this.RenderData();
        }

        internal IStiElement GetElementFromControl(Control elementControl)
        {
            if (!(elementControl is StiHolderElementControl)) return null;
            var element = (elementControl as StiHolderElementControl).Element;

            return element;
        }

        /// <summary>
        /// Resets first-render flags and the element map, then removes element controls; with
        /// removeViewerControl false, controls implementing IStiViewerControl (the report viewer)
        /// stay.
        /// </summary>
        internal void CleanUp(bool detachEvents = true, bool removeViewerControl = true)
        {
            this.isFirstRenderingDictionary.Clear();
            ElementToControl.Clear();

            if (removeViewerControl)
            {
                this.GetElementsPanel().Controls.Clear();
            }
            else
            {
                var controls = this.GetElementsPanel().Controls;
                for (var i = controls.Count - 1; i >= 0; i--)
                {
                    if (controls[i] is IStiViewerControl) continue;

                    controls.RemoveAt(i);
                }
            }

            // The owner form's KeyDown handler is removed only when detachEvents is true.
            if (this.ownerForm != null & detachEvents)
                this.ownerForm.KeyDown -= this.This_KeyDown;

            this.Controls.GetControlsOfType<StiElementControl>().ToList().ForEach(c => c.RemoveProgress());
        }

        private void HideAllElementToControl()
        {
            this.ElementToControl.Values.OfType<Control>().ToList().ForEach(c => c.Visible = false);
        }

        internal void ResetAllTabs()
        {
            this.panelToolBar.Controls.GetControlsOfType<StiTabButton>().ToList().ForEach(c => c.Checked = false);
        }

        private void SetThemeToAllTabs()
        {
            StiControlColorCollection colors;
            // Report pages and forms use theme action colors; dashboards use colors from their
            // style, with the Black style forcing a fixed light text color.
            if (this.selectedPage != null && (this.selectedPage.IsPage || this.selectedPage.IsForm))
                colors = StiControlColorCollection.GetActionColors(null, StiUX.IsDark);
            else
                colors = StiControlColorCollection.GetActionColors(this.Dashboard);

            if (StiDashboardStyleHelper.GetStyle(this.Dashboard) == StiElementStyleIdent.Black)
            {
                colors.ForeColor = StiColor.Get("e4ffff");
                colors.HotForeColor = StiColor.Get("e4ffff");
                colors.HotSelectedForeColor = StiColor.Get("e4ffff");
            }

            this.panelToolBar.Controls.GetControlsOfType<StiActionCheckBox>().ToList().ForEach(c => c.Colors = colors);
        }

        private StiPage GetCurrentShowPage()
        {
            var tabButton = this.GetSelectedTab();
            if (tabButton != null)
                return (StiPage)tabButton.Tag;

            return null;
        }

        internal CheckBox GetSelectedTab()
        {
            var tabs = this.panelToolBar.Controls.GetControlsOfType<StiTabButton>();
            var checkedButton = tabs.FirstOrDefault(c => c.Checked);

            return checkedButton;
        }

        /// <summary>
        /// Shows the selected report page in the shared report viewer, rendering and caching a
        /// report for it when none is cached.
        /// </summary>
        private void ShowReportPages()
        {
            this.panelElements.Dock = DockStyle.Fill;

            if (this.reportViewer == null)
            {
                var viewer = this.GetViewerControl();
                this.panelElements.Controls.Add(viewer);
            }

            // The viewer may have been removed from the panel by CleanUp, so it is added back when
            // missing.
            if (!this.panelElements.Controls.Contains(this.reportViewer))
                this.panelElements.Controls.Add(this.reportViewer);

            #region Change parameter's value
            // A passed parameters dialog is forwarded by reflection so the report viewer does not
            // ask for parameters again.
            if (this.Parameters.ParametersDialogModePassed)
            {
                var prop = this.reportViewer?.GetType()?.GetProperty("Parameters");
                if (prop?.GetValue(this.reportViewer) is IStiParametersAccessor parameters)
                    parameters.ParametersDialogModePassed = true;
            }
            #endregion

            var viewerControl = (IStiViewerControl)this.reportViewer;

            #region Create and pass new report
            if (this.ReportsCache.ContainsKey(this.selectedPage.Guid))
            {
                viewerControl.Report = this.ReportsCache[this.selectedPage.Guid] as StiReport;
            }
            else
            {
                // An already rendered source report is used directly; otherwise a copy keeps only
                // the selected page enabled, drops all dashboards, is rendered and cached under
                // the page Guid.
                if (this.report.IsRendered) 
                {
                    viewerControl.Report = this.report;
                    this.ReportsCache[this.selectedPage.Guid] = this.report;
                }
                else
                {
                    var cloneReport = StiReportCopier.Copy(this.report);

                    StiAppVariableHelper.MakeTheSameCache(report, cloneReport);

                    var cloneReportPages = cloneReport.Pages
                        .OfType<StiPage>()
                        .ToList()
                        .Where(p => p.Guid != this.selectedPage.Guid)
                        .ToList();

                    cloneReportPages.ForEach(p => p.Enabled = false);

                    var someDashboards = cloneReport.Pages.OfType<StiDashboard>().ToList();
                    someDashboards.ForEach(p => cloneReport.Pages.Remove(p));
                    
                    if (!cloneReport.IsRendered)
                        cloneReport.Render(false);

                    viewerControl.Report = cloneReport;

                    this.ReportsCache[this.selectedPage.Guid] = cloneReport;
                }
            }
            #endregion

            this.reportViewer.Visible = true;
        }

        /// <summary>
        /// Adds report as a new tab using a copy of sourcePage with a new Guid, so it does not
        /// clash with the original's cache entry or tab.
        /// </summary>
        public void AddReportToTabs(StiPage sourcePage, StiReport report)
        {
            sourcePage = sourcePage.Clone() as StiPage;
            sourcePage.NewGuid();
            
            // The tab caption comes from a non-blank Title variable, else ReportAlias, else
            // ReportName, else the copied page's own alias.
            if (report.Variables != null && !string.IsNullOrWhiteSpace(report.Variables["Title"] as string))
                sourcePage.Alias = report.Variables["Title"] as string;
            else if (!string.IsNullOrWhiteSpace(report.ReportAlias))
                sourcePage.Alias = report.ReportAlias;
            else if (!string.IsNullOrWhiteSpace(report.ReportName))
                sourcePage.Alias = report.ReportName;

            this.nestedPages.Add(sourcePage);
            this.ReportsCache[sourcePage.Guid] = report;

            this.CreateTabButtons();
            this.SelectLastPage();
        }

        private void HideReportPages()
        {
            if (this.reportViewer == null) return;

            this.reportViewer.Visible = false;
        }

        /// <summary>
        /// Loads the report viewer type by its full assembly name and throws when it is not
        /// available, then sets optional properties by reflection only where they exist.
        /// </summary>
        private UserControl GetViewerControl()
        {
            if (this.reportViewer == null)
            {
                var viewerType = Type.GetType("Stimulsoft.Report.Viewer.StiViewerControl, Stimulsoft.Report.Win, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a");
                if (viewerType == null)
                    throw new Exception("Assembly 'Stimulsoft.Report.Win' is not found");

                this.reportViewer = StiActivator.CreateObject(viewerType, new object[] { null }) as UserControl;
                this.reportViewer?.GetType()?.GetProperty("ExternalOpenDialog")?.SetValue(this.reportViewer, new StiOpenDialog(this));
                this.reportViewer.Dock = DockStyle.Fill;

                this.reportViewer.GetType().GetProperty("HideDisabledPagesBeforeExport")?.SetValue(this.reportViewer, true);
                this.reportViewer.GetType().GetProperty("ReportTabHelper")?.SetValue(this.reportViewer, new StiDashboardReportTabHelper(this));
            }

            return this.reportViewer;
        }

        #endregion

        #region Handlers
        private void This_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Only the first dropped file is opened.
        /// </summary>
        private void This_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data != null)
            {
                var files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files?.Length > 0)
                    new StiOpenDialog(this).Run(false, files[0], true);
            }
        }

        /// <summary>
        /// Scrolls the dashboard with the wheel when the vertical bar is visible, except while the
        /// cursor is over a region map or a 3D pie chart.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (!this.VScrollBar.Visible) return;

            var pos = this.panelElements.PointToClient(Cursor.Position);
            var control = this.panelElements.Controls.Cast<Control>().FirstOrDefault(c => c.Bounds.Contains(pos)) as StiHolderElementControl;
            var chartControl = control?.Child as StiChartElementControl;

            if (!(control?.Child is Elements.RegionMap.StiRegionMapElementControl) && (chartControl == null || !chartControl.IsPie3D))
            {
                // The value is clamped to 0 and to Maximum minus LargeChange: at 350 with maximum
                // 1000, page 600 and delta -120, 470 becomes 400.
                var value = this.VScrollBar.Value - e.Delta;

                if (value < 0)
                    value = 0;

                if (value + this.VScrollBar.LargeChange > this.VScrollBar.Maximum)
                    value = this.VScrollBar.Maximum - this.VScrollBar.LargeChange;

                this.VScrollBar.Value = value;
            }
        }

        /// <summary>
        /// Stops all timers and removes the static theme handler and the toolbar size handler so
        /// nothing calls into the disposed control.
        /// </summary>
        private void This_Disposed(object sender, EventArgs e)
        {
            this.Disposed -= this.This_Disposed;
            
            this.StopRefreshReportTimer();
            this.StopScrollReportTimer();
            this.StopDelayedWatermarkTimer();

            StiUXTheme.ViewerIconSetChanged -= this.Theme_ViewerIconSetChanged;

            this.panelToolBar.SizeChanged -= this.PanelToolBar_SizeChanged;
        }

        /// <summary>
        /// Escape on the owner form closes element full screen; the form sees keys aimed at its
        /// children only when its KeyPreview is true.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.ElementFullScreen.Close();
        }

        private void This_Load(object sender, EventArgs e)
        {
            #region Check force key usage
            // The licensed user name is normalized (0 to o, 1 to l, lower case) and checked
            // against an encrypted value; a match clears the license key.
            var userName = StiLicense.LicenseKey?.UserName?.Replace('0', 'o').Replace('1', 'l')?.ToLowerInvariant();
            if (userName?.Contains(StiEncryption.Decrypt("ug8bu0AIVknh", "Stimulsoft")) == true)
            {
                StiLicense.SetNewLicenseKey(null, false);
            }
            #endregion

            #region Checking (validate) binary signatures of HarmonyX, MonoMod, Detours, etc.
            // Any patch or wrong-key check that returns true clears the license key.
            if (StiLicenseConductor.ValidateHarmonyPatches())
            {
                StiLicense.SetNewLicenseKey(null, false);
            }

            if (StiLicenseConductor.ValidateMonoModPatches())
            {
                StiLicense.SetNewLicenseKey(null, false);
            }

            if (StiLicenseConductor.ValidateDetourPatches())
            {
                StiLicense.SetNewLicenseKey(null, false);
            }

            if (StiLicenseConductor.ValidateWrongLicenseKey())
            {
                StiLicense.SetNewLicenseKey(null, false);
            }
            #endregion

            // The handler is removed so these checks and timers run on the first Load only.
            this.Load -= this.This_Load;

            this.StartTrialTimer();
            this.StartWebViewInstallTimer();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // The KeyDown handler is attached once, to the first form found after a parent change.
            if (this.ownerForm == null)
            {
                this.ownerForm = this.FindForm();
                if (this.ownerForm != null)
                    this.ownerForm.KeyDown += this.This_KeyDown;
            }
        }

        /// <summary>
        /// While painting is blocked the back color is cleared and the existing bitmap drawn
        /// unscaled at the origin; without a background image only the opaque back color is
        /// painted.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.BackgroundImage != null)
            {
                if (this.blockPaintingWatermark)
                {
                    e.Graphics.Clear(StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, true).RemoveAlpha());
                    e.Graphics.DrawImageUnscaled(this.BackgroundImage, 0, 0);
                }
                else
                {   
                    base.OnPaintBackground(e);
                }
            }
            else
            {
                e.Graphics.Clear(StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, true).RemoveAlpha());
            }
        }

        /// <summary>
        /// Each resize restarts the delayed watermark timer so the bitmap is rebuilt once, 300 ms
        /// after resizing stops.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.StartDelayedWatermarkTimer();
        }

        private void Theme_ViewerIconSetChanged(object sender, EventArgs e)
        {
            this.DoScalingIcons();
        }

        /// <summary>
        /// Report-triggered refreshes may come from another thread and are marshaled to the UI
        /// thread before tabs and the dashboard are rebuilt.
        /// </summary>
        private void Viewer_RefreshViewer(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    this.CreateTabButtons();
                    this.RefreshDashboard();

                    this.panelElements.Invalidate();
                }));
                return;
            }
            
            this.CreateTabButtons();
            this.RefreshDashboard();

            this.panelElements.Invalidate();
        }

        private void Viewer_RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(() => this.Viewer_RefreshControlInternal(sender, e)));
                return;
            }

            this.Viewer_RefreshControlInternal(sender, e);
        }

        private void Viewer_RefreshControlInternal(object sender, StiReportControlUpdateEventArgs e)
        {
            var elementAsIStiElement = sender as IStiElement;

            // A Style change on the dashboard repaints and recolors every refreshable control, the
            // dialogs and the toolbar.
            if (sender == this.Dashboard)
            {
                if (e.PropertyName == "Style")
                {
                    this.Invalidate();
                    StiDashboardViewerHelper.GetRefreshControlList(this).ForEach(c => c.RefreshControl(c.Element, e));

                    this.ApplyStyleColorsToDialogs();
                    this.CheckUiState();
                }
            }
            else
            {
                switch (e.PropertyName)
                {
                    // Filter, sort and series-color changes need new data, so RenderData runs.
                    case "DataFilters":
                    case "UserFilters":
                    case "UserSorts":
                    case "SeriesColors":
                        this.RenderData();
                        break;

                    // Margin changes re-lay out the elements, and a visible shadow triggers a
                    // repaint so the shadow is redrawn.
                    case "Margin":
                        this.RenderView();

                        var prop = elementAsIStiElement as IStiSimpleShadow;
                        if (prop?.Shadow != null && prop.Shadow.Visible)
                            this.Invalidate();

                        break;

                    case "CornerRadius":
                        var prop2 = elementAsIStiElement as IStiSimpleShadow;
                        if (prop2?.Shadow != null && prop2.Shadow.Visible)
                            this.Invalidate();

                        break;

                    case "Shadow":
                        this.Invalidate();
                        break;

                    // Enabled toggles the element control's visibility without a new layout.
                    case "Enabled":
                        var control = StiDashboardViewerHelper.GetControlByElement(this, elementAsIStiElement);
                        if (control != null)
                            control.Visible = (sender as StiElement).Enabled;
                        break;
                }
                
                // After the case handling, refresh-aware controls of the element receive the
                // change.
                StiDashboardViewerHelper.GetRefreshControlList(this, elementAsIStiElement).ForEach(c => c.RefreshControl(sender, e));
            }
        }

        /// <summary>
        /// Reloads the report after its designer closes with DialogResult.Yes; designers for
        /// reports with a different Key are ignored.
        /// </summary>
        private void GlobalEvents_ClosedDesigner(object sender, EventArgs e)
        {
            var designer = sender as IStiDesignerBase;
            if (designer.Report.Key != this.Report.Key) return;

            var form = (designer as Control)?.FindForm();
            if (form == null || form.DialogResult != DialogResult.Yes) return;
            
            var report = this.Report;
            report.LoadFromString(designer.Report.SaveToString());
            // The report object is the same after loading, so it is set to null and back to force
            // the Report setter to run fully.
            this.Report = null;
            this.Report = report;

            this.ReportsCache.Clear();

            StiCacheCleaner.Clean((IStiElement)this.Dashboard);

            this.RefreshViewer();
        }

        /// <summary>
        /// Handles holder size changes: full-screen views close and elements are re-laid out, and
        /// data reloads only when the layout switched between mobile and desktop.
        /// </summary>
        private void PanelElements_SizeChanged(object sender, EventArgs e)
        {
            if (this.lockFullScreeClosing) return;

            this.StartDelayedWatermarkTimer();

            this.ViewerFullScreen.Close();
            this.ElementFullScreen.Close();

            var previousDashboardViewMode = this.Dashboard?.DashboardViewMode;

            try
            {
                this.RenderView();

                if (previousDashboardViewMode != this.Dashboard?.DashboardViewMode)
                    this.RunRenderData();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        #endregion

        #region Handlers.Buttons
        /// <summary>
        /// Switches tabs; the lock blocks re-entry from the selection calls below, and the
        /// background image is removed during the switch and restored in finally, also on the early
        /// return for an already checked tab.
        /// </summary>
        private void CheckBoxButton_Click(object sender, EventArgs e)
        {
            if (this.lockCreateTabButtons) return;

            this.lockCreateTabButtons = true;
            this.blockPaintingWatermark = true;

            var background = this.BackgroundImage;

            try
            {
                this.SuspendLayout();
                this.BackgroundImage = null;
                
                if (!(sender is CheckBox tabButton) || tabButton.Checked) return;

                this.ResetAllTabs();

                GC.Collect();

                tabButton.Checked = true;

                this.HideAllElementToControl();

                if (tabButton.Tag is StiPage page)
                {
                    if (page.IsDashboard)
                    {
                        // For dashboards the report viewer is hidden before Dashboard is set, and
                        // selectedPage still holds the previous page during that setter.
                        this.HideReportPages();
                        this.Dashboard = page as StiDashboard;
                    }

                    this.selectedPage = page;

                    // For report pages selectedPage is already the new page, so setting Dashboard
                    // to null passes the setter's check and stops the dashboard timers.
                    if (!page.IsDashboard)
                    {
                        this.ShowReportPages();

                        this.Dashboard = null;
                        this.FindForm()?.Invalidate();
                        this.Invalidate();
                    }
                }

                this.StartDelayedWatermarkTimer();
                this.CheckUiState();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                this.BackgroundImage = background;

                this.ResumeLayout();

                this.blockPaintingWatermark = false;
                this.lockCreateTabButtons = false;
            }
        }

        private void PanelToolBar_SizeChanged(object sender, EventArgs e)
        {
            this.RefreshViewerButtons(this.report);
        }

        /// <summary>
        /// Closing a tab disables the matching report page or removes the nested page, using the
        /// CreateTabButtons order: report pages first, then nested pages.
        /// </summary>
        private void CheckBoxButton_CloseButtonClick(object sender, EventArgs e)
        {
            var element = sender as StiTabButton;
            if (element == null) return;

            var tabButtons = this.panelToolBar.Controls.GetControlsOfType<StiTabButton>().ToList();
            int index = tabButtons.IndexOf(element);

            var pages = StiReportPagesHelper.FetchAllPages(this.report, false)?.Where(d => d.Enabled && !this.SkipPage(d))?.ToList();
            if (pages == null) return;

            if (index < pages.Count)
                pages[index].Enabled = false;
            else if (index < (pages.Count + this.nestedPages.Count))
                this.nestedPages.RemoveAt(index - pages.Count);

            // The index is clamped with counts taken before the close: 3 pages and 2 nested,
            // closing index 4 removes the second nested page and selects min(4, 3) = 3.
            index = Math.Min(index, pages.Count + this.nestedPages.Count - 1);
            index = Math.Max(index, 0);

            this.CreateTabButtons();
            this.SelectedTab(index);
        }

        /// <summary>
        /// With OwnerDraw set in InitializeComponent, the standard draw calls paint the tooltip
        /// with the BackColor and ForeColor set in SetActionButtonToolTips.
        /// </summary>
        private void ToolTipActionButtons_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            e.DrawText();
        }
        #endregion

        #region Handlers.Timers

        private void TimerRefreshScrollView_Tick(object sender, EventArgs e)
        {
            this.timerRefreshScrollView.Stop();
            StiDashboardViewerHelper.GetSeriesControlList(this).ForEach(c => c.RefreshScrollView());
        }

        /// <summary>
        /// The timer is disposed at the start and re-armed in finally, so a failing refresh still
        /// schedules the next one.
        /// </summary>
        private void TimerRefreshReport_Tick(object sender, EventArgs e)
        {
            try
            {
                this.StopRefreshReportTimer();

                this.Dashboard?.Report.InvokeRefreshing();
                this.Dashboard?.InvokeRefreshing();

                this.ReportsCache.Clear();

                StiCacheCleaner.Clean((IStiElement)this.Dashboard);

                // Full refreshing mode also drops every element control and the report viewer so
                // all are rebuilt.
                if (StiOptions.Viewer.DashboardViewerRefreshing == StiViewerRefreshingMode.Full) 
                    this.CleanUp(false);

                this.RefreshViewer();
            }
            finally
            {
                this.CheckSetRefreshReportTimer();
            }
        }

        /// <summary>
        /// Rotates to the next tab and wraps to the first: with 3 tabs and the third checked, index
        /// 3 becomes 0; with no checked tab nothing changes, and the timer is re-armed either way.
        /// </summary>
        private void TimerScrollReport_Tick(object sender, EventArgs e)
        {
            try
            {
                this.StopScrollReportTimer();

                var tabs = this.panelToolBar.Controls.GetControlsOfType<StiTabButton>().ToList();
                var check = tabs.FirstOrDefault(t => t.Checked);

                var index = tabs.IndexOf(check);
                if (index == -1) return;

                index++;
                if (index >= tabs.Count)
                    index = 0;

                if (index < tabs.Count)
                    this.CheckBoxButton_Click(tabs[index], EventArgs.Empty);
            }
            finally
            {
                this.CheckSetScrollReportTimer();
            }
        }

        /// <summary>
        /// Unblocks watermark painting and rebuilds the bitmap once resizing or switching has
        /// settled.
        /// </summary>
        private void TimerDelayedWatermark_Tick(object sender, EventArgs e)
        {
            this.timerDelayedWatermark.Stop();
            this.blockPaintingWatermark = false;
            this.CreateWatermarkImage();
        }

        #endregion

        /// <summary>
        /// RefreshTime is in seconds; 0 or less leaves auto-refresh off.
        /// </summary>
        private void CheckSetRefreshReportTimer()
        {
            if (this.dashboard?.Report != null && this.dashboard.Report.RefreshTime > 0)
                this.StartRefreshReportTimer(this.dashboard.Report.RefreshTime);
        }

        private void StartRefreshReportTimer(int timeout)
        {
            if (this.timerRefreshReport == null)
            {
                this.timerRefreshReport = new System.Windows.Forms.Timer();
                this.timerRefreshReport.Tick += this.TimerRefreshReport_Tick;
            }
            else
            {
                this.timerRefreshReport?.Stop();
            }

            // Seconds become timer milliseconds, so 30 gives a 30000 ms interval.
            this.timerRefreshReport.Interval = timeout * 1000;
            this.timerRefreshReport.Start();
        }

        /// <summary>
        /// The timer is disposed and nulled, so the next start creates a new one and attaches the
        /// tick handler again.
        /// </summary>
        private void StopRefreshReportTimer()
        {
            if (this.timerRefreshReport != null)
            {
                this.timerRefreshReport.Stop();
                this.timerRefreshReport.Tick -= this.TimerRefreshReport_Tick;
                this.timerRefreshReport.Dispose();
                this.timerRefreshReport = null;
            }
        }

        private void CheckSetScrollReportTimer()
        {
            if (this.scrollTime > 0)
                this.StartScrollReportTimer(this.scrollTime);
        }

        private void StartScrollReportTimer(int timeout)
        {
            if (this.timerScrollReport == null)
            {
                this.timerScrollReport = new System.Windows.Forms.Timer();
                this.timerScrollReport.Tick += this.TimerScrollReport_Tick;
            }
            else
            {
                this.timerScrollReport?.Stop();
            }

            this.timerScrollReport.Interval = timeout * 1000;
            this.timerScrollReport.Start();
        }

        private void StopScrollReportTimer()
        {
            if (this.timerScrollReport != null)
            {
                this.timerScrollReport.Stop();
                this.timerScrollReport.Tick -= this.TimerScrollReport_Tick;
                this.timerScrollReport.Dispose();
                this.timerScrollReport = null;
            }
        }

        private void StartDelayedWatermarkTimer()
        {
            if (this.timerDelayedWatermark == null)
            {
                this.timerDelayedWatermark = new System.Windows.Forms.Timer { Interval = 300 };
                this.timerDelayedWatermark.Tick += this.TimerDelayedWatermark_Tick;
            }
            else
            {
                this.timerDelayedWatermark?.Stop();
            }

            // Painting is blocked until the 300 ms tick, so resizes in that window reuse the
            // current bitmap instead of rebuilding it.
            this.blockPaintingWatermark = true;
            this.timerDelayedWatermark.Start();
        }

        private void StopDelayedWatermarkTimer()
        {
            if (this.timerDelayedWatermark != null)
            {
                this.timerDelayedWatermark.Stop();
                this.timerDelayedWatermark.Tick -= this.TimerDelayedWatermark_Tick;
                this.timerDelayedWatermark.Dispose();
                this.timerDelayedWatermark = null;
            }
        }

        #region Handlers.FullScreenFoms

        /// <summary>
        /// Escape in a full-screen form closes the viewer full screen and is marked handled.
        /// </summary>
        internal void FullScreenForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.ViewerFullScreen.Close();
            }
        }

        #endregion

        #region Handlers.Starters

        /// <summary>
        /// One-shot check 3 seconds after load; the tick stops its own timer.
        /// </summary>
        private void StartTrialTimer()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 3000 };
            timer.Tick += this.TrialTimer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Asks about installing the web view runtime only when the dashboard contains an
        /// IDorlaRelContentElement and the installer reports it as missing.
        /// </summary>
        private void StartWebViewInstallTimer()
        {
            if (this.Dashboard == null) 
                return;

            if (!this.Dashboard.GetComponents().ToList().Any(c => c is IDorlaRelContentElement)) 
                return;

            if (DorlaRelView2Installer.IsInstalled) 
                return;

            var timer = new System.Windows.Forms.Timer { Interval = 2000 };
            timer.Tick += this.TrialWebView_Tick;
            timer.Start();
        }

        private void TrialTimer_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Stop();

            // No dialog while the designer app runs, with a license key, in design mode, or within
            // 60 days after StiVersion.Created; beyond that the trial form shows the day count.
            if (Stimulsoft.Base.Design.StiDesignerAppStatus.IsRunning) return;

            var key = StiLicenseKey.Get(StiLicense.Key);
            if (key != null) return;

            if (DesignMode) return;

            var diff = DateTime.Now - StiVersion.Created;
            var days = diff.Days;
            if (days <= 60) return;

            using (var form = new StiUsingTrialVersionForm(days))
                form.ShowDialog();
        }

        private void TrialWebView_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Stop();

            // After the install prompt, every web content control is refreshed so it can attach
            // its child.
            DorlaRelView2Installer.AskToInstall(this.FindForm());

            StiDashboardViewerHelper.GetAllControls(this.Controls).Where(c => c is Elements.WebContent.DorlaRelContentElementControl)
                .Cast<Elements.WebContent.DorlaRelContentElementControl>().ToList()
                .ForEach(c => c.RefreshChild(null));
        }

        #endregion

        #region ScrollBars
        /// <summary>
        /// Scroll values move panelElements by the negative offset inside panelHolder.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.panelElements.Top = -this.VScrollBar.Value;
        }

        private void HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.panelElements.Left = -this.HScrollBar.Value;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Designer components are disposed before the base class; afterwards element controls,
        /// caches and the designer-closed subscription are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.components?.Dispose();

            base.Dispose(disposing);

            if (disposing)
            {
                this.CleanUp();

                StiCacheCleaner.Clean(this.Dashboard?.GetDictionary());

                StiOptions.Engine.GlobalEvents.ClosedDesigner -= this.GlobalEvents_ClosedDesigner;

                this.menuActions.Dispose();

                GC.Collect();
            }
        }
        #endregion

        #region Designer Generated Region
        /// <summary>
        /// Builds the layout: panelHolder holds the vertical bar, panelElements and a bottom strip
        /// with the horizontal bar and corner. Docking starts from the last control added, so the
        /// toolbar is topmost, the dialogs panel under it, and panelHolder fills the rest; the
        /// holder's SizeChanged drives re-layout.
        /// </summary>
        private void InitializeComponent(){this.components=new System.ComponentModel.Container();this.timerRefreshScrollView=new System.Windows.Forms.Timer(this.components);this.panelElements=new StiElementPanel();this.panelToolBar=new Panel();this.toolTipActionButtons=new System.Windows.Forms.ToolTip(this.components);this.panelDialogs=new System.Windows.Forms.Panel();this.panelHolder=new System.Windows.Forms.Panel();this.VScrollBar=new Stimulsoft.Controls.Win.DotNetBar.ScrollBar.VScrollBarAdv();this.panelHScrollBar=new Panel();this.HScrollBar=new Stimulsoft.Controls.Win.DotNetBar.ScrollBar.HScrollBarAdv();this.panelCorner=new Panel();this.panelHolder.SuspendLayout();this.panelHScrollBar.SuspendLayout();this.SuspendLayout();this.timerRefreshScrollView.Tick+=new System.EventHandler(this.TimerRefreshScrollView_Tick);this.panelElements.DisableShadow=false;this.panelElements.Location=new System.Drawing.Point(24,27);this.panelElements.Margin=new System.Windows.Forms.Padding(4);this.panelElements.Name="panelElements";this.panelElements.Size=new System.Drawing.Size(94,94);this.panelElements.TabIndex=13;this.panelToolBar.BackColor=System.Drawing.Color.Transparent;this.panelToolBar.Dock=System.Windows.Forms.DockStyle.Top;this.panelToolBar.Location=new System.Drawing.Point(0,0);this.panelToolBar.Margin=new System.Windows.Forms.Padding(4);this.panelToolBar.Name="panelToolBar";this.panelToolBar.Size=new System.Drawing.Size(540,54);this.panelToolBar.TabIndex=14;this.toolTipActionButtons.OwnerDraw=true;this.toolTipActionButtons.Draw+=new System.Windows.Forms.DrawToolTipEventHandler(this.ToolTipActionButtons_Draw);this.panelDialogs.BackColor=System.Drawing.Color.Transparent;this.panelDialogs.Dock=System.Windows.Forms.DockStyle.Top;this.panelDialogs.Location=new System.Drawing.Point(0,54);this.panelDialogs.Margin=new System.Windows.Forms.Padding(12);this.panelDialogs.Name="panelDialogs";this.panelDialogs.Size=new System.Drawing.Size(540,54);this.panelDialogs.TabIndex=15;this.panelDialogs.Visible=false;this.panelHolder.BackColor=System.Drawing.Color.Transparent;this.panelHolder.Controls.Add(this.VScrollBar);this.panelHolder.Controls.Add(this.panelElements);this.panelHolder.Controls.Add(this.panelHScrollBar);this.panelHolder.Dock=System.Windows.Forms.DockStyle.Fill;this.panelHolder.Location=new System.Drawing.Point(0,108);this.panelHolder.Margin=new System.Windows.Forms.Padding(4);this.panelHolder.Name="panelHolder";this.panelHolder.Size=new System.Drawing.Size(540,552);this.panelHolder.TabIndex=16;this.panelHolder.SizeChanged+=new System.EventHandler(this.PanelElements_SizeChanged);this.VScrollBar.Dock=System.Windows.Forms.DockStyle.Right;this.VScrollBar.Location=new System.Drawing.Point(508,0);this.VScrollBar.Name="VScrollBar";this.VScrollBar.Size=new System.Drawing.Size(32,517);this.VScrollBar.TabIndex=14;this.VScrollBar.ValueChanged+=new System.EventHandler(this.VScrollBar_ValueChanged);this.panelHScrollBar.Controls.Add(this.HScrollBar);this.panelHScrollBar.Controls.Add(this.panelCorner);this.panelHScrollBar.Dock=System.Windows.Forms.DockStyle.Bottom;this.panelHScrollBar.Location=new System.Drawing.Point(0,517);this.panelHScrollBar.Margin=new System.Windows.Forms.Padding(2);
            this.panelHScrollBar.Name="panelHScrollBar";
            this.panelHScrollBar.Size=new System.Drawing.Size(540,35);
            this.panelHScrollBar.TabIndex=15;
            this.HScrollBar.Dock=System.Windows.Forms.DockStyle.Fill;
            this.HScrollBar.Location=new System.Drawing.Point(0,0);
            this.HScrollBar.Name="HScrollBar";
            this.HScrollBar.Size=new System.Drawing.Size(508,32);
            this.HScrollBar.TabIndex=16;
            this.HScrollBar.ValueChanged+=new System.EventHandler(this.HScrollBar_ValueChanged);
            this.panelCorner.Dock=System.Windows.Forms.DockStyle.Right;
            this.panelCorner.Location=new System.Drawing.Point(508,0);
            this.panelCorner.Margin=new System.Windows.Forms.Padding(2);
            this.panelCorner.Name="panelCorner";
            this.panelCorner.Size=new System.Drawing.Size(32,35);
            this.panelCorner.TabIndex=16;
            this.AutoScaleDimensions=new System.Drawing.SizeF(12F,25F);
            this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor=System.Drawing.Color.White;
            this.Controls.Add(this.panelHolder);
            this.Controls.Add(this.panelDialogs);
            this.Controls.Add(this.panelToolBar);
            this.Margin=new System.Windows.Forms.Padding(4);
            this.Name="StiDashboardViewerControl";
            this.Size=new System.Drawing.Size(540,660);
            this.panelHolder.ResumeLayout(false);
            this.panelHScrollBar.ResumeLayout(false);
            this.ResumeLayout(false); }
#endregion

#region Control buttons Helper
/// <summary>
/// Creates the action buttons once, then updates their colors, visibility and positions from the
/// report's settings bits and toolbar options.
/// </summary>
internal void RefreshViewerButtons(StiReport report)
        {
            this.panelToolBar.SuspendLayout();

            this.CreateMenuDashboardButton();
            this.CreateOpenFullScreenDashboardButton();
            this.CreateCloseFullScreenDashboardButton();
            this.CreateParametersDashboardButton();
            this.CreateResetAllFiltersButton();
            this.CreateEditDashboardButton();
            this.CreateOpenDashboardButton();
            this.CreateRefreshDashboardButton();

            this.panelToolBar.Visible = this.GetMainToolbarVisibility(report);

            this.buttonMenuDashboard.Visible = this.GetMenuDashboardButtonVisibility(report);
            this.buttonOpenFullScreenDashboard.Visible = this.GetOpenFullScreenDashboardButtonVisibility(report);
            this.buttonCloseFullScreenDashboard.Visible = this.GetCloseFullScreenDashboardButtonVisibility(report);
            this.buttonEditDashboard.Visible = this.GetEditDashboardButtonVisibility(report);
            this.buttonParametersDashboard.Visible = this.GetParametersDashboardButtonVisibility(report);
            this.buttonParametersDashboard.Checked = this.parametersChecked;
            this.buttonOpenDashboard.Visible = this.GetOpenDashboardButtonVisibility(report);
            this.buttonResetAllFiltersDashboard.Visible = this.GetResetAllFiltersDashboardButtonVisibility(report);
            this.buttonRefreshDashboard.Visible = this.GetRefreshDashboardButtonVisibility(report);

            //Corrention ToolBar
            var controls = this.panelToolBar.Controls.Cast<Control>().Where(c => c is IStiActionButton && c.Visible).ToList();

            if (controls.Count > 0)
            {
                var tabsPanel = this.panelToolBar.Controls.Cast<Control>().FirstOrDefault(c => c is StiDashboardTabsPanel) as StiDashboardTabsPanel;
                var tabsPanelWidth = tabsPanel != null ? tabsPanel.Width : 0;

                var align = this.GetToolBarHorAlignment();

                int position = 0;
                switch (align)
                {
                    case StiHorAlignment.Left:
                        // Left placement starts after the tabs panel; center placement centers the
                        // buttons in the remaining width: 800 px toolbar, 200 px tabs and two 30
                        // px buttons with 4 px gaps give (800 - 200 - 68) / 2 + 200 = 466.
                        position = StiScaleUI.XXI(this.dashboardHorizontallyMargin) - StiScaleUI.I1 + tabsPanelWidth;
                        break;

                    case StiHorAlignment.Center:
                        var width = controls.Sum(c => c.Width + StiScaleUI.I4);
                        position = (this.panelToolBar.Width - tabsPanelWidth - width) / 2 + tabsPanelWidth;
                        break;

                    case StiHorAlignment.Right:
                        position = this.panelToolBar.Width - StiScaleUI.XXI(this.dashboardHorizontallyMargin) - StiScaleUI.I1;
                        break;
                }

                var isRightAligned = align == StiHorAlignment.Right;

                // Buttons are sorted by TabIndex; unless reversed by the option, the left and
                // center lists are reversed and right placement runs from the right edge, so the
                // visible left-to-right order is descending TabIndex in both cases.
                controls = controls.OrderBy(c => c.TabIndex).ToList();

                if (this.IsToolBarReversed())
                    controls.Reverse();

                if (align != StiHorAlignment.Right)
                    controls.Reverse();

                controls.ForEach(c =>
                {
                    // Right-aligned buttons are anchored right so they follow the toolbar edge;
                    // centered ones need the SizeChanged handler attached below to be re-centered.
                    c.Anchor = isRightAligned ? AnchorStyles.Top | AnchorStyles.Right : AnchorStyles.Top | AnchorStyles.Left;

                    c.Top = StiScaleUI.I4;
                    c.Left = isRightAligned ? position - c.Width : position;

                    position += isRightAligned ? -(c.Width + StiScaleUI.I4) : c.Width + StiScaleUI.I4;
                });
            }

            this.panelToolBar.ResumeLayout();

            //Signed events, if centered
            if (!this.panelToolBarEventsSigned && this.GetToolBarHorAlignment() == StiHorAlignment.Center)
            {
                this.panelToolBar.SizeChanged += this.PanelToolBar_SizeChanged;
                this.panelToolBarEventsSigned = true;
            }
        }

        bool panelToolBarEventsSigned = false;

        /// <summary>
        /// Report pages use theme action colors; dashboards and the no-selection state use the
        /// dashboard's colors.
        /// </summary>
        private StiControlColorCollection GetActionColors()
        {
            if (this.selectedPage != null && this.selectedPage.IsPage)
                return StiControlColorCollection.GetActionColors(null, StiUX.IsDark);

            return StiControlColorCollection.GetActionColors(this.Dashboard);
        }

        /// <summary>
        /// Each Create method builds its button once with a fixed TabIndex that sets its toolbar
        /// order; later calls only update colors.
        /// </summary>
        private void CreateMenuDashboardButton()
        {
            if (this.buttonMenuDashboard == null)
            {
                this.buttonMenuDashboard = new StiViewerMenuActionButton(this.GetActionColors());
                this.buttonMenuDashboard.Click += this.ButtonMenuDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonMenuDashboard);
                this.buttonMenuDashboard.TabIndex = 0;
            }
            else
            {
                this.buttonMenuDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateOpenFullScreenDashboardButton()
        {
            if (this.buttonOpenFullScreenDashboard == null)
            {
                this.buttonOpenFullScreenDashboard = new StiOpenViewerFullScreenActionButton(this.GetActionColors());
                this.buttonOpenFullScreenDashboard.Click += this.ButtonOpenFullScreenDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonOpenFullScreenDashboard);
                this.buttonOpenFullScreenDashboard.TabIndex = 1;
            }
            else
            {
                this.buttonOpenFullScreenDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateCloseFullScreenDashboardButton()
        {
            if (this.buttonCloseFullScreenDashboard == null)
            {
                var text = Loc.Get("Buttons", "Close");

                this.buttonCloseFullScreenDashboard = new StiCloseViewerFullScreenActionButton(this.GetActionColors());
                this.buttonCloseFullScreenDashboard.Text = text;

                var size = TextRenderer.MeasureText(text, this.buttonCloseFullScreenDashboard.Font);

                // Width leaves 22 scaled pixels for the icon, the caption width and 10 scaled
                // pixels of padding.
                this.buttonCloseFullScreenDashboard.Width = StiScaleUI.XXI(22) + size.Width + StiScaleUI.I10;

                this.buttonCloseFullScreenDashboard.Click += this.ButtonCloseFullScreenDashboard_Click;

                this.panelToolBar.Controls.Add(this.buttonCloseFullScreenDashboard);
                this.buttonCloseFullScreenDashboard.TabIndex = 2;
            }
            else
            {
                this.buttonCloseFullScreenDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateEditDashboardButton()
        {
            if (this.buttonEditDashboard == null)
            {
                this.buttonEditDashboard = new StiEditDashboardActionButton(this.GetActionColors());
                this.buttonEditDashboard.Click += this.ButtonEditDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonEditDashboard);
                this.buttonEditDashboard.TabIndex = 5;
            }
            else
            {
                this.buttonEditDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateOpenDashboardButton()
        {
            if (this.buttonOpenDashboard == null)
            {
                this.buttonOpenDashboard = new StiOpenDashboardActionButton(this.GetActionColors());
                this.buttonOpenDashboard.Click += this.ButtonOpenDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonOpenDashboard);
                this.buttonOpenDashboard.TabIndex = 6;
            }
            else
            {
                this.buttonOpenDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateResetAllFiltersButton()
        {
            if (this.buttonResetAllFiltersDashboard == null)
            {
                this.buttonResetAllFiltersDashboard = new StiResetAllFiltersDashboardActionButton(this.GetActionColors());
                this.buttonResetAllFiltersDashboard.Click += this.ButtonResetAllFiltersDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonResetAllFiltersDashboard);
                this.buttonResetAllFiltersDashboard.TabIndex = 4;
            }
            else
            {
                this.buttonResetAllFiltersDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateRefreshDashboardButton()
        {
            if (this.buttonRefreshDashboard == null)
            {
                this.buttonRefreshDashboard = new StiRefreshDashboardActionButton(this.GetActionColors());
                this.buttonRefreshDashboard.Click += this.ButtonRefreshDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonRefreshDashboard);
                this.buttonRefreshDashboard.TabIndex = 7;
            }
            else
            {
                this.buttonRefreshDashboard.Colors = this.GetActionColors();
            }
        }

        private void CreateParametersDashboardButton()
        {
            if (this.buttonParametersDashboard == null)
            {
                this.buttonParametersDashboard = new StiParametersDashboardActionButton(this.GetActionColors());
                this.buttonParametersDashboard.Click += this.ButtonParametersDashboard_Click;
                this.panelToolBar.Controls.Add(this.buttonParametersDashboard);
                this.buttonParametersDashboard.TabIndex = 3;
            }
            else
            {
                this.buttonParametersDashboard.Colors = this.GetActionColors();
            }
        }

        /// <summary>
        /// Menu button needs the save option, at least one enabled export format, a dashboard tab
        /// and bit 16 of the settings (or no report); 19 has bit 16 set.
        /// </summary>
        private bool GetMenuDashboardButtonVisibility(StiReport report)
        {
            var imageExport = StiOptions.Viewer.Windows.ShowSaveButton.GetValueOrDefault(true) && (

            StiOptions.Viewer.Windows.Exports.ShowImage ||
            StiOptions.Viewer.Windows.Exports.ShowPdf ||
            StiOptions.Viewer.Windows.Exports.ShowExcel);

            return imageExport && this.GetIsDashboard() && (report == null || ((int)report.DashboardViewerSettings & 16) > 0);
        }

        /// <summary>
        /// Open and close full-screen buttons share bit 8 and exclude each other through
        /// IsActivated.
        /// </summary>
        private bool GetOpenFullScreenDashboardButtonVisibility(StiReport report)
        {
            if (report != null && this.GetIsDashboard() && ((int)report.DashboardViewerSettings & 8) > 0)
            {
                if (StiOptions.Viewer.Windows.ShowFullScreen.GetValueOrDefault(true))
                    return !this.ViewerFullScreen.IsActivated;
            }

            return false;
        }

        private bool GetCloseFullScreenDashboardButtonVisibility(StiReport report)
        {
            if (report != null && this.GetIsDashboard() && ((int)report.DashboardViewerSettings & 8) > 0)
            {
                if (StiOptions.Viewer.Windows.ShowFullScreen.GetValueOrDefault(true))
                    return this.ViewerFullScreen.IsActivated;
            }

            return false;
        }

        private bool GetEditDashboardButtonVisibility(StiReport report)
        {
            if (report != null && this.GetIsDashboard() && ((int)report.DashboardViewerSettings & 32) > 0)
                return StiOptions.Viewer.Windows.ShowPageDesignButton.GetValueOrDefault(true);

            return false;
        }

        /// <summary>
        /// Parameters button needs parametersVisible, request-from-user variables, Panel display
        /// mode and bit 512.
        /// </summary>
        private bool GetParametersDashboardButtonVisibility(StiReport report)
        {
            if (report != null && this.parametersVisible && this.GetIsDashboard() && this.Report.Dictionary.IsRequestFromUserVariablesPresent && report.ParametersDisplayMode == StiParametersDisplayMode.Panel && ((int)report.DashboardViewerSettings & 512) > 0)
                return StiOptions.Viewer.Windows.ShowParametersButton.GetValueOrDefault(true);

            return false;
        }

        /// <summary>
        /// Without a report the open button is visible so a file can be loaded; with one it
        /// requires a dashboard tab and bit 4.
        /// </summary>
        private bool GetOpenDashboardButtonVisibility(StiReport report)
        {
            if (report != null)
            {
                if (this.GetIsDashboard() && ((int)report.DashboardViewerSettings & 4) > 0)
                    return StiOptions.Viewer.Windows.ShowOpenButton.GetValueOrDefault(true);

                return false;
            }

            return true;
        }

        private bool GetResetAllFiltersDashboardButtonVisibility(StiReport report)
        {
            if (report != null && this.GetIsDashboard() && ((int)report.DashboardViewerSettings & 256) > 0)
                return StiOptions.Viewer.Windows.ShowResetAllFiltersButton.GetValueOrDefault(true);

            return false;
        }

        private bool GetRefreshDashboardButtonVisibility(StiReport report)
        {
            if (report != null && this.GetIsDashboard() && ((int)report.DashboardViewerSettings & 2) > 0)
                return StiOptions.Viewer.Windows.ShowRefreshButton.GetValueOrDefault(true);

            return false;
        }

        /// <summary>
        /// GetCurrentShowPage is called twice and searches the tab buttons each time.
        /// </summary>
        private bool GetIsDashboard()
        {
            return this.GetCurrentShowPage() != null && this.GetCurrentShowPage().IsDashboard;
        }

        /// <summary>
        /// Without a report the toolbar is left-aligned and not reversed.
        /// </summary>
        private StiHorAlignment GetToolBarHorAlignment()
        {
            if (this.report == null)
                return StiHorAlignment.Left;

            return report.PreviewToolBarOptions.DashboardToolbarHorAlignment;
        }

        private bool IsToolBarReversed()
        {
            if (this.report == null)
                return false;

            return report.PreviewToolBarOptions.DashboardToolbarReverse;
        }
        #endregion

        #region Handlers.Buttons
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Ctrl+O opens and Ctrl+S shows the menu; these handlers run whether or not their
            // buttons are visible.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.O: this.ButtonOpenDashboard_Click(this.buttonOpenDashboard, e); break;
                    case Keys.S: this.ButtonMenuDashboard_Click(this.buttonMenuDashboard, e); break;
                
                    case Keys.Tab:
                        var selectedTab = this.GetSelectedTab();
                        if (selectedTab == null) return;

                        // Ctrl+Tab uses the selected tab's TabIndex as its position in the list
                        // and wraps to the first tab after the last.
                        var tabIndex = selectedTab.TabIndex;

                        var buttons = this.panelToolBar.Controls.GetControlsOfType<StiTabButton>().ToList();
                        if (buttons == null || buttons.Count == 0) return;

                        var newTabIndex = tabIndex + 1;
                        if (newTabIndex >= buttons.Count)
                            newTabIndex = 0;

                        this.CheckBoxButton_Click(buttons[newTabIndex], EventArgs.Empty);
                        break;
                }
            }

            if (e.Control && e.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.E: this.ButtonEditDashboard_Click(this.buttonEditDashboard, e); break;
                    case Keys.P: this.ButtonParametersDashboard_Click(this.buttonParametersDashboard, e); break;
                }
            }

            // F2 toggles viewer full screen.
            if (e.KeyCode == Keys.F2)
            {
                if (!this.ViewerFullScreen.IsActivated)
                    this.ButtonOpenFullScreenDashboard_Click(this.buttonOpenFullScreenDashboard, e);
                else
                    this.ButtonCloseFullScreenDashboard_Click(this.buttonCloseFullScreenDashboard, e);
            }
        }

        private void ButtonMenuDashboard_Click(object sender, EventArgs e)
        {
            var control = sender as Control;

            var helper = new StiActionsMenu(this.menuActions, this.panelElements, this.Dashboard);
            helper.CreateItems(this.Dashboard);

            // A right-aligned, non-reversed toolbar opens the menu below-left from the button's
            // right edge; the toolbar is docked at the control's origin, so its button bounds
            // convert to screen points directly.
            if (this.GetToolBarHorAlignment() == StiHorAlignment.Right && !this.IsToolBarReversed())
            {
                var indentPoint = new Point(control.Bounds.Right, control.Bounds.Bottom + StiScaleUI.I1);
                indentPoint = this.PointToScreen(indentPoint);

                this.menuActions.Show(indentPoint, ToolStripDropDownDirection.BelowLeft);
            }
            else
            {
                var indentPoint = new Point(control.Bounds.Left, control.Bounds.Bottom + StiScaleUI.I1);
                indentPoint = this.PointToScreen(indentPoint);

                this.menuActions.Show(indentPoint, ToolStripDropDownDirection.BelowRight);
            }
        }

        private void ButtonOpenFullScreenDashboard_Click(object sender, EventArgs e)
        {
            this.ViewerFullScreen.Show();
        }

        private void ButtonCloseFullScreenDashboard_Click(object sender, EventArgs e)
        {
            this.ViewerFullScreen.Close();
        }

        private void ButtonEditDashboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Compilation-mode reports cannot be edited here, so a warning with a help link is
                // shown instead.
                if (this.Report.CalculationMode == StiCalculationMode.Compilation)
                {
                    var caption = this.FindForm().Text;
                    var message = Loc.Get("Dashboard", "ViewEditCompilationNotice");

                    var url = Loc.IsBeRu
                        ? "https://docs.example/ru/documentation/online/user-manual/index.html?reports_designer_template_calculation_mode.htm"
                        : "https://docs.example/en/documentation/online/user-manual/index.html?reports_designer_template_calculation_mode.htm";

#pragma warning disable
                    MessageBox.Show(this.FindForm(), message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0, url, HelpNavigator.Index);
#pragma warning restore
                }
                else
                {
                    // The designer gets a copy loaded from the serialized report plus its
                    // registered data; GlobalEvents_ClosedDesigner loads the saved result back.
                    StiOptions.Engine.GlobalEvents.ClosedDesigner += this.GlobalEvents_ClosedDesigner;

                    var report = new StiReport();
                    report.IsPageDesigner = true;
                    report.LoadFromString(this.Report.SaveToString());
                    report.RegData(this.Report.DataStore, false);

                    report.Design(false);
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonOpenDashboard_Click(object sender, EventArgs e)
        {
            try
            {
                new StiOpenDialog(this).Run(true, null, true);

                // The newly opened report may change the toolbar bit, so toolbar visibility is
                // re-evaluated.
                this.GetToolBarPanel().Visible = this.GetMainToolbarVisibility(Report);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonResetAllFiltersDashboard_Click(object sender, EventArgs e)
        {
            this.ResetAllFiltersDashboard();
        }

        private void ButtonRefreshDashboard_Click(object sender, EventArgs e)
        {
            this.RefreshDashboard();
        }

        private void ButtonParametersDashboard_Click(object sender, EventArgs e)
        {
            if (!this.buttonParametersDashboard.Visible) return;

            try
            {
                // The button's Checked state drives the dialogs panel; the lock keeps the
                // resulting holder resize from closing full screen, and layout is redone
                // explicitly.
                this.parametersChecked = this.buttonParametersDashboard.Checked;

                this.lockFullScreeClosing = true;
                this.panelDialogs.Visible = this.buttonParametersDashboard.Checked;
                this.RenderView();
            }
            finally
            {
                this.lockFullScreeClosing = false;
            }
        }
        #endregion
    }
}
