/*
 * Edits a clone of a report chart in a tabbed dialog, so the original chart is untouched until the
 * user commits. On OK, or when the chart wizard is confirmed, the clone replaces the original at
 * the same position in the parent's component list. The constructor locks the designer's panels
 * and demotes the shared property grid, and closing the window restores both. Tab pages are built
 * on first selection and refreshed on later visits, and each tab moves the live chart sample to
 * its own grid cell. A chart with no series first shows a type picker, and picking a type adds one
 * default series.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Chart;
using ObtaFen.Chart.Editor;
using System.Windows.Controls;
using System.Windows.Input;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ObtaFen.PropertyGrid;
using System.Linq;
using Stimulsoft.Base.Services;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudChartWindow : StiWindow
    {
        public StiCloudChartWindow(StiDesignerControl designerControl, StiChart chart)
        {
            InitializeComponent();

            // In the visual designer, stop after InitializeComponent so the designer-control and
            // chart code below never runs.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.DesignerControl = designerControl;
            // The state returned by Lock is kept so OnWindowClosed can pass it back to Unlock; the
            // two calls must stay paired.
            this.windowState = this.DesignerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            // The property grid is marked as not the main one while this window is open;
            // OnWindowClosed sets it back to true.
            this.DesignerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;

            this.HelpUrl = "server-manual/index.html?reports_designer_charts_editor.htm";

            OriginalChart = chart;
            // Every edit goes to this clone, so cancelling or closing with Escape leaves
            // OriginalChart exactly as it was.
            Chart = (StiChart)chart.Clone();

            // The preview draws the clone and ignores the mouse, so clicks reach the controls
            // beneath it.
            chartSample = new StiChartSample(Chart) { IsHitTestVisible = false };
            // The grid that holds the sample starts spanning two columns and two rows;
            // UpdateSamplePosition later moves the sample itself inside it.
            this.gridSample.SetValue(Grid.ColumnSpanProperty, 2);
            this.gridSample.SetValue(Grid.RowSpanProperty, 2);
            this.gridSample.Children.Add(chartSample);

            Localize();
        }

        private StiPanelsState windowState;

        internal StiDesignerControl DesignerControl;
        internal StiChart OriginalChart;
        internal StiChart Chart;
        private StiCloudChartControl chartControl;
        private StiCloudSeriesControl seriesControl;
        private StiLabelsControl labelsControl;
        private StiCloudStylesControl stylesControl;
        private StiCloudAreaControl areaControl;
        private StiChartTypesControl typesWizardControl;
        private StiChartSample chartSample;
        private bool resDialogResult = false;

        #region Handlers

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this setup run only once, even if Loaded is raised again.
            this.Loaded -= OnWindowLoaded;

            // The chart page control is created hidden and inserted at index 0, ahead of the type
            // picker that may be added below it.
            this.chartControl = new StiCloudChartControl(this);
            this.chartControl.Visibility = System.Windows.Visibility.Collapsed;
            this.pageChartPanel.Children.Insert(0, this.chartControl);

            //new chart without series
            if (this.Chart.Series.Count == 0)
            {
                this.rightSeparator.Visibility = Visibility.Collapsed;

                this.typesWizardControl = new StiChartTypesControl();
                this.pageChartPanel.Children.Add(this.typesWizardControl);
                this.chartSample.Visibility = Visibility.Collapsed;
                // Filling the type picker is delayed by one 100 ms tick, so the window can finish
                // loading before the picker is populated.
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
                timer.Tick += timerTypesWizardControlTick;
                timer.Start();
            }
            else
            {
                this.chartControl.Visibility = System.Windows.Visibility.Visible;
                // With series already present, the picker is skipped and the tab at index 1 is
                // selected straight away.
                this.tabControl.SelectedIndex = 1;
            }

            // The sample is redrawn only when no picker is shown, because the picker branch hides
            // it.
            if (this.typesWizardControl == null)
                UpdateSample();

            this.DesignerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
            // From now on every property grid edit redraws the sample; the handler is removed in
            // OnWindowClosed.
            this.DesignerControl.PropertiesPanelService.propertyGridShell.ValueChanged += propertyGridChangeValue;
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.DesignerControl.PropertiesPanelService.propertyGridShell.ValueChanged -= propertyGridChangeValue;
            this.DesignerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;

            this.DesignerControl.Unlock(this.windowState);
        }

        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void propertyGridChangeValue(object sender, PropertyGridValueArgs e)
        {
            UpdateSample();
        }

        private async void timerTypesWizardControlTick(object sender, EventArgs e)
        {
            // The timer is stopped and unhooked first, so this handler runs a single time.
            var timer = (DispatcherTimer)sender;
            timer.Stop();
            timer.Tick -= timerTypesWizardControlTick;

            // The picker gets its own clone with constant lines removed, so it can draw previews
            // without touching Chart.
            var tempChart = (StiChart)this.Chart.Clone();
            tempChart.ConstantLines.Clear();

            // Only chart area services whose ServiceEnabled is true are offered as choices.
            var areas = StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled).ToArray();

            typesWizardControl.SetProperties(tempChart, areas);
            typesWizardControl.SelectionChanged += typesWizardControlSelectionChanged;

            await typesWizardControl.UpdateTypesAsync(null);
        }

        private void typesWizardControlSelectionChanged(object sender, StiCloudSeriesTypeEventArgs e)
        {
            // The picker is disabled and unhooked before anything else, so a second click cannot
            // add a second series.
            this.typesWizardControl.IsEnabled = false;
            this.typesWizardControl.SelectionChanged -= typesWizardControlSelectionChanged;
            this.pageChartPanel.Children.Remove(typesWizardControl);
            this.typesWizardControl = null;

            //add new series
            var series = (StiSeries)StiActivator.CreateObject(e.Area.GetDefaultSeriesType());
            this.Chart.Series.Add(series);
            // The new series takes the chart's style, with a colour the style picks for this
            // series from its series colours.
            series.Core.ApplyStyle(Chart.Style, Chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));

            this.chartControl.Visibility = System.Windows.Visibility.Visible;
        }

        private async void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Leaving the chart page while the picker is still shown throws the picker away
            // without adding a series, and shows the normal chart page instead.
            if (this.pageChart.IsChecked == false && typesWizardControl != null)
            {
                this.typesWizardControl.SelectionChanged -= typesWizardControlSelectionChanged;
                this.pageChartPanel.Children.Remove(typesWizardControl);
                this.typesWizardControl = null;
                this.chartControl.Visibility = System.Windows.Visibility.Visible;
            }

            if (this.pageChart.IsChecked == true)
            {
                // While the picker is shown, the sample spans four columns but is hidden, and the
                // separator is collapsed.
                if (typesWizardControl != null)
                    UpdateSamplePosition(0, 0, 2, 4, System.Windows.Visibility.Collapsed, System.Windows.Visibility.Hidden);
                else if (this.chartControl == null)
                    UpdateSamplePosition(0, 0, 2, 2, System.Windows.Visibility.Visible);
                else
                    this.chartControl.CheckSamplePosition();
            }
            else if (this.pageSeries.IsChecked == true)
            {
                // Each page control is created on its first visit and assigned as the page body;
                // later visits only refresh it.
                if (this.seriesControl == null)
                {
                    this.seriesControl = new StiCloudSeriesControl(this);
                    this.pageSeries.Body = this.seriesControl;
                }
                else
                {
                    this.seriesControl.CheckSamplePosition();
                }
            }
            else if (this.pageArea.IsChecked == true)
            {
                if (this.areaControl == null)
                {
                    this.areaControl = new StiCloudAreaControl(this);
                    this.pageArea.Body = this.areaControl;
                }
                else
                {
                    // The area page is rebuilt on each return, since edits on other tabs may have
                    // changed the chart.
                    this.areaControl.BuildArea();
                    this.areaControl.CheckPropertyGridValue();
                }
                UpdateSamplePosition(0, 0, 2, 2, System.Windows.Visibility.Visible);
            }
            else if (this.pageLabels.IsChecked == true)
            {
                if (this.labelsControl == null)
                {
                    // The labels page places the sample in the single cell at row 0, column 1.
                    UpdateSamplePosition(0, 1, 2, 1, System.Windows.Visibility.Visible);
                    this.labelsControl = new StiLabelsControl(this);
                    this.pageLabels.Body = this.labelsControl;
                }
                else
                {
                    this.labelsControl.UpdateSamplePosition();
                    // On a return visit the label list is rebuilt asynchronously before the
                    // property grid value is checked.
                    await this.labelsControl.BuildLabelsAsync();
                }
                this.labelsControl.CheckPropertyGridValue();
            }
            else if (this.pageStyles.IsChecked == true)
            {
                // The styles page moves the sample to row 1, column 1, spanning three columns, and
                // collapses the separator.
                UpdateSamplePosition(1, 1, 1, 3, System.Windows.Visibility.Collapsed);

                if (this.stylesControl == null)
                {
                    this.stylesControl = new StiCloudStylesControl(this);
                    this.pageStyles.Body = this.stylesControl;
                }
                else //update if activate without update
                {
                    await this.stylesControl.BuildStylesAsync(false);
                }

                this.stylesControl.CheckPropertyGridValue();
            }
            else
            {
                UpdateSamplePosition(0, 0, 2, 2, System.Windows.Visibility.Visible);
            }
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // Only pages the user actually opened have controls to save; pages never visited are
            // still null.
            if (this.seriesControl != null)
                this.seriesControl.Save();

            if (this.labelsControl != null)
                this.labelsControl.Save();

            // The clone takes the original's slot in the parent's component list, so the component
            // order is kept.
            int index = this.OriginalChart.Parent.Components.IndexOf(this.OriginalChart);
            this.OriginalChart.Parent.Components[index] = this.Chart;

            this.Chart.Select();

            if (this.DesignerControl.Report != null)
                this.DesignerControl.Report.IsModified = true;

            // Setting this property also closes the window.
            this.ResDialogResult = true;
        }

        private void buttonRunChartWizardClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The editor is hidden while the wizard is modal; it is shown again only if the wizard
            // is not confirmed.
            this.Hide();
            // The wizard works on the same clone, so anything it changes is what gets committed
            // below.
            var window = new StiCloudChartWizardWindow(this.Chart) { Owner = DesignerControl.Parameters.GetRootWindow() };
            window.ShowDialog();
            if (window.DialogResult == true)
            {
                int index = this.OriginalChart.Parent.Components.IndexOf(this.OriginalChart);
                this.OriginalChart.Parent.Components[index] = this.Chart;

                this.Chart.Select();

                if (this.DesignerControl.Report != null)
                    this.DesignerControl.Report.IsModified = true;

                this.ResDialogResult = true;
            }
            else
                this.Show();
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reading the property returns the stored flag, while setting it stores the value and
        /// closes the window at once.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
        }
        #endregion

        #region Methods.Localize
        public void Localize()
        {
            this.Title = StiLocalization.Get("Chart", "ChartEditorForm");
            // Replace removes the "&" access-key markers from the localized captions before they
            // are shown as button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonRunChartWizard.Content = StiLocalization.Get("Chart", "RunChartWizard").Replace("&", string.Empty);

            this.pageChart.Header = StiLocalization.Get("Components", "StiChart");
            this.pageSeries.Header = StiLocalization.Get("PropertyMain", "Series");
            this.pageLabels.Header = StiLocalization.Get("Chart", "Labels");
            this.pageArea.Header = StiLocalization.Get("Chart", "Area");
            this.pageStyles.Header = StiLocalization.Get("PropertyMain", "Styles");
        }
        #endregion

        #region Methods
        internal void UpdateSample()
        {
            this.chartSample.InvalidateVisual();
        }

        /// <summary>
        /// Any failure while converting the GDI+ bitmap gives null instead of an exception, so
        /// callers must check for null.
        /// </summary>
        internal static BitmapSource ConvertImageToWpfImage(Bitmap bmp)
        {
            try
            {
                return Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Places the sample by grid row, column and spans, and sets the separator's visibility;
        /// the sample itself is visible unless told otherwise, for example (1, 1, 1, 3, Collapsed)
        /// for the styles page.
        /// </summary>
        internal void UpdateSamplePosition(
            int row, 
            int col, 
            int rowSpan, 
            int colSpan, 
            Visibility showRightSeparator, 
            Visibility showSample = Visibility.Visible)
        {
            this.chartSample.SetValue(Grid.RowProperty, row);
            this.chartSample.SetValue(Grid.ColumnProperty, col);
            this.chartSample.SetValue(Grid.RowSpanProperty, rowSpan);
            this.chartSample.SetValue(Grid.ColumnSpanProperty, colSpan);

            this.rightSeparator.Visibility = showRightSeparator;
            this.chartSample.Visibility = showSample;
        }
        #endregion
    }
}
