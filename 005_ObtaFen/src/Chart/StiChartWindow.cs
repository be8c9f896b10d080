/*
 * Runs the chart editor dialog: it edits a clone of a chart component and, on OK, puts the clone
 * into the original chart's parent component collection at the original's index. The constructor
 * locks designer panels, clones the chart and places one shared sample preview in the layout grid.
 * On load, a chart with no series shows a chart type picker, which is filled by a 100 ms timer
 * tick; picking a type adds a default series and brings up the chart page. Each tab page control
 * is built on its first selection and refreshed on later ones, and each page moves the shared
 * sample to suit its layout. Closing the window restores the property grid and unlocks the
 * designer using the state saved in the constructor.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Chart.Editor;
using ObtaFen.Helpers;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public sealed partial class StiChartWindow : StiWindow
    {
        #region State
        /// <summary>
        /// State returned by DesignerControl.Lock in the constructor; OnWindowClosed hands it back
        /// to Unlock.
        /// </summary>
        private StiPanelsState windowState;

        /// <summary>
        /// Left untouched while the dialog is open; OK or a successful wizard run replaces it in
        /// its parent with Chart.
        /// </summary>
        internal StiChart OriginalChart;
        /// <summary>
        /// Clone that every page edits, so Cancel or Escape leaves the original chart unchanged.
        /// </summary>
        internal StiChart Chart;

        internal StiDesignerControl DesignerControl;
        #endregion

        #region Pages
        private StiChartControl chartControl;
        private StiSeriesControl seriesControl;
        private StiLabelsControl labelsControl;
        private StiStylesControl stylesControl;
        private StiAreaControl areaControl;
        private StiChartTypesControl typesWizardControl;
        /// <summary>
        /// Single preview shared by all pages; UpdateSamplePosition moves it between grid cells.
        /// </summary>
        private StiChartSample chartSample;
        #endregion

        public StiChartWindow(StiDesignerControl designerControl, StiChart chart)
        {
            this.InitializeComponent();

            // In design mode the constructor stops here, so DesignerControl, Chart and the sample
            // stay unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Icon = StiDesignerIconHelper.Get();

            this.DesignerControl = designerControl;

            this.windowState = this.DesignerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            // Reset to true in OnWindowClosed.
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            this.HelpUrl = StiHelpProvider.Report.ChartsEditor;
            this.OriginalChart = chart;
            this.Chart = (StiChart)chart.Clone();

            this.chartSample = new StiChartSample(this.Chart)
            {
                IsHitTestVisible = false
            };
            // The sample host spans two rows and two columns of the layout grid.
            this.gridSample.SetValue(Grid.ColumnSpanProperty, 2);
            this.gridSample.SetValue(Grid.RowSpanProperty, 2);
            this.gridSample.Children.Add(this.chartSample);

            this.Localize();
        }

        #region Properties
        private bool resDialogResult = false;
        /// <summary>
        /// Setting this closes the window, whether the value is true or false.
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

        #region Methods

        public void Localize()
        {
            this.Title = StiLocalization.Get("Chart", "ChartEditorForm");

            // Every ampersand is stripped from the localized text before it is used as button
            // content.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.buttonRunChartWizard.Content = StiLocalization.Get("Chart", "RunChartWizard").Replace("&", string.Empty);

            this.pageChart.Header = StiLocalization.Get("Components", "StiChart");
            this.pageSeries.Header = StiLocalization.Get("PropertyMain", "Series");
            this.pageLabels.Header = StiLocalization.Get("Chart", "Labels");
            this.pageArea.Header = StiLocalization.Get("Chart", "Area");
            this.pageStyles.Header = StiLocalization.Get("PropertyMain", "Styles");
        }

        internal void UpdateSample()
        {
            this.chartSample.InvalidateVisual();
        }

        /// <summary>
        /// Returns null if the conversion throws, so callers must handle a null image.
        /// </summary>
        internal static BitmapSource ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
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
        /// Sets the sample's grid row, column and spans; in WPF, Hidden keeps the sample's layout
        /// space while Collapsed gives it up.
        /// </summary>
        internal void UpdateSamplePosition(int row, int col, int rowSpan, int colSpan, Visibility showRightSeparator, Visibility showSample = Visibility.Visible)
        {
            this.chartSample.SetValue(Grid.RowProperty, row);
            this.chartSample.SetValue(Grid.ColumnProperty, col);
            this.chartSample.SetValue(Grid.RowSpanProperty, rowSpan);
            this.chartSample.SetValue(Grid.ColumnSpanProperty, colSpan);
            this.chartSample.Visibility = showSample;
        }

        #endregion

        #region Handles
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unhooked first so the setup runs once even if Loaded fires again.
            this.Loaded -= this.OnWindowLoaded;

            this.chartControl = new StiChartControl(this);
            this.chartControl.Visibility = Visibility.Collapsed;
            // The chart control is always created, collapsed, at index 0, so later code can rely
            // on it being non-null.
            this.pageChartPanel.Children.Insert(0, this.chartControl);

            // Example: a new chart with zero series gets the type picker, the sample is collapsed
            // and the picker is filled on the timer tick rather than here.
            if (this.Chart.Series.Count == 0)
            {
                this.typesWizardControl = new StiChartTypesControl();
                this.pageChartPanel.Children.Add(this.typesWizardControl);
                this.chartSample.Visibility = Visibility.Collapsed;

                var timer = new DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(100)
                };
                timer.Tick += this.timerTypesWizardControlTick;
                timer.Start();
            }
            else
            {
                this.chartControl.Visibility = Visibility.Visible;
                // With existing series the chart control is shown directly and tab index 1 is
                // selected.
                this.tabControl.SelectedIndex = 1;
            }

            // The sample is drawn here only when no type picker is showing; otherwise it is drawn
            // after a type is picked.
            if (this.typesWizardControl == null)
                this.UpdateSample();

            this.DesignerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
            // Every property grid edit redraws the sample; the handler is removed in
            // OnWindowClosed.
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.ValueChanged += this.propertyGridChangeValue;
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.ValueChanged -= this.propertyGridChangeValue;
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            // Unlock uses the state saved when the constructor called Lock.
            this.DesignerControl.Unlock(this.windowState);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void propertyGridChangeValue(object sender, PropertyGridValueArgs e)
        {
            this.UpdateSample();
        }

        private async void timerTypesWizardControlTick(object sender, EventArgs e)
        {
            // The timer fires once: it is stopped and unhooked before any other work.
            var timer = (DispatcherTimer)sender;

            timer.Stop();
            timer.Tick -= this.timerTypesWizardControlTick;

            // The picker receives a clone without constant lines, not the edited chart itself.
            var currentChart = (StiChart)this.Chart.Clone();
            currentChart.ConstantLines.Clear();

            this.typesWizardControl.SetProperties(currentChart,
                StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled).ToArray());

            this.typesWizardControl.SelectionChanged += this.typesWizardControlSelectionChanged;

            await this.typesWizardControl.UpdateTypesAsync();
        }

        private void typesWizardControlSelectionChanged(object sender, StiSeriesTypeEventArgs e)
        {
            // The picker is disabled, unhooked, removed and nulled, so the tab handler treats it
            // as gone.
            this.typesWizardControl.IsEnabled = false;
            this.typesWizardControl.SelectionChanged -= this.typesWizardControlSelectionChanged;
            this.pageChartPanel.Children.Remove(this.typesWizardControl);
            this.typesWizardControl = null;

            // Creates the area's default series type, adds it to the edited chart and colors it
            // from the chart style by series.
            var series = (StiSeries)StiActivator.CreateObject(e.Area.GetDefaultSeriesType());
            this.Chart.Series.Add(series);
            series.Core.ApplyStyle(this.Chart.Style, this.Chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));

            this.chartControl.Visibility = Visibility.Visible;
            this.chartControl.CheckSamplePosition();
            this.UpdateSample();
        }

        private async void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marked handled so the event goes no further up the tree.
            e.Handled = true;

            // Leaving the chart page while the picker still shows discards the picker and shows
            // the chart control; the chart stays without series.
            if (!this.pageChart.IsSelected && this.typesWizardControl != null)
            {
                this.typesWizardControl.SelectionChanged -= this.typesWizardControlSelectionChanged;
                this.pageChartPanel.Children.Remove(this.typesWizardControl);
                this.typesWizardControl = null;
                this.chartControl.Visibility = Visibility.Visible;
            }

            if (this.pageChart.IsSelected)
            {
                // The sample is hidden while the picker shows; otherwise the chart control sets
                // the sample's position.
                if (this.typesWizardControl != null)
                    this.UpdateSamplePosition(0, 0, 2, 4, Visibility.Collapsed, Visibility.Hidden);
                else if (this.chartControl == null)
                    this.UpdateSamplePosition(0, 0, 2, 2, Visibility.Visible);
                else
                    this.chartControl.CheckSamplePosition();
            }
            else if (this.pageSeries.IsSelected)
            {
                // Pages are built on first selection; later visits only refresh the existing
                // control.
                if (this.seriesControl == null)
                {
                    this.seriesControl = new StiSeriesControl(this);
                    this.pageSeries.Content = this.seriesControl;
                }
                else
                {
                    this.seriesControl.CheckSamplePosition();
                }
            }
            else if (this.pageArea.IsSelected)
            {
                if (this.areaControl == null)
                {
                    this.areaControl = new StiAreaControl(this);
                    this.pageArea.Content = this.areaControl;
                }
                else
                {
                    this.areaControl.BuildArea();
                    this.areaControl.CheckPropertyGridValue();
                }

                // The area page always uses the default two-by-two sample placement.
                this.UpdateSamplePosition(0, 0, 2, 2, Visibility.Visible);
            }
            else if (this.pageLabels.IsSelected)
            {
                if (this.labelsControl == null)
                {
                    // On the first visit the sample is placed here before construction; on later
                    // visits the labels control places it itself.
                    this.UpdateSamplePosition(0, 1, 2, 1, Visibility.Visible);
                    this.labelsControl = new StiLabelsControl(this);
                    this.pageLabels.Content = this.labelsControl;
                }
                else
                {
                    this.labelsControl.UpdateSamplePosition();
                    await this.labelsControl.BuildLabelsAsync();
                }

                // Runs after either branch, so it also runs after the labels are rebuilt.
                this.labelsControl.CheckPropertyGridValue();
            }
            else if (this.pageStyles.IsSelected)
            {
                // The styles page puts the sample at row 1, column 1, spanning three columns,
                // before building or rebuilding its styles.
                this.UpdateSamplePosition(1, 1, 1, 3, Visibility.Collapsed);

                if (this.stylesControl == null)
                {
                    this.stylesControl = new StiStylesControl(this);
                    this.pageStyles.Content = this.stylesControl;
                }
                else
                {
                    await this.stylesControl.BuildStylesAsync(false);
                }
                this.stylesControl.CheckPropertyGridValue();
            }
            else
            {
                // Any other selection falls back to the default two-by-two placement.
                this.UpdateSamplePosition(0, 0, 2, 2, Visibility.Visible);
            }
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // Series and labels pages save only if they were ever opened, since they are built
            // lazily.
            if (this.seriesControl != null)
                this.seriesControl.Save();

            if (this.labelsControl != null)
                this.labelsControl.Save();

            // The clone takes the original's exact slot in the parent collection, keeping its
            // position among sibling components.
            int index = this.OriginalChart.Parent.Components.IndexOf(this.OriginalChart);
            this.OriginalChart.Parent.Components[index] = this.Chart;
            this.Chart.Select();

            if (this.DesignerControl.Report != null)
                this.DesignerControl.Report.IsModified = true;

            // Setting the result also closes the window.
            this.ResDialogResult = true;
        }

        private void buttonRunChartWizardClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The editor hides while the wizard runs; the wizard edits the same clone and is owned
            // by the designer's root window.
            this.Hide();
            var wizard = new Stimulsoft.Wizard.Wpf.Wizards.Chart.StiChartWizardWindow(this.Chart, this.DesignerControl)
            {
                Owner = this.DesignerControl.Parameters.GetRootWindow()
            };
            wizard.ShowDialog();

            if (wizard.DialogResult == true)
            {
                // A confirmed wizard run commits the clone the same way the OK button does.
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

        /// <summary>
        /// Closing leaves ResDialogResult false and the original chart in place; OnWindowClosed
        /// still restores the designer.
        /// </summary>
        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
