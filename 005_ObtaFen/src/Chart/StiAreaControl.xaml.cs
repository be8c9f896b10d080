/*
 * Shows a tabbed editor for a chart's area inside the chart designer window: a Common tab plus
 * optional pages for grid lines, interlacing and axes, in both Cartesian and radar forms. The
 * constructor hides every optional page, sets the tab icons and sets localized captions. On the
 * first Loaded event it calls BuildArea, which shows only the pages that fit the area's concrete
 * type and stores in each page's Tag the sub-object that page edits. When the selected tab
 * changes, CheckPropertyGridValue gives the designer's shared property grid either the area itself
 * or that Tag, so BuildArea must have run first for the Tags to hold anything.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;

using ObtaFen.PropertyGrid;
using ObtaFen.Chart;
using Stimulsoft.Report.Chart;

using ObtaFen.Images;

#endregion

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    
    public partial class StiAreaControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning designer window; the source of the chart whose Area is edited and of the designer
        /// control that owns the property grid.
        /// </summary>
        private StiChartWindow chartWindow;
        /// <summary>
        /// Property grid shell of the designer's properties panel, shared with the rest of the
        /// designer; this control only replaces its SelectedObject.
        /// </summary>
        private PropertyGridV2Shell shell;
        #endregion

        #region Methods

        /// <summary>
        /// Area instance the pages were last built for. It starts as null, so if Chart.Area is also
        /// null on the first call, BuildArea returns at once and every optional page stays
        /// collapsed.
        /// </summary>
        private object lastArea;
        /// <summary>
        /// Rebuilds the visible pages for the current chart area, but only when the area instance
        /// differs from the last one built. A new area instance, even of the same type, is rebuilt,
        /// so the Tag values point at its own sub-objects.
        /// </summary>
        internal void BuildArea()
        {
            // Compares instances, not Type objects. Only the same area returns here.
            if (this.lastArea == (object)chartWindow.Chart.Area)
                return;

            // Recorded before the pages are rebuilt, so a second call for the same area becomes a
            // no-op.
            this.lastArea = chartWindow.Chart.Area;

            // Returns the selection to the Common tab before pages are hidden, so the selection
            // does not stay on a page that may collapse below.
            this.tabControl.SelectedIndex = 0;

            // Every optional page is collapsed again here, not only in the constructor, because a
            // new area may need fewer pages than the previous one.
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


            // One flag per page. The type checks below only set flags, and the blocks after them
            // act on the flags, so several type checks can add up without showing a page twice.
            bool xAxisArea = false;
            bool xyAxisArea = false;
            bool hasXTopAxis = false;
            bool hasYRightAxis = false;
            bool hasInterlacingHor = false;
            bool hasInterlacingVert = false;

            bool GridLinesHorOnly = false;
            bool GridLinesHorRightOnly = false;
            bool GridLinesVertOnly = false;

            bool RadarAreaArea = false;
            bool RadarGridLinesVertOnly = false;
            bool hasRadarXAxis = false;
            bool hasRadarYAxis = false;

            // An area matching none of the five types leaves every flag false, so only the Common
            // tab is visible.
            var area = chartWindow.Chart.Area;

            // Cartesian column areas get all axis, grid line and interlacing pages. The blocks
            // below cast straight to IStiAxisArea for these flags, so any type added here must
            // implement that interface or the cast throws InvalidCastException.
            if (area is StiClusteredColumnArea)
            {
                xAxisArea = true;
                xyAxisArea = true;
                GridLinesHorOnly = true;
                GridLinesHorRightOnly = true;
                GridLinesVertOnly = true;

                hasInterlacingHor = true;
                hasInterlacingVert = true;

                hasXTopAxis = true;
                hasYRightAxis = true;
            }
            // The three radar types set identical flags: radar grid lines, radar axes and
            // interlacing. The blocks below cast straight to IStiRadarArea for the radar flags.
            if (area is StiRadarAreaArea)
            {
                RadarAreaArea = true;
                RadarGridLinesVertOnly = true;

                hasInterlacingHor = true;
                hasInterlacingVert = true;

                hasRadarXAxis = true;
                hasRadarYAxis = true;
            }
            if (area is StiRadarLineArea)
            {
                RadarAreaArea = true;
                RadarGridLinesVertOnly = true;

                hasInterlacingHor = true;
                hasInterlacingVert = true;

                hasRadarXAxis = true;
                hasRadarYAxis = true;
            }
            if (area is StiRadarPointArea)
            {
                RadarAreaArea = true;
                RadarGridLinesVertOnly = true;

                hasInterlacingHor = true;
                hasInterlacingVert = true;

                hasRadarXAxis = true;
                hasRadarYAxis = true;
            }
            if (area is StiStackedColumnArea)
            {
                xAxisArea = true;
                xyAxisArea = true;
                GridLinesHorOnly = true;
                GridLinesHorRightOnly = true;
                GridLinesVertOnly = true;

                hasInterlacingHor = true;
                hasInterlacingVert = true;

                hasXTopAxis = true;
                hasYRightAxis = true;
            }

            // Each shown page gets as its Tag the matching sub-object of the area;
            // CheckPropertyGridValue later gives that object to the property grid when the page is
            // selected.
            if (GridLinesHorOnly)
            {
                this.pageGridLinesHor_IStiGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHor_IStiGridLinesHor.Tag = ((IStiAxisArea)chartWindow.Chart.Area).GridLinesHor;
            }

            if (GridLinesHorRightOnly)
            {
                this.pageGridLinesHorRight_IStiGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHorRight_IStiGridLinesHor.Tag = ((IStiAxisArea)chartWindow.Chart.Area).GridLinesHorRight;
            }

            if (GridLinesVertOnly)
            {
                this.pageGridLinesVert_IStiGridLinesVert.Visibility = Visibility.Visible;
                this.pageGridLinesVert_IStiGridLinesVert.Tag = ((IStiAxisArea)chartWindow.Chart.Area).GridLinesVert;
            }

            if (hasInterlacingHor)
            {
                this.pageInterlacingHor_IStiInterlacingHor.Visibility = Visibility.Visible;
                // Both Cartesian and radar areas show interlacing pages, so the source interface
                // is picked at run time. For example, a StiRadarLineArea that is not an
                // IStiAxisArea takes the IStiRadarArea branch.
                if (chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((IStiAxisArea)chartWindow.Chart.Area).InterlacingHor;
                else
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = ((IStiRadarArea)chartWindow.Chart.Area).InterlacingHor;
            }

            if (hasInterlacingVert)
            {
                this.pageInterlacingVert_IStiInterlacingVert.Visibility = Visibility.Visible;
                if (chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((IStiAxisArea)chartWindow.Chart.Area).InterlacingVert;
                else
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = ((IStiRadarArea)chartWindow.Chart.Area).InterlacingVert;
            }

            if (xAxisArea)
            {
                this.pageXAxis_IStiXAxis.Visibility = Visibility.Visible;
                this.pageXAxis_IStiXAxis.Tag = ((IStiAxisArea)chartWindow.Chart.Area).XAxis;
            }

            if (hasXTopAxis)
            {
                this.pageXTopAxis_IStiXAxis.Visibility = Visibility.Visible;
                this.pageXTopAxis_IStiXAxis.Tag = ((IStiAxisArea)chartWindow.Chart.Area).XTopAxis;
            }

            if (xyAxisArea)
            {
                this.pageYAxis_IStiYAxis.Visibility = Visibility.Visible;
                this.pageYAxis_IStiYAxis.Tag = ((IStiAxisArea)chartWindow.Chart.Area).YAxis;
            }

            if (hasYRightAxis)
            {
                this.pageYRightAxis_IStiYAxis.Visibility = Visibility.Visible;
                this.pageYRightAxis_IStiYAxis.Tag = ((IStiAxisArea)chartWindow.Chart.Area).YRightAxis;
            }

            // The radar grid line and axis pages are separate controls from the Cartesian ones, so
            // each page keeps its own Tag type.
            if (RadarAreaArea)
            {
                this.pageGridLinesHor_IStiRadarGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHor_IStiRadarGridLinesHor.Tag = ((IStiRadarArea)chartWindow.Chart.Area).GridLinesHor;
            }

            if (RadarGridLinesVertOnly)
            {
                this.pageGridLinesVert_IStiRadarGridLinesVert.Visibility = Visibility.Visible;
                this.pageGridLinesVert_IStiRadarGridLinesVert.Tag = ((IStiRadarArea)chartWindow.Chart.Area).GridLinesVert;
            }

            if (hasRadarXAxis)
            {
                this.pageXAxis_IStiXRadarAxis.Visibility = Visibility.Visible;
                this.pageXAxis_IStiXRadarAxis.Tag = ((IStiRadarArea)chartWindow.Chart.Area).XAxis;
            }

            if (hasRadarYAxis)
            {
                this.pageYAxis_IStiYRadarAxis.Visibility = Visibility.Visible;
                this.pageYAxis_IStiYRadarAxis.Tag = ((IStiRadarArea)chartWindow.Chart.Area).YAxis;
            }
        }

        /// <summary>
        /// Sends the property grid the object for the current tab. Index 0 is the Common tab, which
        /// edits the area as a whole; any other tab is cast to StiRightTabItem and its Tag, set by
        /// BuildArea, is shown. A hidden page never gets a Tag, and before BuildArea runs every Tag
        /// is unset.
        /// </summary>
        internal void CheckPropertyGridValue()
        {
            if (this.tabControl.SelectedIndex == 0)
            {
                shell.SelectedObject = chartWindow.Chart.Area;
            }
            else
            {
                shell.SelectedObject = ((StiRightTabItem)tabControl.SelectedItem).Tag;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Creates the area editor for the given chart window; the window must already expose its
        /// DesignerControl, because the shell is read from it before the XAML is loaded.
        /// </summary>
        public StiAreaControl(StiChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            shell = chartWindow.DesignerControl.PropertiesPanelService.PropertyGridShell;
            this.InitializeComponent();
            // In the visual designer, setup stops after InitializeComponent, so no pages are
            // hidden, no icons or captions are set and BuildArea is never hooked up.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Hides every optional page until BuildArea decides which ones the current area needs,
            // so none of them flash while the control first appears.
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
            
            // BuildArea waits for Loaded, so the area is read only when the control is actually
            // shown.
            this.Loaded += new System.Windows.RoutedEventHandler(this.This_Loaded);

            DoScaling();

            Localize();
        }

        /// <summary>
        /// Sets tab captions from the localization tables. Radar pages reuse the Cartesian keys, so
        /// the two versions of a page carry the same caption.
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

        /// <summary>
        /// Sets each tab's icon by turning a designer task image into a WPF image; the radar axis
        /// and radar grid line pages get radar-specific images, while the interlacing pages are
        /// shared by both kinds of area.
        /// </summary>
        private void DoScaling()
        {
            pageCommon.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartCommon());
            this.pageXAxis_IStiXAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartXAxis());
            this.pageXAxis_IStiXRadarAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarXAxis());
            this.pageYAxis_IStiYAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartYAxis());
            this.pageXTopAxis_IStiXAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartXTopAxis());
            this.pageYRightAxis_IStiYAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartYRightAxis());
            this.pageYAxis_IStiYRadarAxis.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarYAxis());
            this.pageGridLinesHor_IStiGridLinesHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartGridLinesHorizontal());
            this.pageGridLinesVert_IStiGridLinesVert.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartGridLinesVertical());
            this.pageGridLinesHorRight_IStiGridLinesHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartGridLinesHorizontalRight());
            this.pageGridLinesHor_IStiRadarGridLinesHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarGridLinesHorizontal());
            this.pageGridLinesVert_IStiRadarGridLinesVert.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartRadarGridLinesVertical());
            this.pageInterlacingHor_IStiInterlacingHor.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartInterlacingHorizontal());
            this.pageInterlacingVert_IStiInterlacingVert.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Tasks.ChartInterlacingVertical());
        }

        #region Event Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so later Loaded events, for example after the control is removed
            // and added again, do not trigger a build; after this, other code must call BuildArea
            // directly when the area changes.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            this.BuildArea();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so marking it handled keeps this tab
            // change from reaching selector controls higher up in the tree.
            e.Handled = true;
            CheckPropertyGridValue();
        }
        #endregion

        #endregion
    }
}
