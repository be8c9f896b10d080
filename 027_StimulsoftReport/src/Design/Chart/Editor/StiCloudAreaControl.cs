/*
 * Builds a tabbed editor for a chart's area that shows only the pages matching the area's type and
 * drives the property grid of the owning StiCloudChartForm. The constructor localizes the page
 * captions, binds the pages to the current area, selects the first page and scales the titles and
 * images. BuildArea hides every area-specific page, then shows each page the area type supports
 * and stores the matching axis, grid-line or interlacing object in that page's Tag; it does
 * nothing when the area object is the one last bound. When the selected tab changes,
 * CheckPropertyGridValue puts either the whole area or the selected page's Tag into the property
 * grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    /// <summary>
    /// Kept out of the Visual Studio toolbox by the attribute, since the control needs a
    /// StiCloudChartForm passed to its constructor and has no parameterless one.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCloudAreaControl : UserControl
    {
    	#region StiCloudAreaControl

		/// <summary>
		/// Supplies both the chart whose Area is read by BuildArea and the PropertyGrid that
		/// CheckPropertyGridValue writes to.
		/// </summary>
		private StiCloudChartForm chartWindow;
        /// <summary>
        /// This holds the area the tab pages were last built for. It starts as null, so the
        /// first BuildArea call always builds the pages.
        /// </summary>
        private object lastArea;

        public StiCloudAreaControl(StiCloudChartForm chartWindow)
        {
            // Stored before InitializeComponent because the selection handler that the designer
            // code wires up reads this field.
            this.chartWindow = chartWindow;

            InitializeComponent();
            // In design mode the control stops after building its child controls, so Localize,
            // BuildArea and DoScaling never touch chartWindow.Chart.
            if (this.DesignMode) return;

            Localize();
            // Binds the pages before any tab is selected, so the Tag read by
            // CheckPropertyGridValue is already set.
            BuildArea();

            this.TabControl.SelectedIndex = 0;
            // The handler is called directly so the property grid is filled at startup whether or
            // not the assignment above raises SelectedIndexChanged; it ignores its arguments, so
            // the nulls are harmless.
            this.TabControl_SelectedIndexChanged(null, null);

            // Runs last and only from here, after InitializeComponent has loaded each page image
            // from resources.
            DoScaling();
        }
        #endregion
        /// <summary>
        /// Called once from the constructor; the captions depend only on the localization table and
        /// not on the area type, so BuildArea does not need to call it again.
        /// </summary>
        private void Localize()
        {
            // The radar pages and the axis-area pages share captions, so the user sees the same
            // label whichever area type is shown.
            this.pageCommon.Text = StiLocalization.Get("Chart", "Common");

            // These captions replace the Text values assigned in InitializeComponent, so every
            // page label except the first comes from the PropertyMain group of the localization
            // table.
            this.pageGridLinesHor_IStiGridLinesHor.Text = StiLocalization.Get("PropertyMain", "GridLinesHor");
            this.pageGridLinesHorRight_IStiGridLinesHor.Text = StiLocalization.Get("PropertyMain", "GridLinesHorRight");
            this.pageGridLinesVert_IStiGridLinesVert.Text = StiLocalization.Get("PropertyMain", "GridLinesVert");

            this.pageInterlacingHor_IStiInterlacingHor.Text = StiLocalization.Get("PropertyMain", "InterlacingHor");
            this.pageInterlacingVert_IStiInterlacingVert.Text = StiLocalization.Get("PropertyMain", "InterlacingVert");

            this.pageXAxis_IStiXAxis.Text = StiLocalization.Get("PropertyMain", "XAxis");
            this.pageXTopAxis_IStiXAxis.Text = StiLocalization.Get("PropertyMain", "XTopAxis");
            this.pageYAxis_IStiYAxis.Text = StiLocalization.Get("PropertyMain", "YAxis");
            this.pageYRightAxis_IStiYAxis.Text = StiLocalization.Get("PropertyMain", "YRightAxis");

            this.pageGridLinesHor_IStiRadarGridLinesHor.Text = StiLocalization.Get("PropertyMain", "GridLinesHor");
            this.pageGridLinesVert_IStiRadarGridLinesVert.Text = StiLocalization.Get("PropertyMain", "GridLinesVert");

            this.pageXAxis_IStiXRadarAxis.Text = StiLocalization.Get("PropertyMain", "XAxis");
            this.pageYAxis_IStiYRadarAxis.Text = StiLocalization.Get("PropertyMain", "YAxis");
            this.pageInterlacingHorRadar_IStiInterlacingHor.Text = StiLocalization.Get("PropertyMain", "InterlacingHor");
            this.pageInterlacingVertRadar_IStiInterlacingVert.Text = StiLocalization.Get("PropertyMain", "InterlacingVert");
        }

        /// <summary>
        /// Scales the tab title width and all sixteen page images; a page added to the designer
        /// also needs a line here or its image keeps its unscaled size.
        /// </summary>
        private void DoScaling()
        {
            // Both the title width and the right dock padding get the same scaled value derived
            // from the designer width of 110, so the two stay equal after scaling.
            this.TabControl.DockPadding.Right = this.TabControl.TitleWidth = StiScale.XXI(110);

            pageCommon.Image = StiImageResizer.GetImage(pageCommon.Image, true);
            pageGridLinesHorRight_IStiGridLinesHor.Image = StiImageResizer.GetImage(pageGridLinesHorRight_IStiGridLinesHor.Image, true);
            pageGridLinesHor_IStiGridLinesHor.Image = StiImageResizer.GetImage(pageGridLinesHor_IStiGridLinesHor.Image, true);
            pageGridLinesHor_IStiRadarGridLinesHor.Image = StiImageResizer.GetImage(pageGridLinesHor_IStiRadarGridLinesHor.Image, true);
            pageGridLinesVert_IStiGridLinesVert.Image = StiImageResizer.GetImage(pageGridLinesVert_IStiGridLinesVert.Image, true);
            pageGridLinesVert_IStiRadarGridLinesVert.Image = StiImageResizer.GetImage(pageGridLinesVert_IStiRadarGridLinesVert.Image, true);
            pageInterlacingHorRadar_IStiInterlacingHor.Image = StiImageResizer.GetImage(pageInterlacingHorRadar_IStiInterlacingHor.Image, true);
            pageInterlacingHor_IStiInterlacingHor.Image = StiImageResizer.GetImage(pageInterlacingHor_IStiInterlacingHor.Image, true);
            pageInterlacingVertRadar_IStiInterlacingVert.Image = StiImageResizer.GetImage(pageInterlacingVertRadar_IStiInterlacingVert.Image, true);
            pageInterlacingVert_IStiInterlacingVert.Image = StiImageResizer.GetImage(pageInterlacingVert_IStiInterlacingVert.Image, true);
            pageXAxis_IStiXAxis.Image = StiImageResizer.GetImage(pageXAxis_IStiXAxis.Image, true);
            pageXAxis_IStiXRadarAxis.Image = StiImageResizer.GetImage(pageXAxis_IStiXRadarAxis.Image, true);
            pageXTopAxis_IStiXAxis.Image = StiImageResizer.GetImage(pageXTopAxis_IStiXAxis.Image, true);
            pageYAxis_IStiYAxis.Image = StiImageResizer.GetImage(pageYAxis_IStiYAxis.Image, true);
            pageYAxis_IStiYRadarAxis.Image = StiImageResizer.GetImage(pageYAxis_IStiYRadarAxis.Image, true);
            pageYRightAxis_IStiYAxis.Image = StiImageResizer.GetImage(pageYRightAxis_IStiYAxis.Image, true);
        }

        /// <summary>
        /// Can be called again when the chart's area may have changed; the page visibility and Tag
        /// bindings are rebuilt from scratch only for a new area object.
        /// </summary>
        internal void BuildArea()
        {
            // A repeat call for the same area returns here and keeps the current tab and the Tag
            // objects bound earlier. A new area object, even of the same type, rebinds the pages
            // to its own axes and grid lines.
            if (this.lastArea == (object)this.chartWindow.Chart.Area) return;
            // Recorded before the pages are rebuilt; the cast to object in the test above makes
            // that test a reference comparison.
            this.lastArea = this.chartWindow.Chart.Area;

            // Returns to the first page before the other pages are hidden, so the current
            // selection is never a page that is about to disappear.
            this.TabControl.SelectedIndex = 0;

            // Every page except pageCommon is hidden first, so pages shown for a previous area do
            // not stay visible for the new one.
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

            bool CanGridLinesHor = false;
            bool CanGridLinesHorRight = false;
            bool CanGridLinesVert = false;

            bool CanInterlacingHor = false;
            bool CanInterlacingVert = false;

            bool CanInterlacingHorRadar = false;
            bool CanInterlacingVertRadar = false;

            bool CanXAxis = false;
            bool CanXTopAxis = false;
            bool CanYAxis = false;
            bool CanYRightAxis = false;

            bool CanGridLinesHorRadar = false;
            bool CanGridLinesVertRadar = false;

            bool CanXAxisRadar = false;
            bool CanYAxisRadar = false;

            // The flags below are set by type tests on this area; if it matches none of the six
            // types, every flag stays false and only pageCommon remains visible.
            IStiArea area = this.chartWindow.Chart.Area;

            // Clustered and stacked column areas enable all nine axis-area pages, including the
            // top X axis and the right Y axis.
            if (area is StiClusteredColumnArea)
            {
                CanGridLinesHor = true;
                CanGridLinesHorRight = true;
                CanGridLinesVert = true;

                CanInterlacingHor = true;
                CanInterlacingVert = true;

                CanXAxis = true;
                CanXTopAxis = true;
                CanYAxis = true;
                CanYRightAxis = true;
            }

            // Waterfall areas enable seven of the nine axis-area pages: with a StiWaterfallArea,
            // XTopAxis and YRightAxis stay false, so those two pages stay hidden while the three
            // grid-line, two interlacing, X axis and Y axis pages are shown.
            if (area is StiWaterfallArea)
            {
                CanGridLinesHor = true;
                CanGridLinesHorRight = true;
                CanGridLinesVert = true;

                CanInterlacingHor = true;
                CanInterlacingVert = true;

                CanXAxis = true;
                CanYAxis = true;
            }

            // The three radar area types enable the same six radar pages and none of the axis-area
            // pages.
            if (area is StiRadarAreaArea)
            {
                CanInterlacingHorRadar = true;
                CanInterlacingVertRadar = true;

                CanGridLinesHorRadar = true;
                CanGridLinesVertRadar = true;

                CanXAxisRadar = true;
                CanYAxisRadar = true;
            }

            if (area is StiRadarLineArea)
            {
                CanInterlacingHorRadar = true;
                CanInterlacingVertRadar = true;

                CanGridLinesHorRadar = true;
                CanGridLinesVertRadar = true;

                CanXAxisRadar = true;
                CanYAxisRadar = true;
            }

            if (area is StiRadarPointArea)
            {
                CanInterlacingHorRadar = true;
                CanInterlacingVertRadar = true;

                CanGridLinesHorRadar = true;
                CanGridLinesVertRadar = true;

                CanXAxisRadar = true;
                CanYAxisRadar = true;
            }

            // Same page set as the clustered column case.
            if (area is StiStackedColumnArea)
            {
                CanGridLinesHor = true;
                CanGridLinesHorRight = true;
                CanGridLinesVert = true;

                CanInterlacingHor = true;
                CanInterlacingVert = true;

                CanXAxis = true;
                CanXTopAxis = true;
                CanYAxis = true;
                CanYRightAxis = true;
            }

            // Each enabled page is made visible and gets in its Tag the object the property grid
            // will edit when that page is selected; the cast assumes the area implements
            // IStiAxisArea for every axis-area flag.
            if (CanGridLinesHor)
            {
                this.pageGridLinesHor_IStiGridLinesHor.Invisible = false;
                this.pageGridLinesHor_IStiGridLinesHor.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).GridLinesHor;
            }

            if (CanGridLinesHorRight)
            {
                this.pageGridLinesHorRight_IStiGridLinesHor.Invisible = false;
                this.pageGridLinesHorRight_IStiGridLinesHor.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).GridLinesHorRight;
            }

            if (CanGridLinesVert)
            {
                this.pageGridLinesVert_IStiGridLinesVert.Invisible = false;
                this.pageGridLinesVert_IStiGridLinesVert.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).GridLinesVert;
            }

            // Reads InterlacingHor through whichever of IStiAxisArea or IStiRadarArea the area
            // implements.
            if (CanInterlacingHor)
            {
                this.pageInterlacingHor_IStiInterlacingHor.Invisible = false;
                if (this.chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).InterlacingHor;
                else
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).InterlacingHor;
            }

            if (CanInterlacingVert)
            {
                this.pageInterlacingVert_IStiInterlacingVert.Invisible = false;
                if (this.chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).InterlacingVert;
                else
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).InterlacingVert;
            }

            // The radar interlacing pages are separate page objects from the axis-area ones, but
            // take the same kind of sub-object from IStiRadarArea.
            if (CanInterlacingHorRadar)
            {
                this.pageInterlacingHorRadar_IStiInterlacingHor.Invisible = false;
                this.pageInterlacingHorRadar_IStiInterlacingHor.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).InterlacingHor;
            }

            if (CanInterlacingVertRadar)
            {
                this.pageInterlacingVertRadar_IStiInterlacingVert.Invisible = false;
                this.pageInterlacingVertRadar_IStiInterlacingVert.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).InterlacingVert;
            }

            if (CanXAxis)
            {
                this.pageXAxis_IStiXAxis.Invisible = false;
                this.pageXAxis_IStiXAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).XAxis;
            }

            if (CanXTopAxis)
            {
                this.pageXTopAxis_IStiXAxis.Invisible = false;
                this.pageXTopAxis_IStiXAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).XTopAxis;
            }

            if (CanYAxis)
            {
                this.pageYAxis_IStiYAxis.Invisible = false;
                this.pageYAxis_IStiYAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).YAxis;
            }

            if (CanYRightAxis)
            {
                this.pageYRightAxis_IStiYAxis.Invisible = false;
                this.pageYRightAxis_IStiYAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).YRightAxis;
            }

            // The radar grid-line and axis pages read their objects through IStiRadarArea instead
            // of IStiAxisArea.
            if (CanGridLinesHorRadar)
            {
                this.pageGridLinesHor_IStiRadarGridLinesHor.Invisible = false;
                this.pageGridLinesHor_IStiRadarGridLinesHor.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).GridLinesHor;
            }

            if (CanGridLinesVertRadar)
            {
                this.pageGridLinesVert_IStiRadarGridLinesVert.Invisible = false;
                this.pageGridLinesVert_IStiRadarGridLinesVert.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).GridLinesVert;
            }

            if (CanXAxisRadar)
            {
                this.pageXAxis_IStiXRadarAxis.Invisible = false;
                this.pageXAxis_IStiXRadarAxis.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).XAxis;
            }

            if (CanYAxisRadar)
            {
                this.pageYAxis_IStiYRadarAxis.Invisible = false;
                this.pageYAxis_IStiYRadarAxis.Tag = ((IStiRadarArea)this.chartWindow.Chart.Area).YAxis;
            }
        }

        /// <summary>
        /// Index 0 is pageCommon, the first page added to the tab control, which edits the whole
        /// area; every other page edits the sub-object stored in its Tag by the last BuildArea run.
        /// </summary>
        internal void CheckPropertyGridValue()
        {
            if (this.TabControl.SelectedIndex == 0)
                this.chartWindow.PropertyGrid.SelectedObject = this.chartWindow.Chart.Area;
            else
                this.chartWindow.PropertyGrid.SelectedObject = this.TabControl.SelectedTab.Tag;
        }

        #region StiCloudAreaControl
        /// <summary>
        /// Wired to SelectedIndexChanged in InitializeComponent and also called directly from the
        /// constructor.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.CheckPropertyGridValue();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the components container when present, then lets the base class dispose the tab
        /// control and its pages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Container for non-control components; Dispose handles it only when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiCloudAreaControl));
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
            this.TabControl.Padding = new System.Windows.Forms.Padding(0, 0, 119, 0);
            this.TabControl.ScrollHeight = 0;
            this.TabControl.ScrollWidth = 100;
            this.TabControl.Size = new System.Drawing.Size(600, 1400);
            this.TabControl.TabIndex = 1;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleInLine = false;
            this.TabControl.TitlePosition = Stimulsoft.Controls.StiTabTitlePosition.TopCenter;
            this.TabControl.TitleWidth = 110;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // pageCommon
            // 
            this.pageCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCommon.Image = ((System.Drawing.Image)(resources.GetObject("pageCommon.Image")));
            this.pageCommon.InvisibleVisible = true;
            this.pageCommon.Location = new System.Drawing.Point(0, 0);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageCommon.Size = new System.Drawing.Size(481, 1400);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Common";
            this.pageCommon.Visible = false;
            // 
            // pageXAxis_IStiXAxis
            // 
            this.pageXAxis_IStiXAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageXAxis_IStiXAxis.Image = ((System.Drawing.Image)(resources.GetObject("pageXAxis_IStiXAxis.Image")));
            this.pageXAxis_IStiXAxis.InvisibleVisible = true;
            this.pageXAxis_IStiXAxis.Location = new System.Drawing.Point(0, 0);
            this.pageXAxis_IStiXAxis.Name = "pageXAxis_IStiXAxis";
            this.pageXAxis_IStiXAxis.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageXAxis_IStiXAxis.Size = new System.Drawing.Size(481, 1400);
            this.pageXAxis_IStiXAxis.TabIndex = 1;
            this.pageXAxis_IStiXAxis.Text = "XAxis_IStiXAxis";
            this.pageXAxis_IStiXAxis.Visible = false;
            // 
            // pageXAxis_IStiXRadarAxis
            // 
            this.pageXAxis_IStiXRadarAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageXAxis_IStiXRadarAxis.Image = ((System.Drawing.Image)(resources.GetObject("pageXAxis_IStiXRadarAxis.Image")));
            this.pageXAxis_IStiXRadarAxis.InvisibleVisible = true;
            this.pageXAxis_IStiXRadarAxis.Location = new System.Drawing.Point(0, 0);
            this.pageXAxis_IStiXRadarAxis.Name = "pageXAxis_IStiXRadarAxis";
            this.pageXAxis_IStiXRadarAxis.Padding = new System.Windows.Forms.Padding(4);
            this.pageXAxis_IStiXRadarAxis.Size = new System.Drawing.Size(481, 1400);
            this.pageXAxis_IStiXRadarAxis.TabIndex = 2;
            this.pageXAxis_IStiXRadarAxis.Text = "XAxis_IStiXRadarAxis";
            this.pageXAxis_IStiXRadarAxis.Visible = false;
            // 
            // pageYAxis_IStiYAxis
            // 
            this.pageYAxis_IStiYAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageYAxis_IStiYAxis.Image = ((System.Drawing.Image)(resources.GetObject("pageYAxis_IStiYAxis.Image")));
            this.pageYAxis_IStiYAxis.InvisibleVisible = true;
            this.pageYAxis_IStiYAxis.Location = new System.Drawing.Point(0, 0);
            this.pageYAxis_IStiYAxis.Margin = new System.Windows.Forms.Padding(0);
            this.pageYAxis_IStiYAxis.Name = "pageYAxis_IStiYAxis";
            this.pageYAxis_IStiYAxis.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageYAxis_IStiYAxis.Size = new System.Drawing.Size(481, 1400);
            this.pageYAxis_IStiYAxis.TabIndex = 3;
            this.pageYAxis_IStiYAxis.Text = "YAxis_IStiYAxis";
            this.pageYAxis_IStiYAxis.Visible = false;
            // 
            // pageXTopAxis_IStiXAxis
            // 
            this.pageXTopAxis_IStiXAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageXTopAxis_IStiXAxis.Image = ((System.Drawing.Image)(resources.GetObject("pageXTopAxis_IStiXAxis.Image")));
            this.pageXTopAxis_IStiXAxis.InvisibleVisible = true;
            this.pageXTopAxis_IStiXAxis.Location = new System.Drawing.Point(0, 0);
            this.pageXTopAxis_IStiXAxis.Margin = new System.Windows.Forms.Padding(0);
            this.pageXTopAxis_IStiXAxis.Name = "pageXTopAxis_IStiXAxis";
            this.pageXTopAxis_IStiXAxis.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageXTopAxis_IStiXAxis.Size = new System.Drawing.Size(481, 1400);
            this.pageXTopAxis_IStiXAxis.TabIndex = 4;
            this.pageXTopAxis_IStiXAxis.Text = "XTopAxis_IStiXAxis";
            this.pageXTopAxis_IStiXAxis.Visible = false;
            // 
            // pageYRightAxis_IStiYAxis
            // 
            this.pageYRightAxis_IStiYAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageYRightAxis_IStiYAxis.Image = ((System.Drawing.Image)(resources.GetObject("pageYRightAxis_IStiYAxis.Image")));
            this.pageYRightAxis_IStiYAxis.InvisibleVisible = true;
            this.pageYRightAxis_IStiYAxis.Location = new System.Drawing.Point(0, 0);
            this.pageYRightAxis_IStiYAxis.Name = "pageYRightAxis_IStiYAxis";
            this.pageYRightAxis_IStiYAxis.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageYRightAxis_IStiYAxis.Size = new System.Drawing.Size(481, 1400);
            this.pageYRightAxis_IStiYAxis.TabIndex = 3;
            this.pageYRightAxis_IStiYAxis.Text = "YRightAxis_IStiYAxis";
            this.pageYRightAxis_IStiYAxis.Visible = false;
            // 
            // pageYAxis_IStiYRadarAxis
            // 
            this.pageYAxis_IStiYRadarAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageYAxis_IStiYRadarAxis.Image = ((System.Drawing.Image)(resources.GetObject("pageYAxis_IStiYRadarAxis.Image")));
            this.pageYAxis_IStiYRadarAxis.InvisibleVisible = true;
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
            this.pageGridLinesHor_IStiGridLinesHor.Image = ((System.Drawing.Image)(resources.GetObject("pageGridLinesHor_IStiGridLinesHor.Image")));
            this.pageGridLinesHor_IStiGridLinesHor.InvisibleVisible = true;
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
            this.pageGridLinesVert_IStiGridLinesVert.Image = ((System.Drawing.Image)(resources.GetObject("pageGridLinesVert_IStiGridLinesVert.Image")));
            this.pageGridLinesVert_IStiGridLinesVert.InvisibleVisible = true;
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
            this.pageGridLinesHorRight_IStiGridLinesHor.Image = ((System.Drawing.Image)(resources.GetObject("pageGridLinesHorRight_IStiGridLinesHor.Image")));
            this.pageGridLinesHorRight_IStiGridLinesHor.InvisibleVisible = true;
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
            this.pageGridLinesHor_IStiRadarGridLinesHor.Image = ((System.Drawing.Image)(resources.GetObject("pageGridLinesHor_IStiRadarGridLinesHor.Image")));
            this.pageGridLinesHor_IStiRadarGridLinesHor.InvisibleVisible = true;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Location = new System.Drawing.Point(0, 0);
            this.pageGridLinesHor_IStiRadarGridLinesHor.Name = "pageGridLinesHor_IStiRadarGridLinesHor";
            this.pageGridLinesHor_IStiRadarGridLinesHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageGridLinesHor_IStiRadarGridLinesHor.Size = new System.Drawing.Size(481, 1400);
            this.pageGridLinesHor_IStiRadarGridLinesHor.TabIndex = 4;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Text = "GridLinesHor_IStiRadarGridLinesHor";
            this.pageGridLinesHor_IStiRadarGridLinesHor.Visible = false;
            // 
            // pageGridLinesVert_IStiRadarGridLinesVert
            // 
            this.pageGridLinesVert_IStiRadarGridLinesVert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Image = ((System.Drawing.Image)(resources.GetObject("pageGridLinesVert_IStiRadarGridLinesVert.Image")));
            this.pageGridLinesVert_IStiRadarGridLinesVert.InvisibleVisible = true;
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
            this.pageInterlacingHor_IStiInterlacingHor.Image = ((System.Drawing.Image)(resources.GetObject("pageInterlacingHor_IStiInterlacingHor.Image")));
            this.pageInterlacingHor_IStiInterlacingHor.InvisibleVisible = true;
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
            this.pageInterlacingVert_IStiInterlacingVert.Image = ((System.Drawing.Image)(resources.GetObject("pageInterlacingVert_IStiInterlacingVert.Image")));
            this.pageInterlacingVert_IStiInterlacingVert.InvisibleVisible = true;
            this.pageInterlacingVert_IStiInterlacingVert.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingVert_IStiInterlacingVert.Name = "pageInterlacingVert_IStiInterlacingVert";
            this.pageInterlacingVert_IStiInterlacingVert.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingVert_IStiInterlacingVert.Size = new System.Drawing.Size(481, 1400);
            this.pageInterlacingVert_IStiInterlacingVert.TabIndex = 4;
            this.pageInterlacingVert_IStiInterlacingVert.Text = "InterlacingVert_IStiInterlacingVert";
            this.pageInterlacingVert_IStiInterlacingVert.Visible = false;
            // 
            // pageInterlacingHorRadar_IStiInterlacingHor
            // 
            this.pageInterlacingHorRadar_IStiInterlacingHor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Image = ((System.Drawing.Image)(resources.GetObject("pageInterlacingHorRadar_IStiInterlacingHor.Image")));
            this.pageInterlacingHorRadar_IStiInterlacingHor.InvisibleVisible = true;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingHorRadar_IStiInterlacingHor.Name = "pageInterlacingHorRadar_IStiInterlacingHor";
            this.pageInterlacingHorRadar_IStiInterlacingHor.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingHorRadar_IStiInterlacingHor.Size = new System.Drawing.Size(481, 1400);
            this.pageInterlacingHorRadar_IStiInterlacingHor.TabIndex = 4;
            this.pageInterlacingHorRadar_IStiInterlacingHor.Text = "InterlacingHor_IStiInterlacingHor";
            this.pageInterlacingHorRadar_IStiInterlacingHor.Visible = false;
            // 
            // pageInterlacingVertRadar_IStiInterlacingVert
            // 
            this.pageInterlacingVertRadar_IStiInterlacingVert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInterlacingVertRadar_IStiInterlacingVert.Image = ((System.Drawing.Image)(resources.GetObject("pageInterlacingVertRadar_IStiInterlacingVert.Image")));
            this.pageInterlacingVertRadar_IStiInterlacingVert.InvisibleVisible = true;
            this.pageInterlacingVertRadar_IStiInterlacingVert.Location = new System.Drawing.Point(0, 0);
            this.pageInterlacingVertRadar_IStiInterlacingVert.Name = "pageInterlacingVertRadar_IStiInterlacingVert";
            this.pageInterlacingVertRadar_IStiInterlacingVert.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageInterlacingVertRadar_IStiInterlacingVert.Size = new System.Drawing.Size(481, 1400);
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
        /// <summary>
        /// The order in which pages are added to this control sets their indexes, and
        /// CheckPropertyGridValue depends on pageCommon being added first.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulator TabControl;
        /// <summary>
        /// The one page BuildArea never hides; selecting it puts the whole chart area into the
        /// property grid.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageCommon;
        /// <summary>
        /// Shown for clustered column, stacked column and waterfall areas, with the area's XAxis in
        /// its Tag.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageXAxis_IStiXAxis;
        /// <summary>
        /// Shown for radar area, radar line and radar point areas, with the radar area's XAxis in
        /// its Tag.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageXAxis_IStiXRadarAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageYAxis_IStiYAxis;
        /// <summary>
        /// Shown only for clustered and stacked column areas; waterfall areas leave it hidden.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageXTopAxis_IStiXAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageYRightAxis_IStiYAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageYAxis_IStiYRadarAxis;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesHor_IStiGridLinesHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesVert_IStiGridLinesVert;
        /// <summary>
        /// Shown for clustered column, stacked column and waterfall areas, with GridLinesHorRight
        /// in its Tag.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesHorRight_IStiGridLinesHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesHor_IStiRadarGridLinesHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageGridLinesVert_IStiRadarGridLinesVert;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingHor_IStiInterlacingHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingVert_IStiInterlacingVert;
        /// <summary>
        /// Shown for the three radar area types, with the radar area's InterlacingHor in its Tag;
        /// its caption matches pageInterlacingHor_IStiInterlacingHor.
        /// </summary>
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingHorRadar_IStiInterlacingHor;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageInterlacingVertRadar_IStiInterlacingVert;
        #endregion
    }
}
