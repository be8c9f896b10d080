/*
 * Shows the area settings of a chart as a set of tabs and passes the object that the selected tab
 * stands for to the chart window's property grid. The constructor hides every axis, grid-line and
 * interlacing tab, sets captions and icons, and defers building until the control is loaded.
 * BuildArea checks the concrete type of the chart's area to decide which tabs to show, and stores
 * on each shown tab's Tag the matching object read from that area. When the tab selection changes,
 * CheckPropertyGridValue puts either the area itself or the selected tab's Tag into the grid. The
 * lastArea field ties these steps together, so a tab set is rebuilt only when the area instance
 * changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiCloudAreaControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The owning window is read again on every BuildArea and CheckPropertyGridValue call, so
        /// those methods always work on the window's current Chart.Area rather than a copy taken at
        /// construction.
        /// </summary>
        private StiCloudChartWindow chartWindow;
        /// <summary>
        /// Captured once from the window; CheckPropertyGridValue replaces its SelectedObjects each
        /// time the selected tab changes.
        /// </summary>
        private StiPropertyGrid propertyGrid;

        /// <summary>
        /// This holds the area the pages were last built for; it starts null, so the first
        /// BuildArea always builds.
        /// </summary>
        private object lastArea;
        #endregion

        #region Constructors
        /// <summary>
        /// The window must already expose its PropertyGrid, because the grid is read here before
        /// any other setup runs.
        /// </summary>
        public StiCloudAreaControl(StiCloudChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            this.propertyGrid = chartWindow.PropertyGrid;

            // The page fields used below are created from the markup in InitializeComponent, so
            // every line that touches them has to come after this call.
            this.InitializeComponent();

            // In the visual designer the control stops here, with no hidden tabs, no Loaded
            // handler, no captions and no icons, so the designer shows the markup unchanged.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // All area-specific tabs start hidden until BuildArea decides which of them apply;
            // pageCommon is never hidden anywhere in this class, so it stays visible for every
            // area type.
            this.pageGridLinesHor_IStiGridLinesHor.Visibility = Visibility.Collapsed;
            this.pageGridLinesHorRight_IStiGridLinesHor.Visibility = Visibility.Collapsed;
            this.pageGridLinesVert_IStiGridLinesVert.Visibility = Visibility.Collapsed;
            this.pageInterlacingHor_IStiInterlacingHor.Visibility = Visibility.Collapsed;
            this.pageInterlacingVert_IStiInterlacingVert.Visibility = Visibility.Collapsed;
            this.pageXAxis_IStiXAxis.Visibility = Visibility.Collapsed;
            this.pageXTopAxis_IStiXAxis.Visibility = Visibility.Collapsed;
            this.pageYAxis_IStiYAxis.Visibility = Visibility.Collapsed;
            this.pageYRightAxis_IStiYAxis.Visibility = Visibility.Collapsed;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Visibility = Visibility.Collapsed;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Visibility = Visibility.Collapsed;
            this.pageXAxis_IStiXRadarAxis.Visibility = Visibility.Collapsed;
            this.pageYAxis_IStiYRadarAxis.Visibility = Visibility.Collapsed;
            
            // Building is deferred to Loaded, not done here in the constructor.
            this.Loaded += new RoutedEventHandler(ThisLoaded);
            
            Localize();
            DoScaling();
        }

        /// <summary>
        /// The radar grid-line and radar axis tabs reuse the same localization keys as their
        /// Cartesian counterparts, so both tabs in each pair show the same caption. Each branch in
        /// BuildArea turns on only one tab of such a pair.
        /// </summary>
        private void Localize()
        {
            this.pageCommon.Text = StiLocalization.Get("Chart", "Common");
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
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the medium-size icon for every tab. Unlike the captions, the radar tabs get their
        /// own radar icons, which tells them apart from the Cartesian tabs with the same text.
        /// </summary>
        private void DoScaling()
        {
            this.pageCommon.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartCommon(StiImageSize.Medium));
            this.pageXAxis_IStiXAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartXAxis(StiImageSize.Medium));
            this.pageXAxis_IStiXRadarAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarXAxis(StiImageSize.Medium));
            this.pageYAxis_IStiYAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartYAxis(StiImageSize.Medium));
            this.pageXTopAxis_IStiXAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartXTopAxis(StiImageSize.Medium));
            this.pageYRightAxis_IStiYAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartYRightAxis(StiImageSize.Medium));
            this.pageYAxis_IStiYRadarAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarYAxis(StiImageSize.Medium));
            this.pageGridLinesHor_IStiGridLinesHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartGridLinesHorizontal(StiImageSize.Medium));
            this.pageGridLinesVert_IStiGridLinesVert.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartGridLinesVertical(StiImageSize.Medium));
            this.pageGridLinesHorRight_IStiGridLinesHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartGridLinesHorizontalRight(StiImageSize.Medium));
            this.pageGridLinesHor_IStiRadarGridLinesHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarGridLinesHorizontal(StiImageSize.Medium));
            this.pageGridLinesVert_IStiRadarGridLinesVert.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarGridLinesVertical(StiImageSize.Medium));
            this.pageInterlacingHor_IStiInterlacingHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartInterlacingHorizontal(StiImageSize.Medium));
            this.pageInterlacingVert_IStiInterlacingVert.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartInterlacingVertical(StiImageSize.Medium));
        }
        
        /// <summary>
        /// Rebuilds the tab set for the chart's current area in two passes. The first pass collects
        /// one flag per tab from the area's type, and the second shows each flagged tab and binds
        /// it to its part of the area. Any area type not tested below gets no flags, so only the
        /// Common tab stays visible.
        /// </summary>
        internal void BuildArea()
        {
            // A rebuild is skipped while the area instance is unchanged. This keeps the user's
            // selected tab when the same area is shown again; a new area, even of the same type,
            // rebinds the pages to its own axes and grid lines.
            if (this.lastArea == (object)this.chartWindow.Chart.Area) return;

            // The new area is recorded before building, so a later call with the same instance
            // returns early at the check above.
            this.lastArea = this.chartWindow.Chart.Area;
            // Selection goes back to index 0, which CheckPropertyGridValue treats as the area
            // itself. The tab that was selected before may be about to be hidden.
            this.tabControl.SelectedIndex = 0;

            // Every tab is hidden again, so tabs left visible by an earlier area of another type
            // do not stay on screen.
            this.pageGridLinesHor_IStiGridLinesHor.Visibility = Visibility.Collapsed;
            this.pageGridLinesHorRight_IStiGridLinesHor.Visibility = Visibility.Collapsed;
            this.pageGridLinesVert_IStiGridLinesVert.Visibility = Visibility.Collapsed;
            this.pageInterlacingHor_IStiInterlacingHor.Visibility = Visibility.Collapsed;
            this.pageInterlacingVert_IStiInterlacingVert.Visibility = Visibility.Collapsed;
            this.pageXAxis_IStiXAxis.Visibility = Visibility.Collapsed;
            this.pageXTopAxis_IStiXAxis.Visibility = Visibility.Collapsed;
            this.pageYAxis_IStiYAxis.Visibility = Visibility.Collapsed;
            this.pageYRightAxis_IStiYAxis.Visibility = Visibility.Collapsed;
            this.pageGridLinesHor_IStiRadarGridLinesHor.Visibility = Visibility.Collapsed;
            this.pageGridLinesVert_IStiRadarGridLinesVert.Visibility = Visibility.Collapsed;
            this.pageXAxis_IStiXRadarAxis.Visibility = Visibility.Collapsed;
            this.pageYAxis_IStiYRadarAxis.Visibility = Visibility.Collapsed;

            // Several area types share the same tab set, so the flags are gathered first and then
            // applied once. This way each tab is made visible and bound only once, even if more
            // than one type test sets its flag.
            var isPage1GridLinesHor_IStiGridLinesHor = false;
            var isPage2GridLinesHorRight_IStiGridLinesHor = false;
            var isPage3GridLinesVert_IStiGridLinesVert = false;
            var isPage4InterlacingHor_IStiInterlacingHor = false;
            var isPage5InterlacingVert_IStiInterlacingVert = false;
            var isPage6XAxis_IStiXAxis = false;
            var isPage7XTopAxis_IStiXAxis = false;
            var isPage8YAxis_IStiYAxis = false;
            var isPage9YRightAxis_IStiYAxis = false;
            var isPage10GridLinesHor_IStiRadarGridLinesHor = false;
            var isPage11GridLinesVert_IStiRadarGridLinesVert = false;
            var isPage12XAxis_IStiXRadarAxis = false;
            var isPage13YAxis_IStiYRadarAxis = false;

            var area = chartWindow.Chart.Area;

            // Clustered and stacked column areas turn on the nine Cartesian tabs. For example, a
            // StiClusteredColumnArea sets flags 1 to 9 and ends up showing ten tabs, counting
            // Common.
            if (area is StiClusteredColumnArea)
            {
                isPage1GridLinesHor_IStiGridLinesHor = true;
                isPage2GridLinesHorRight_IStiGridLinesHor = true;
                isPage3GridLinesVert_IStiGridLinesVert = true;
                isPage4InterlacingHor_IStiInterlacingHor = true;
                isPage5InterlacingVert_IStiInterlacingVert = true;
                isPage6XAxis_IStiXAxis = true;
                isPage7XTopAxis_IStiXAxis = true;
                isPage8YAxis_IStiYAxis = true;
                isPage9YRightAxis_IStiYAxis = true;
            }

            // Each of the three radar area types turns on the four radar grid-line and axis tabs
            // plus the two interlacing tabs. For example, a StiRadarLineArea sets flags 4, 5 and
            // 10 to 13, giving seven visible tabs with Common.
            if (area is StiRadarAreaArea)
            {
                isPage10GridLinesHor_IStiRadarGridLinesHor = true;
                isPage11GridLinesVert_IStiRadarGridLinesVert = true;
                isPage4InterlacingHor_IStiInterlacingHor = true;
                isPage5InterlacingVert_IStiInterlacingVert = true;
                isPage12XAxis_IStiXRadarAxis = true;
                isPage13YAxis_IStiYRadarAxis = true;
            }

            if (area is StiRadarLineArea)
            {
                isPage10GridLinesHor_IStiRadarGridLinesHor = true;
                isPage11GridLinesVert_IStiRadarGridLinesVert = true;
                isPage4InterlacingHor_IStiInterlacingHor = true;
                isPage5InterlacingVert_IStiInterlacingVert = true;
                isPage12XAxis_IStiXRadarAxis = true;
                isPage13YAxis_IStiYRadarAxis = true;
            }

            if (area is StiRadarPointArea)
            {
                isPage10GridLinesHor_IStiRadarGridLinesHor = true;
                isPage11GridLinesVert_IStiRadarGridLinesVert = true;
                isPage4InterlacingHor_IStiInterlacingHor = true;
                isPage5InterlacingVert_IStiInterlacingVert = true;
                isPage12XAxis_IStiXRadarAxis = true;
                isPage13YAxis_IStiYRadarAxis = true;
            }

            if (area is StiStackedColumnArea)
            {
                isPage1GridLinesHor_IStiGridLinesHor = true;
                isPage2GridLinesHorRight_IStiGridLinesHor = true;
                isPage3GridLinesVert_IStiGridLinesVert = true;
                isPage4InterlacingHor_IStiInterlacingHor = true;
                isPage5InterlacingVert_IStiInterlacingVert = true;
                isPage6XAxis_IStiXAxis = true;
                isPage7XTopAxis_IStiXAxis = true;
                isPage8YAxis_IStiYAxis = true;
                isPage9YRightAxis_IStiYAxis = true;
            }

            // The Cartesian tabs cast the area to IStiAxisArea. The Tag keeps the object returned
            // by the area property, and CheckPropertyGridValue later passes that object to the
            // grid when this tab is selected.
            if (isPage1GridLinesHor_IStiGridLinesHor)
            {
                this.pageGridLinesHor_IStiGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHor_IStiGridLinesHor.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).GridLinesHor;
            }

            if (isPage2GridLinesHorRight_IStiGridLinesHor)
            {
                this.pageGridLinesHorRight_IStiGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHorRight_IStiGridLinesHor.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).GridLinesHorRight;
            }

            if (isPage3GridLinesVert_IStiGridLinesVert)
            {
                this.pageGridLinesVert_IStiGridLinesVert.Visibility = Visibility.Visible;
                this.pageGridLinesVert_IStiGridLinesVert.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).GridLinesVert;
            }

            // The interlacing tabs are shared by the Cartesian and radar families, so the cast is
            // picked at run time. IStiAxisArea is checked first, and IStiRadarArea is used
            // otherwise.
            if (isPage4InterlacingHor_IStiInterlacingHor)
            {
                this.pageInterlacingHor_IStiInterlacingHor.Visibility = Visibility.Visible;
                
                if (chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((IStiAxisArea)chartWindow.Chart.Area).InterlacingHor;
                else
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((IStiRadarArea)chartWindow.Chart.Area).InterlacingHor;
            }

            if (isPage5InterlacingVert_IStiInterlacingVert)
            {
                this.pageInterlacingVert_IStiInterlacingVert.Visibility = Visibility.Visible;

                if (chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((IStiAxisArea)chartWindow.Chart.Area).InterlacingVert;
                else
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((IStiRadarArea)chartWindow.Chart.Area).InterlacingVert;
            }

            if (isPage6XAxis_IStiXAxis)
            {
                this.pageXAxis_IStiXAxis.Visibility = Visibility.Visible;
                this.pageXAxis_IStiXAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).XAxis;
            }

            if (isPage7XTopAxis_IStiXAxis)
            {
                this.pageXTopAxis_IStiXAxis.Visibility = Visibility.Visible;
                this.pageXTopAxis_IStiXAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).XTopAxis;
            }

            if (isPage8YAxis_IStiYAxis)
            {
                this.pageYAxis_IStiYAxis.Visibility = Visibility.Visible;
                this.pageYAxis_IStiYAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).YAxis;
            }

            if (isPage9YRightAxis_IStiYAxis)
            {
                this.pageYRightAxis_IStiYAxis.Visibility = Visibility.Visible;
                this.pageYRightAxis_IStiYAxis.Tag = ((IStiAxisArea)this.chartWindow.Chart.Area).YRightAxis;
            }

            // The radar-only tabs read their objects through IStiRadarArea; only the three radar
            // type tests above set these flags.
            if (isPage10GridLinesHor_IStiRadarGridLinesHor)
            {
                this.pageGridLinesHor_IStiRadarGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHor_IStiRadarGridLinesHor.Tag = ((IStiRadarArea)chartWindow.Chart.Area).GridLinesHor;
            }

            if (isPage11GridLinesVert_IStiRadarGridLinesVert)
            {
                this.pageGridLinesVert_IStiRadarGridLinesVert.Visibility = Visibility.Visible;
                this.pageGridLinesVert_IStiRadarGridLinesVert.Tag = ((IStiRadarArea)chartWindow.Chart.Area).GridLinesVert;
            }

            if (isPage12XAxis_IStiXRadarAxis)
            {
                this.pageXAxis_IStiXRadarAxis.Visibility = Visibility.Visible;
                this.pageXAxis_IStiXRadarAxis.Tag = ((IStiRadarArea)chartWindow.Chart.Area).XAxis;
            }

            if (isPage13YAxis_IStiYRadarAxis)
            {
                this.pageYAxis_IStiYRadarAxis.Visibility = Visibility.Visible;
                this.pageYAxis_IStiYRadarAxis.Tag = ((IStiRadarArea)chartWindow.Chart.Area).YAxis;
            }
        }

        /// <summary>
        /// Index 0 edits the area itself. Any other index edits the Tag that BuildArea stored on
        /// the selected tab, which assumes every selectable tab is a StiRightTabItem.
        /// </summary>
        internal void CheckPropertyGridValue()
        {
            if (this.tabControl.SelectedIndex == 0)
                this.propertyGrid.SelectedObjects = new object[] { this.chartWindow.Chart.Area };
            else
                this.propertyGrid.SelectedObjects = new object[] { ((StiRightTabItem)this.tabControl.SelectedItem).Tag };
        }
        #endregion

        #region Handlers
        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control is put back into the
        /// visual tree. Removing the handler first makes this automatic build happen only on the
        /// first load.
        /// </summary>
        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(ThisLoaded);

            this.BuildArea();
        }

        /// <summary>
        /// Marking the event handled keeps this tab control's SelectionChanged from bubbling up to
        /// selector controls in the parents. The grid is then refreshed for the newly selected tab.
        /// </summary>
        private void tabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            CheckPropertyGridValue();
        }
        #endregion
    }
}
