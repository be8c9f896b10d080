/*
 * Builds the chart-area part of the chart editing window: a tabulator with a Common page plus
 * axis, grid-line and interlacing pages, whose selection drives the window's property grid. The
 * constructor localizes the captions, calls BuildArea, selects the first page, syncs the grid and
 * then scales titles and icons. BuildArea picks which pages to reveal from the runtime type of
 * chartWindow.Chart.Area and stores the matching sub-object of that area in each revealed page's
 * Tag. When the selection changes, CheckPropertyGridValue gives chartWindow.PropertyGrid either
 * the area itself or the selected page's Tag, so those Tags are the only link between a page and
 * the object it edits.
 */
namespace Stimulsoft.Report.Chart.Design
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiCloudAreaControl : System.Windows.Forms.UserControl, Stimulsoft.Base.Drawing.IStiVisualThemeControl
    {
        /// <summary>
        /// Owning window, shared by every method here: its Chart.Area decides which pages exist and
        /// what they edit, and its PropertyGrid shows the result.
        /// </summary>
        private StiCloudChartForm chartWindow;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Hosts every page in the order they are added in InitializeComponent; its
        /// SelectedIndexChanged event is the only trigger for refreshing the property grid after
        /// construction.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulator TabControl;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageCommon;
        /// <summary>
        /// Each remaining page edits one sub-object of the area, for example an axis or a grid-line
        /// set. Plain and radar variants of the same part are separate pages, because a radar area
        /// and a plain axis area expose these sub-objects through different interfaces.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageXAxis_IStiXAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageXAxis_IStiXRadarAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageYAxis_IStiYAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageXTopAxis_IStiXAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageYRightAxis_IStiYAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageYAxis_IStiYRadarAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesHor_IStiGridLinesHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesVert_IStiGridLinesVert;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesHorRight_IStiGridLinesHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesHor_IStiRadarGridLinesHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesVert_IStiRadarGridLinesVert;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingHor_IStiInterlacingHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingVert_IStiInterlacingVert;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingHorRadar_IStiInterlacingHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingVertRadar_IStiInterlacingVert;

        /// <summary>
        /// The order matters here. InitializeComponent creates the pages that Localize and
        /// BuildArea touch, and BuildArea must set the Tags before the grid is loaded.
        /// chartWindow.Chart.Area must be non-null at this point, because BuildArea builds the
        /// pages for it.
        /// </summary>
        public StiCloudAreaControl(StiCloudChartForm chartWindow)
        {
            this.chartWindow = chartWindow;
            this.InitializeComponent();

            // In the designer the control stops after its pages are created, so no localization,
            // area lookup or scaling runs and chartWindow may go unused.
            if (this.DesignMode) return;

            // Localize
            this.Localize();

            // Init Values
            this.BuildArea();
            this.TabControl.SelectedIndex = 0;
            // Called directly so the property grid shows the area right after construction,
            // whether or not setting SelectedIndex to 0 raised SelectedIndexChanged.
            this.pageCommon_SelectedIndexChanged(null, null);

            //Set AreaProperties Scales
            this.DoScaling();
        }
        #region IStiVisualThemeControl
        /// <summary>
        /// No colors in this control depend on the theme, so the interface method does nothing
        /// here; a derived control can override it.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
        }
        #endregion

        #region Method
        /// <summary>
        /// Replaces the placeholder texts set in InitializeComponent. The radar pages reuse the
        /// same keys as their plain counterparts ("GridLinesHor", "XAxis" and so on), so both show
        /// the same caption and only their icons, set in DoScaling, tell them apart.
        /// </summary>
        private void Localize()
        {
            this.pageCommon.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Chart", "Common");
            this.pageGridLinesHor_IStiGridLinesHor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "GridLinesHor");
            this.pageGridLinesHorRight_IStiGridLinesHor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "GridLinesHorRight");
            this.pageGridLinesVert_IStiGridLinesVert.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "GridLinesVert");
            this.pageInterlacingHor_IStiInterlacingHor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "InterlacingHor");
            this.pageInterlacingVert_IStiInterlacingVert.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "InterlacingVert");
            this.pageXAxis_IStiXAxis.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "XAxis");
            this.pageXTopAxis_IStiXAxis.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "XTopAxis");
            this.pageYAxis_IStiYAxis.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "YAxis");
            this.pageYRightAxis_IStiYAxis.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "YRightAxis");
            this.pageGridLinesHor_IStiRadarGridLinesHor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "GridLinesHor");
            this.pageGridLinesVert_IStiRadarGridLinesVert.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "GridLinesVert");
            this.pageInterlacingHorRadar_IStiInterlacingHor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "InterlacingHor");
            this.pageInterlacingVertRadar_IStiInterlacingVert.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "InterlacingVert");
            this.pageXAxis_IStiXRadarAxis.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "XAxis");
            this.pageYAxis_IStiYRadarAxis.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "YAxis");
        }

        /// <summary>
        /// The title strip width and the right dock padding get one shared value, computed from 140
        /// by StiScaleUI.XXI, so the page area starts exactly where the titles end. Each icon is
        /// then fetched again at 24-pixel size, replacing the one assigned in InitializeComponent.
        /// </summary>
        private void DoScaling()
        {
            this.TabControl.DockPadding.Right = this.TabControl.TitleWidth = Stimulsoft.Base.StiScaleUI.XXI(140f);

            this.pageCommon.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartCommon(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageGridLinesHorRight_IStiGridLinesHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartGridLinesHorizontalRight(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageGridLinesHor_IStiGridLinesHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartGridLinesHorizontal(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageGridLinesVert_IStiGridLinesVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartGridLinesVertical(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageGridLinesHor_IStiRadarGridLinesHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarGridLinesHorizontal(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageGridLinesVert_IStiRadarGridLinesVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarGridLinesVertical(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageInterlacingHorRadar_IStiInterlacingHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarInterlacingHorizontal(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageInterlacingVertRadar_IStiInterlacingVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarInterlacingVertical(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageInterlacingHor_IStiInterlacingHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartInterlacingHorizontal(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageInterlacingVert_IStiInterlacingVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartInterlacingVertical(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageXAxis_IStiXRadarAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarXAxis(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageYAxis_IStiYRadarAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarYAxis(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageXAxis_IStiXAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartXAxis(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageXTopAxis_IStiXAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartXTopAxis(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageYAxis_IStiYAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartYAxis(Stimulsoft.Base.StiImageSize.Size24, true);
            this.pageYRightAxis_IStiYAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartYRightAxis(Stimulsoft.Base.StiImageSize.Size24, true);
        }

        /// <summary>
        /// Starts as null, so the first BuildArea call always builds.
        /// </summary>
        private object lastArea = null;
        /// <summary>
        /// Works in three passes: hide every page except Common, turn on a flag for each page that
        /// the area's type supports, then reveal each flagged page and put the matching sub-object
        /// of the area in its Tag. An area type matched by none of the checks leaves every page but
        /// Common hidden.
        /// </summary>
        internal void BuildArea()
        {
            // Pages and Tags are rebuilt only when the area changes. A new area instance, even of
            // the same type, rebinds the Tags to its own sub-objects.
            if (this.lastArea == (object)this.chartWindow.Chart.Area) return;

            // Stored before any page is touched, so a later call for the same area returns at
            // once.
            this.lastArea = this.chartWindow.Chart.Area;

            // Moves the selection back to Common before pages are hidden, so it does not stay on a
            // page that this area may not support.
            this.TabControl.SelectedIndex = 0;

            this.pageGridLinesHor_IStiGridLinesHor.Invisible = true;
            this.pageGridLinesHorRight_IStiGridLinesHor.Invisible = true;
            this.pageGridLinesVert_IStiGridLinesVert.Invisible = true;
            this.pageInterlacingHor_IStiInterlacingHor.Invisible = true;
            this.pageInterlacingVert_IStiInterlacingVert.Invisible = true;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Invisible = true;
            this.pageInterlacingVertRadar_IStiInterlacingVert.Invisible = true;
            this.pageXAxis_IStiXAxis.Invisible = true;
            this.pageXTopAxis_IStiXAxis.Invisible = true;
            this.pageYAxis_IStiYAxis.Invisible = true;
            this.pageYRightAxis_IStiYAxis.Invisible = true;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Invisible = true;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Invisible = true;
            this.pageXAxis_IStiXRadarAxis.Invisible = true;
            this.pageYAxis_IStiYRadarAxis.Invisible = true;

            // One flag per page. The type checks below only ever set flags to true, and they are
            // independent ifs rather than an else chain, so a later check never undoes a page
            // enabled by an earlier one.
            var isAxisArea_GridLinesHor = false;
            var isAxisArea_GridLinesHorRight = false;
            var isAxisArea_GridLinesVert = false;
            var isAxisArea_GridLInterlacingHor = false;
            var isAxisArea_GridLInterlacingVert = false;
            var isRadarArea_GridLInterlacingHor = false;
            var isRadarArea_GridLInterlacingVert = false;
            var isAxisArea_GridlPlacementXAxis = false;
            var isAxisArea_GridlPlacementXTopAxis = false;
            var isAxisArea_GridlPlacementYAxis = false;
            var isAxisArea_GridlPlacementYRightAxis = false;
            var isRadarArea_GridLinesHor = false;
            var isRadarArea_GridLinesVert = false;
            var isRadarArea_GridlPlacementXAxis = false;
            var isRadarArea_GridlPlacementYAxis = false;

            // Read once for the type checks; the reveal pass below reads chartWindow.Chart.Area
            // again for each cast.
            var area = this.chartWindow.Chart.Area;

            // Clustered column and box-and-whisker areas get all nine plain pages: three
            // grid-line, two interlacing and four axis pages.
            if ((area is Stimulsoft.Report.Chart.StiClusteredColumnArea) ||
                (area is Stimulsoft.Report.Chart.StiBoxAndWhiskerArea))
            {
                isAxisArea_GridLinesHor = true;
                isAxisArea_GridLinesHorRight = true;
                isAxisArea_GridLinesVert = true;
                isAxisArea_GridLInterlacingHor = true;
                isAxisArea_GridLInterlacingVert = true;
                isAxisArea_GridlPlacementXAxis = true;
                isAxisArea_GridlPlacementXTopAxis = true;
                isAxisArea_GridlPlacementYAxis = true;
                isAxisArea_GridlPlacementYRightAxis = true;
            }

            // Waterfall gets seven of the nine plain pages: XTopAxis and YRightAxis stay hidden
            // because their flags remain false.
            if (area is Stimulsoft.Report.Chart.StiWaterfallArea)
            {
                isAxisArea_GridLinesHor = true;
                isAxisArea_GridLinesHorRight = true;
                isAxisArea_GridLinesVert = true;
                isAxisArea_GridLInterlacingHor = true;
                isAxisArea_GridLInterlacingVert = true;
                isAxisArea_GridlPlacementXAxis = true;
                isAxisArea_GridlPlacementYAxis = true;
            }

            // The three radar checks set identical flags, giving six radar pages: two grid-line,
            // two interlacing and the X and Y axes.
            if (area is Stimulsoft.Report.Chart.StiRadarAreaArea)
            {
                isRadarArea_GridLinesHor = true;
                isRadarArea_GridLinesVert = true;
                isRadarArea_GridLInterlacingHor = true;
                isRadarArea_GridLInterlacingVert = true;
                isRadarArea_GridlPlacementXAxis = true;
                isRadarArea_GridlPlacementYAxis = true;
            }

            if (area is Stimulsoft.Report.Chart.StiRadarLineArea)
            {
                isRadarArea_GridLinesHor = true;
                isRadarArea_GridLinesVert = true;
                isRadarArea_GridLInterlacingHor = true;
                isRadarArea_GridLInterlacingVert = true;
                isRadarArea_GridlPlacementXAxis = true;
                isRadarArea_GridlPlacementYAxis = true;
            }

            if (area is Stimulsoft.Report.Chart.StiRadarPointArea)
            {
                isRadarArea_GridLinesHor = true;
                isRadarArea_GridLinesVert = true;
                isRadarArea_GridLInterlacingHor = true;
                isRadarArea_GridLInterlacingVert = true;
                isRadarArea_GridlPlacementXAxis = true;
                isRadarArea_GridlPlacementYAxis = true;
            }

            // Stacked column gets the same nine plain pages as the clustered column case.
            if (area is Stimulsoft.Report.Chart.StiStackedColumnArea)
            {
                isAxisArea_GridLinesHor = true;
                isAxisArea_GridLinesHorRight = true;
                isAxisArea_GridLinesVert = true;
                isAxisArea_GridLInterlacingHor = true;
                isAxisArea_GridLInterlacingVert = true;
                isAxisArea_GridlPlacementXAxis = true;
                isAxisArea_GridlPlacementXTopAxis = true;
                isAxisArea_GridlPlacementYAxis = true;
                isAxisArea_GridlPlacementYRightAxis = true;
            }

            // Each reveal casts the area to IStiAxisArea, so a flag here may only be set for area
            // types that implement that interface; the cast is what binds the page to this area's
            // own sub-object.
            if (isAxisArea_GridLinesHor)
            {
                this.pageGridLinesHor_IStiGridLinesHor.Invisible = false;
                this.pageGridLinesHor_IStiGridLinesHor.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).GridLinesHor;
            }

            if (isAxisArea_GridLinesHorRight)
            {
                this.pageGridLinesHorRight_IStiGridLinesHor.Invisible = false;
                this.pageGridLinesHorRight_IStiGridLinesHor.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).GridLinesHorRight;
            }
            if (isAxisArea_GridLinesVert)
            {
                this.pageGridLinesVert_IStiGridLinesVert.Invisible = false;
                this.pageGridLinesVert_IStiGridLinesVert.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).GridLinesVert;
            }

            if (isAxisArea_GridLInterlacingHor)
            {
                this.pageInterlacingHor_IStiInterlacingHor.Invisible = false;
                // The interface used to read InterlacingHor is chosen by a runtime check instead
                // of a fixed cast, so the Tag comes from either IStiAxisArea or IStiRadarArea
                // depending on what the area implements.
                if (this.chartWindow.Chart.Area is Stimulsoft.Report.Chart.IStiAxisArea)
                {
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).InterlacingHor;
                }
                else
                {
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).InterlacingHor;
                }
            }
            if (isAxisArea_GridLInterlacingVert)
            {
                this.pageInterlacingVert_IStiInterlacingVert.Invisible = false;
                // Same choice as for InterlacingHor: the source interface of InterlacingVert
                // follows the area's runtime type.
                if (this.chartWindow.Chart.Area is Stimulsoft.Report.Chart.IStiAxisArea)
                {
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).InterlacingVert;
                }
                else
                {
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).InterlacingVert;
                }
            }
            // The radar interlacing pages always read from IStiRadarArea, so these flags may only
            // be set by the radar type checks.
            if (isRadarArea_GridLInterlacingHor)
            {
                this.pageInterlacingHorRadar_IStiInterlacingHor.Invisible = false;
                this.pageInterlacingHorRadar_IStiInterlacingHor.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).InterlacingHor;
            }
            if (isRadarArea_GridLInterlacingVert)
            {
                this.pageInterlacingVertRadar_IStiInterlacingVert.Invisible = false;
                this.pageInterlacingVertRadar_IStiInterlacingVert.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).InterlacingVert;
            }
            
            // Axis pages for plain areas. XTopAxis and YRightAxis have their own flags, which lets
            // the waterfall case show only the bottom X axis and the left Y axis.
            if (isAxisArea_GridlPlacementXAxis)
            {
                this.pageXAxis_IStiXAxis.Invisible = false;
                this.pageXAxis_IStiXAxis.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).XAxis;
            }
            if (isAxisArea_GridlPlacementXTopAxis)
            {
                this.pageXTopAxis_IStiXAxis.Invisible = false;
                this.pageXTopAxis_IStiXAxis.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).XTopAxis;
            }
            if (isAxisArea_GridlPlacementYAxis)
            {
                this.pageYAxis_IStiYAxis.Invisible = false;
                this.pageYAxis_IStiYAxis.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).YAxis;
            }
            if (isAxisArea_GridlPlacementYRightAxis)
            {
                this.pageYRightAxis_IStiYAxis.Invisible = false;
                this.pageYRightAxis_IStiYAxis.Tag = ((Stimulsoft.Report.Chart.IStiAxisArea)this.chartWindow.Chart.Area).YRightAxis;
            }

            // From here every page is a radar page and casts the area to IStiRadarArea to fill its
            // Tag.
            if (isRadarArea_GridLinesHor)
            {
                this.pageGridLinesHor_IStiRadarGridLinesHor.Invisible = false;
                this.pageGridLinesHor_IStiRadarGridLinesHor.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).GridLinesHor;
            }
            if (isRadarArea_GridLinesVert)
            {
                this.pageGridLinesVert_IStiRadarGridLinesVert.Invisible = false;
                this.pageGridLinesVert_IStiRadarGridLinesVert.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).GridLinesVert;
            }

            if (isRadarArea_GridlPlacementXAxis)
            {
                this.pageXAxis_IStiXRadarAxis.Invisible = false;
                this.pageXAxis_IStiXRadarAxis.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).XAxis;
            }
            if (isRadarArea_GridlPlacementYAxis)
            {
                this.pageYAxis_IStiYRadarAxis.Invisible = false;
                this.pageYAxis_IStiYRadarAxis.Tag = ((Stimulsoft.Report.Chart.IStiRadarArea)this.chartWindow.Chart.Area).YAxis;
            }
        }

        /// <summary>
        /// Called on every selection change and once from the constructor. It writes only to the
        /// property grid and never rebuilds pages, so it depends on BuildArea having already set
        /// the Tags for the current area.
        /// </summary>
        internal void CheckPropertyGridValue()
        {
            // Index 0 is the Common page, which never gets a Tag, so the area itself is shown.
            // Every other page carries the sub-object that BuildArea stored in its Tag for the
            // current area.
            if (this.TabControl.SelectedIndex == 0)
            {
                this.chartWindow.PropertyGrid.SelectedObject = this.chartWindow.Chart.Area;
            }
            else
            {
                this.chartWindow.PropertyGrid.SelectedObject = this.TabControl.SelectedTab.Tag;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Wired to TabControl.SelectedIndexChanged in InitializeComponent; the constructor also
        /// calls it directly with null arguments, which the method never reads.
        /// </summary>
        private void pageCommon_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.CheckPropertyGridValue();
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Disposes the designer container if one was created, then lets the base class release the
        /// child controls, including TabControl and its pages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Creates all pages hidden, with placeholder captions that Localize replaces and icons
        /// that DoScaling fetches again. It adds the pages to TabControl in a fixed order and hooks
        /// SelectedIndexChanged to the handler. Layout is suspended while the pages are configured
        /// and resumed at the end, so the pages are not laid out one at a time.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl = new Stimulsoft.Controls.Win.StiCloudTabulator();
            this.pageCommon = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageXAxis_IStiXAxis = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageXAxis_IStiXRadarAxis = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageYAxis_IStiYAxis = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageXTopAxis_IStiXAxis = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageYRightAxis_IStiYAxis = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageYAxis_IStiYRadarAxis = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageGridLinesHor_IStiGridLinesHor = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageGridLinesVert_IStiGridLinesVert = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageGridLinesHorRight_IStiGridLinesHor = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageGridLinesHor_IStiRadarGridLinesHor = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageGridLinesVert_IStiRadarGridLinesVert = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageInterlacingHor_IStiInterlacingHor = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageInterlacingVert_IStiInterlacingVert = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageInterlacingHorRadar_IStiInterlacingHor = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageInterlacingVertRadar_IStiInterlacingVert = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.TabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.pageCommon);
            this.TabControl.Controls.Add(this.pageXAxis_IStiXAxis);
            this.TabControl.Controls.Add(this.pageXAxis_IStiXRadarAxis);
            this.TabControl.Controls.Add(this.pageYAxis_IStiYAxis);
            this.TabControl.Controls.Add(this.pageXTopAxis_IStiXAxis);
            this.TabControl.Controls.Add(this.pageYRightAxis_IStiYAxis);
            this.TabControl.Controls.Add(this.pageYAxis_IStiYRadarAxis);
            this.TabControl.Controls.Add(this.pageGridLinesHor_IStiGridLinesHor);
            this.TabControl.Controls.Add(this.pageGridLinesVert_IStiGridLinesVert);
            this.TabControl.Controls.Add(this.pageGridLinesHorRight_IStiGridLinesHor);
            this.TabControl.Controls.Add(this.pageGridLinesHor_IStiRadarGridLinesHor);
            this.TabControl.Controls.Add(this.pageGridLinesVert_IStiRadarGridLinesVert);
            this.TabControl.Controls.Add(this.pageInterlacingHor_IStiInterlacingHor);
            this.TabControl.Controls.Add(this.pageInterlacingVert_IStiInterlacingVert);
            this.TabControl.Controls.Add(this.pageInterlacingHorRadar_IStiInterlacingHor);
            this.TabControl.Controls.Add(this.pageInterlacingVertRadar_IStiInterlacingVert);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.Padding = new System.Windows.Forms.Padding(0, 0, 113, 0);
            this.TabControl.ScrollHeight = 0;
            this.TabControl.ScrollWidth = 100;
            this.TabControl.Size = new System.Drawing.Size(600, 1400);
            this.TabControl.TabIndex = 1;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.pageCommon_SelectedIndexChanged);
            // 
            // pageCommon
            // 
            this.pageCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCommon.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartCommon(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageCommon.InvisibleVisible = true;
            this.pageCommon.Location = new System.Drawing.Point(0, 0);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageCommon.Size = new System.Drawing.Size(487, 1400);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Common";
            this.pageCommon.Visible = false;
            // 
            // pageXAxis_IStiXAxis
            // 
            this.pageXAxis_IStiXAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageXAxis_IStiXAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartXAxis(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageXAxis_IStiXAxis.InvisibleVisible = false;
            this.pageXAxis_IStiXAxis.Location = new System.Drawing.Point(0, 0);
            this.pageXAxis_IStiXAxis.Name = "pageXAxis_IStiXAxis";
            this.pageXAxis_IStiXAxis.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageXAxis_IStiXAxis.Size = new System.Drawing.Size(542, 1400);
            this.pageXAxis_IStiXAxis.TabIndex = 1;
            this.pageXAxis_IStiXAxis.Text = "XAxis_IStiXAxis";
            this.pageXAxis_IStiXAxis.Visible = false;
            // 
            // pageXAxis_IStiXRadarAxis
            // 
            this.pageXAxis_IStiXRadarAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageXAxis_IStiXRadarAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarXAxis(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageXAxis_IStiXRadarAxis.InvisibleVisible = false;
            this.pageXAxis_IStiXRadarAxis.Location = new System.Drawing.Point(0, 0);
            this.pageXAxis_IStiXRadarAxis.Name = "pageXAxis_IStiXRadarAxis";
            this.pageXAxis_IStiXRadarAxis.Padding = new System.Windows.Forms.Padding(4);
            this.pageXAxis_IStiXRadarAxis.Size = new System.Drawing.Size(542, 1400);
            this.pageXAxis_IStiXRadarAxis.TabIndex = 2;
            this.pageXAxis_IStiXRadarAxis.Text = "XAxis_IStiXRadarAxis";
            this.pageXAxis_IStiXRadarAxis.Visible = false;
            // 
            // pageYAxis_IStiYAxis
            // 
            this.pageYAxis_IStiYAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageYAxis_IStiYAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartYAxis(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageYAxis_IStiYAxis.InvisibleVisible = false;
            this.pageYAxis_IStiYAxis.Location = new System.Drawing.Point(0, 0);
            this.pageYAxis_IStiYAxis.Margin = new System.Windows.Forms.Padding(0);
            this.pageYAxis_IStiYAxis.Name = "pageYAxis_IStiYAxis";
            this.pageYAxis_IStiYAxis.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageYAxis_IStiYAxis.Size = new System.Drawing.Size(542, 1400);
            this.pageYAxis_IStiYAxis.TabIndex = 3;
            this.pageYAxis_IStiYAxis.Text = "YAxis_IStiYAxis";
            this.pageYAxis_IStiYAxis.Visible = false;
            // 
            // pageXTopAxis_IStiXAxis
            // 
            this.pageXTopAxis_IStiXAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageXTopAxis_IStiXAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartXTopAxis(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageXTopAxis_IStiXAxis.InvisibleVisible = true;
            this.pageXTopAxis_IStiXAxis.Location = new System.Drawing.Point(0, 0);
            this.pageXTopAxis_IStiXAxis.Margin = new System.Windows.Forms.Padding(0);
            this.pageXTopAxis_IStiXAxis.Name = "pageXTopAxis_IStiXAxis";
            this.pageXTopAxis_IStiXAxis.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageXTopAxis_IStiXAxis.Size = new System.Drawing.Size(487, 1400);
            this.pageXTopAxis_IStiXAxis.TabIndex = 4;
            this.pageXTopAxis_IStiXAxis.Text = "XTopAxis_IStiXAxis";
            this.pageXTopAxis_IStiXAxis.Visible = false;
            // 
            // pageYRightAxis_IStiYAxis
            // 
            this.pageYRightAxis_IStiYAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageYRightAxis_IStiYAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartYRightAxis(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageYRightAxis_IStiYAxis.InvisibleVisible = false;
            this.pageYRightAxis_IStiYAxis.Location = new System.Drawing.Point(0, 0);
            this.pageYRightAxis_IStiYAxis.Name = "pageYRightAxis_IStiYAxis";
            this.pageYRightAxis_IStiYAxis.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageYRightAxis_IStiYAxis.Size = new System.Drawing.Size(511, 1400);
            this.pageYRightAxis_IStiYAxis.TabIndex = 3;
            this.pageYRightAxis_IStiYAxis.Text = "YRightAxis_IStiYAxis";
            this.pageYRightAxis_IStiYAxis.Visible = false;
            // 
            // pageYAxis_IStiYRadarAxis
            // 
            this.pageYAxis_IStiYRadarAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageYAxis_IStiYRadarAxis.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarYAxis(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageYAxis_IStiYRadarAxis.InvisibleVisible = false;
            this.pageYAxis_IStiYRadarAxis.Location = new System.Drawing.Point(0, 0);
            this.pageYAxis_IStiYRadarAxis.Name = "pageYAxis_IStiYRadarAxis";
            this.pageYAxis_IStiYRadarAxis.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageYAxis_IStiYRadarAxis.Size = new System.Drawing.Size(481, 1400);
            this.pageYAxis_IStiYRadarAxis.TabIndex = 4;
            this.pageYAxis_IStiYRadarAxis.Text = "YAxis_IStiYRadarAxis";
            this.pageYAxis_IStiYRadarAxis.Visible = false;
            // 
            // pageGridLinesHor_IStiGridLinesHor
            // 
            this.pageGridLinesHor_IStiGridLinesHor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGridLinesHor_IStiGridLinesHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartGridLinesHorizontal(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageGridLinesHor_IStiGridLinesHor.InvisibleVisible = false;
            this.pageGridLinesHor_IStiGridLinesHor.Location = new System.Drawing.Point(0, 0);
            this.pageGridLinesHor_IStiGridLinesHor.Name = "pageGridLinesHor_IStiGridLinesHor";
            this.pageGridLinesHor_IStiGridLinesHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageGridLinesHor_IStiGridLinesHor.Size = new System.Drawing.Size(481, 1400);
            this.pageGridLinesHor_IStiGridLinesHor.TabIndex = 4;
            this.pageGridLinesHor_IStiGridLinesHor.Text = "GridLinesHor_IStiGridLinesHor";
            this.pageGridLinesHor_IStiGridLinesHor.Visible = false;
            // 
            // pageGridLinesVert_IStiGridLinesVert
            // 
            this.pageGridLinesVert_IStiGridLinesVert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGridLinesVert_IStiGridLinesVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartGridLinesVertical(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageGridLinesVert_IStiGridLinesVert.InvisibleVisible = false;
            this.pageGridLinesVert_IStiGridLinesVert.Location = new System.Drawing.Point(0, 0);
            this.pageGridLinesVert_IStiGridLinesVert.Name = "pageGridLinesVert_IStiGridLinesVert";
            this.pageGridLinesVert_IStiGridLinesVert.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageGridLinesVert_IStiGridLinesVert.Size = new System.Drawing.Size(481, 1400);
            this.pageGridLinesVert_IStiGridLinesVert.TabIndex = 4;
            this.pageGridLinesVert_IStiGridLinesVert.Text = "GridLinesVert_IStiGridLinesVert";
            this.pageGridLinesVert_IStiGridLinesVert.Visible = false;
            // 
            // pageGridLinesHorRight_IStiGridLinesHor
            // 
            this.pageGridLinesHorRight_IStiGridLinesHor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGridLinesHorRight_IStiGridLinesHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartGridLinesHorizontalRight(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageGridLinesHorRight_IStiGridLinesHor.InvisibleVisible = false;
            this.pageGridLinesHorRight_IStiGridLinesHor.Location = new System.Drawing.Point(0, 0);
            this.pageGridLinesHorRight_IStiGridLinesHor.Name = "pageGridLinesHorRight_IStiGridLinesHor";
            this.pageGridLinesHorRight_IStiGridLinesHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageGridLinesHorRight_IStiGridLinesHor.Size = new System.Drawing.Size(481, 1400);
            this.pageGridLinesHorRight_IStiGridLinesHor.TabIndex = 4;
            this.pageGridLinesHorRight_IStiGridLinesHor.Text = "GridLinesHorRight_IStiGridLinesHor";
            this.pageGridLinesHorRight_IStiGridLinesHor.Visible = false;
            // 
            // pageGridLinesHor_IStiRadarGridLinesHor
            // 
            this.pageGridLinesHor_IStiRadarGridLinesHor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarGridLinesHorizontal(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageGridLinesHor_IStiRadarGridLinesHor.InvisibleVisible = false;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Location = new System.Drawing.Point(0, 0);
            this.pageGridLinesHor_IStiRadarGridLinesHor.Name = "pageGridLinesHor_IStiRadarGridLinesHor";
            this.pageGridLinesHor_IStiRadarGridLinesHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageGridLinesHor_IStiRadarGridLinesHor.Size = new System.Drawing.Size(511, 1400);
            this.pageGridLinesHor_IStiRadarGridLinesHor.TabIndex = 4;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Text = "GridLinesHor_IStiRadarGridLinesHor";
            this.pageGridLinesHor_IStiRadarGridLinesHor.Visible = false;
            // 
            // pageGridLinesVert_IStiRadarGridLinesVert
            // 
            this.pageGridLinesVert_IStiRadarGridLinesVert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarGridLinesVertical(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageGridLinesVert_IStiRadarGridLinesVert.InvisibleVisible = false;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Location = new System.Drawing.Point(0, 0);
            this.pageGridLinesVert_IStiRadarGridLinesVert.Name = "pageGridLinesVert_IStiRadarGridLinesVert";
            this.pageGridLinesVert_IStiRadarGridLinesVert.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageGridLinesVert_IStiRadarGridLinesVert.Size = new System.Drawing.Size(481, 1400);
            this.pageGridLinesVert_IStiRadarGridLinesVert.TabIndex = 4;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Text = "GridLinesVert_IStiRadarGridLinesVert";
            this.pageGridLinesVert_IStiRadarGridLinesVert.Visible = false;
            // 
            // pageInterlacingHor_IStiInterlacingHor
            // 
            this.pageInterlacingHor_IStiInterlacingHor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInterlacingHor_IStiInterlacingHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartInterlacingHorizontal(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageInterlacingHor_IStiInterlacingHor.InvisibleVisible = false;
            this.pageInterlacingHor_IStiInterlacingHor.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingHor_IStiInterlacingHor.Name = "pageInterlacingHor_IStiInterlacingHor";
            this.pageInterlacingHor_IStiInterlacingHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingHor_IStiInterlacingHor.Size = new System.Drawing.Size(481, 1400);
            this.pageInterlacingHor_IStiInterlacingHor.TabIndex = 4;
            this.pageInterlacingHor_IStiInterlacingHor.Text = "InterlacingHor_IStiInterlacingHor";
            this.pageInterlacingHor_IStiInterlacingHor.Visible = false;
            // 
            // pageInterlacingVert_IStiInterlacingVert
            // 
            this.pageInterlacingVert_IStiInterlacingVert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInterlacingVert_IStiInterlacingVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartInterlacingVertical(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageInterlacingVert_IStiInterlacingVert.InvisibleVisible = false;
            this.pageInterlacingVert_IStiInterlacingVert.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingVert_IStiInterlacingVert.Name = "pageInterlacingVert_IStiInterlacingVert";
            this.pageInterlacingVert_IStiInterlacingVert.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingVert_IStiInterlacingVert.Size = new System.Drawing.Size(511, 1400);
            this.pageInterlacingVert_IStiInterlacingVert.TabIndex = 4;
            this.pageInterlacingVert_IStiInterlacingVert.Text = "InterlacingVert_IStiInterlacingVert";
            this.pageInterlacingVert_IStiInterlacingVert.Visible = false;
            // 
            // pageInterlacingHorRadar_IStiInterlacingHor
            // 
            this.pageInterlacingHorRadar_IStiInterlacingHor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarInterlacingHorizontal(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageInterlacingHorRadar_IStiInterlacingHor.InvisibleVisible = false;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingHorRadar_IStiInterlacingHor.Name = "pageInterlacingHorRadar_IStiInterlacingHor";
            this.pageInterlacingHorRadar_IStiInterlacingHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingHorRadar_IStiInterlacingHor.Size = new System.Drawing.Size(511, 1400);
            this.pageInterlacingHorRadar_IStiInterlacingHor.TabIndex = 4;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Text = "InterlacingHor_IStiInterlacingHor";
            this.pageInterlacingHorRadar_IStiInterlacingHor.Visible = false;
            // 
            // pageInterlacingVertRadar_IStiInterlacingVert
            // 
            this.pageInterlacingVertRadar_IStiInterlacingVert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInterlacingVertRadar_IStiInterlacingVert.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Tasks.ChartRadarInterlacingVertical(Stimulsoft.Base.StiImageSize.Size24, true) as System.Drawing.Image;
            this.pageInterlacingVertRadar_IStiInterlacingVert.InvisibleVisible = false;
            this.pageInterlacingVertRadar_IStiInterlacingVert.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingVertRadar_IStiInterlacingVert.Name = "pageInterlacingVertRadar_IStiInterlacingVert";
            this.pageInterlacingVertRadar_IStiInterlacingVert.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingVertRadar_IStiInterlacingVert.Size = new System.Drawing.Size(511, 1400);
            this.pageInterlacingVertRadar_IStiInterlacingVert.TabIndex = 4;
            this.pageInterlacingVertRadar_IStiInterlacingVert.Text = "InterlacingVert_IStiInterlacingVert";
            this.pageInterlacingVertRadar_IStiInterlacingVert.Visible = false;
            // 
            // StiCloudAreaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TabControl);
            this.Name = "StiCloudAreaControl";
            this.Size = new System.Drawing.Size(600, 1400);
            this.TabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
