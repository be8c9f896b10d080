/*
 * Shows a vertical tab strip in a chart window: one Common tab for the chart area itself, plus
 * axis, grid line and interlacing tabs that are shown only when the area type supports them. The
 * selected tab's object goes into the designer's shared property grid. The constructor takes that
 * grid shell from the window's designer, collapses every area-specific tab, loads icons and
 * localized captions, and waits for the first Loaded event before binding. BuildArea picks the
 * visible tabs from the concrete area type and stores each part object in its tab's Tag.
 * CheckPropertyGridValue then gives the shell either the area (first tab) or the selected tab's
 * Tag.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Chart
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudAreaControl : UserControl
    {	
		#region Methods
        /// <summary>
        /// Source of the chart whose Area is read on every build and selection check, and of the
        /// designer that owns the property grid.
        /// </summary>
        private StiCloudChartWindow chartWindow;
        /// <summary>
        /// Property grid shell shared with the designer's properties panel, so setting
        /// SelectedObject here changes what that panel shows.
        /// </summary>
        private PropertyGridV2Shell shell;
        public StiCloudAreaControl(StiCloudChartWindow chartWindow)
        {          
            this.chartWindow = chartWindow;
            // The window must already have its designer control and properties panel service in
            // place, because both are dereferenced here before the XAML is loaded.
            this.shell = chartWindow.DesignerControl.PropertiesPanelService.propertyGridShell;
            this.InitializeComponent();

            // Inside a visual XAML designer the control stops after loading its markup. No tab
            // hiding, Loaded hookup, icons or captions run there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            // All thirteen area-specific tabs start collapsed, so only the Common tab shows until
            // BuildArea chooses tabs for the real area.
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

            // Binding waits for Loaded; ThisLoaded removes this subscription so it runs only once.
            this.Loaded += ThisLoaded;
            DoScale();
            this.Localize();
        }

        /// <summary>
        /// Sets each tab caption from the localization tables. The radar tabs reuse the same keys
        /// as the cartesian ones, so both X axis tabs, for example, read the same text.
        /// </summary>
        private void Localize()
        {
            this.pageCommonLabel.Text = StiLocalization.Get("Chart", "Common");
            this.pageGridLinesHor_IStiGridLinesHorLabel.Text = StiLocalization.Get("PropertyMain", "GridLinesHor");
            this.pageGridLinesHorRight_IStiGridLinesHorLabel.Text = StiLocalization.Get("PropertyMain", "GridLinesHorRight");
            this.pageGridLinesVert_IStiGridLinesVertLabel.Text = StiLocalization.Get("PropertyMain", "GridLinesVert");
            this.pageInterlacingHor_IStiInterlacingHorLabel.Text = StiLocalization.Get("PropertyMain", "InterlacingHor");
            this.pageInterlacingVert_IStiInterlacingVertLabel.Text = StiLocalization.Get("PropertyMain", "InterlacingVert");
            this.pageXAxis_IStiXAxisLabel.Text = StiLocalization.Get("PropertyMain", "XAxis");
            this.pageXTopAxis_IStiXAxisLabel.Text = StiLocalization.Get("PropertyMain", "XTopAxis");
            this.pageYAxis_IStiYAxisLabel.Text = StiLocalization.Get("PropertyMain", "YAxis");
            this.pageYRightAxis_IStiYAxisLabel.Text = StiLocalization.Get("PropertyMain", "YRightAxis");
            this.pageGridLinesHor_IStiRadarGridLinesHorLabel.Text = StiLocalization.Get("PropertyMain", "GridLinesHor");
            this.pageGridLinesVert_IStiRadarGridLinesVertLabel.Text = StiLocalization.Get("PropertyMain", "GridLinesVert");
            this.pageXAxis_IStiXRadarAxisLabel.Text = StiLocalization.Get("PropertyMain", "XAxis");
            this.pageYAxis_IStiYRadarAxisLabel.Text = StiLocalization.Get("PropertyMain", "YAxis");
        }

        /// <summary>
        /// Assigns each tab its icon from the chart wizard image set. Unlike the captions, the
        /// radar tabs get their own radar icons here.
        /// </summary>
        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.pageCommonImage, StiDesignerWpfImages.ChartWizard.ChartCommon(), false);
            StiDesignerWpfImages.InitImage(this.pageXAxis_IStiXAxisImage, StiDesignerWpfImages.ChartWizard.XAxis(), false);
            StiDesignerWpfImages.InitImage(this.pageXAxis_IStiXRadarAxisImage, StiDesignerWpfImages.ChartWizard.RadarXAxis(), false);
            StiDesignerWpfImages.InitImage(this.pageYAxis_IStiYAxisImage, StiDesignerWpfImages.ChartWizard.YAxis(), false);
            StiDesignerWpfImages.InitImage(this.pageXTopAxis_IStiXAxisImage, StiDesignerWpfImages.ChartWizard.XTopAxis(), false);
            StiDesignerWpfImages.InitImage(this.pageYRightAxis_IStiYAxisImage, StiDesignerWpfImages.ChartWizard.YRightAxis(), false);
            StiDesignerWpfImages.InitImage(this.pageYAxis_IStiYRadarAxisImage, StiDesignerWpfImages.ChartWizard.RadarYAxis(), false);
            StiDesignerWpfImages.InitImage(this.pageGridLinesHor_IStiGridLinesHorImage, StiDesignerWpfImages.ChartWizard.GridLinesHorizontal(), false);
            StiDesignerWpfImages.InitImage(this.pageGridLinesVert_IStiGridLinesVertImage, StiDesignerWpfImages.ChartWizard.GridLinesVertical(), false);
            StiDesignerWpfImages.InitImage(this.pageGridLinesHorRight_IStiGridLinesHorImage, StiDesignerWpfImages.ChartWizard.GridLinesHorizontalRight(), false);
            StiDesignerWpfImages.InitImage(this.pageGridLinesHor_IStiRadarGridLinesHorImage, StiDesignerWpfImages.ChartWizard.RadarGridLinesHorizontal(), false);
            StiDesignerWpfImages.InitImage(this.pageGridLinesVert_IStiRadarGridLinesVertImage, StiDesignerWpfImages.ChartWizard.RadarGridLinesVertical(), false);
            StiDesignerWpfImages.InitImage(this.pageInterlacingHor_IStiInterlacingHorImage, StiDesignerWpfImages.ChartWizard.InterlacingHorizontal(), false);
            StiDesignerWpfImages.InitImage(this.pageInterlacingVert_IStiInterlacingVertImage, StiDesignerWpfImages.ChartWizard.InterlacingVertical(), false);
        }
        private Type lastAreaType = null;
        /// <summary>
        /// Area instance that the tabs were last bound to, compared by reference in BuildArea.
        /// </summary>
        private object lastArea = null;
        /// <summary>
        /// Resets the selection and collapses every tab, sets visibility flags from the area type,
        /// then shows and binds each flagged tab. For example, a stacked column area shows nine
        /// tabs, a radar line area shows six (two radar grid line, two interlacing, two radar
        /// axis), and an area that matches none of the five types leaves only Common visible.
        /// </summary>
        internal void BuildArea()
        {
            // Rebuilding happens only when the area instance changes, so calling this again for
            // the same area keeps the current tab selection and its Tag objects. A new area
            // instance, even of the same type, rebinds the tabs to its own axes and grid lines.
            if (this.lastArea == (object)this.chartWindow.Chart.Area) return;
            this.lastArea = this.chartWindow.Chart.Area;
            this.lastAreaType = this.chartWindow.Chart.Area.GetType();

            // The selection returns to the Common tab first, so a tab that is about to be
            // collapsed is not left selected.
            this.tabControl.SelectedIndex = 0;

            // Collapsing again is needed because the previous area may have shown tabs that the
            // new one does not support.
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

            bool isGridLinesHorVisible = false;
            bool isGridLinesHorRightVisible = false;
            bool isGridLinesVertVisible = false;
            bool isInterlacingHorVisible = false;
            bool isInterlacingVertVisible = false;
            bool isXAxisVisible = false;
            bool isXTopAxisVisible = false;
            bool isYAxisVisible = false;
            bool isYRightAxisVisible = false;
            bool isRadarGridLinesHorVisible = false;
            bool isRadarGridLinesVertVisible = false;
            bool isRadarXAxisVisible = false;
            bool isRadarYAxisVisible = false;            

            var area = this.chartWindow.Chart.Area;

            // These checks are independent ifs that only ever set flags to true, so their order
            // has no effect. An area matching more than one type gets the union of their tabs.
            if (area is StiClusteredColumnArea)
            {
                isGridLinesHorVisible = true;
                isGridLinesHorRightVisible = true;
                isGridLinesVertVisible = true;
                isInterlacingHorVisible = true;
                isInterlacingVertVisible = true;
                isXAxisVisible = true;
                isXTopAxisVisible = true;
                isYAxisVisible = true;
                isYRightAxisVisible = true;
            }
            if (area is StiRadarAreaArea)
            {
                isRadarGridLinesHorVisible = true;
                isRadarGridLinesVertVisible = true;
                isInterlacingHorVisible = true;
                isInterlacingVertVisible = true;
                isRadarXAxisVisible = true;
                isRadarYAxisVisible = true;
            }
            if (area is StiRadarLineArea)
            {
                isRadarGridLinesHorVisible = true;
                isRadarGridLinesVertVisible = true;
                isInterlacingHorVisible = true;
                isInterlacingVertVisible = true;
                isRadarXAxisVisible = true;
                isRadarYAxisVisible = true;
            }
            if (area is StiRadarPointArea)
            {
                isRadarGridLinesHorVisible = true;
                isRadarGridLinesVertVisible = true;
                isInterlacingHorVisible = true;
                isInterlacingVertVisible = true;
                isRadarXAxisVisible = true;
                isRadarYAxisVisible = true;
            }
            if (area is StiStackedColumnArea)
            {
				isGridLinesHorVisible = true;
                isGridLinesHorRightVisible = true;
                isGridLinesVertVisible = true;
                isInterlacingHorVisible = true;
                isInterlacingVertVisible = true;
                isXAxisVisible = true;
                isXTopAxisVisible = true;
                isYAxisVisible = true;
                isYRightAxisVisible = true;
            }

            // The cartesian tabs cast with as IStiAxisArea and read members directly. Only the two
            // column area checks set these flags, so those area types must implement IStiAxisArea.
            if (isGridLinesHorVisible)
            {
                this.pageGridLinesHor_IStiGridLinesHor.Visibility = Visibility.Visible;
                // The Tag holds the object returned by the area's GridLinesHor, which
                // CheckPropertyGridValue later passes to the shell when this tab is selected.
                this.pageGridLinesHor_IStiGridLinesHor.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).GridLinesHor;
            }

            if (isGridLinesHorRightVisible)
            {
                this.pageGridLinesHorRight_IStiGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHorRight_IStiGridLinesHor.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).GridLinesHorRight;
            }

            if (isGridLinesVertVisible)
            {
                this.pageGridLinesVert_IStiGridLinesVert.Visibility = Visibility.Visible;
                this.pageGridLinesVert_IStiGridLinesVert.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).GridLinesVert;
            }

            // Interlacing tabs are shared by both families, so the interface is chosen at runtime.
            // Areas implementing IStiAxisArea use it, and all others are read through
            // IStiRadarArea.
            if (isInterlacingHorVisible)
            {
                this.pageInterlacingHor_IStiInterlacingHor.Visibility = Visibility.Visible;
                if (this.chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).InterlacingHor;
                else
                    this.pageInterlacingHor_IStiInterlacingHor.Tag = (this.chartWindow.Chart.Area as IStiRadarArea).InterlacingHor;
            }

            if (isInterlacingVertVisible)
            {
                this.pageInterlacingVert_IStiInterlacingVert.Visibility = Visibility.Visible;
                if (this.chartWindow.Chart.Area is IStiAxisArea)
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).InterlacingVert;
                else
                    this.pageInterlacingVert_IStiInterlacingVert.Tag = (this.chartWindow.Chart.Area as IStiRadarArea).InterlacingVert;
            }

            if (isXAxisVisible)
            {
                this.pageXAxis_IStiXAxis.Visibility = Visibility.Visible;
                this.pageXAxis_IStiXAxis.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).XAxis;
            }

            if (isXTopAxisVisible)
            {
                this.pageXTopAxis_IStiXAxis.Visibility = Visibility.Visible;
                this.pageXTopAxis_IStiXAxis.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).XTopAxis;
            }

            if (isYAxisVisible)
            {
                this.pageYAxis_IStiYAxis.Visibility = Visibility.Visible;
                this.pageYAxis_IStiYAxis.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).YAxis;
            }

            if (isYRightAxisVisible)
            {
                this.pageYRightAxis_IStiYAxis.Visibility = Visibility.Visible;
                this.pageYRightAxis_IStiYAxis.Tag = (this.chartWindow.Chart.Area as IStiAxisArea).YRightAxis;
            }

            // The radar tabs are flagged only by the three radar area checks and are read through
            // IStiRadarArea.
            if (isRadarGridLinesHorVisible)
            {
                this.pageGridLinesHor_IStiRadarGridLinesHor.Visibility = Visibility.Visible;
                this.pageGridLinesHor_IStiRadarGridLinesHor.Tag = (this.chartWindow.Chart.Area as IStiRadarArea).GridLinesHor;
            }
            
            if (isRadarGridLinesVertVisible)
            {
                this.pageGridLinesVert_IStiRadarGridLinesVert.Visibility = Visibility.Visible;
                this.pageGridLinesVert_IStiRadarGridLinesVert.Tag = (this.chartWindow.Chart.Area as IStiRadarArea).GridLinesVert;
            }

            if (isRadarXAxisVisible)
            {
                this.pageXAxis_IStiXRadarAxis.Visibility = Visibility.Visible;
                this.pageXAxis_IStiXRadarAxis.Tag = (this.chartWindow.Chart.Area as IStiRadarArea).XAxis;
            }

            if (isRadarYAxisVisible)
            {
                this.pageYAxis_IStiYRadarAxis.Visibility = Visibility.Visible;
                this.pageYAxis_IStiYRadarAxis.Tag = (this.chartWindow.Chart.Area as IStiRadarArea).YAxis;
            }            
        }

        /// <summary>
        /// Index 0 is the Common tab and maps to the area itself. Every other tab must be a
        /// CloudVerticalTabItem whose Tag was set by BuildArea. For example, selecting the X Axis
        /// tab on a clustered column area puts that area's XAxis into the shell.
        /// </summary>
        internal void CheckPropertyGridValue()
        {
            if (this.tabControl.SelectedIndex == 0)
                this.shell.SelectedObject = this.chartWindow.Chart.Area;
            else
                this.shell.SelectedObject = (this.tabControl.SelectedItem as CloudVerticalTabItem).Tag;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribing first means later Loaded events do not rebuild again. Any further rebuilds
        /// must come from callers of the internal BuildArea.
        /// </summary>
        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= ThisLoaded;
            this.BuildArea();
        }
        /// <summary>
        /// SelectionChanged is a bubbling routed event, so marking it handled keeps this tab change
        /// from reaching selectors further up the tree.
        /// </summary>
        private void tabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            this.CheckPropertyGridValue();
        }
        #endregion
    }
}
