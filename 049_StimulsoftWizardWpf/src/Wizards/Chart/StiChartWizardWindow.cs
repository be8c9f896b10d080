using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    /// <summary>
    /// The chart wizard: the chart's type, then its style, legend, axes and series labels, each chosen on its page from
    /// drawn samples of the chart (the pages StiChartTypesControl, StiChartStylesControl, StiChartLegendControl,
    /// StiChartAxesControl and StiChartLabelsControl); Finish keeps the chart as chosen (DialogResult true).
    /// </summary>
    public sealed class StiChartWizardWindow : Window
    {
        #region Fields
        private readonly StiChart chart;
        private readonly object designer;
        private readonly StiChartTypesControl typesControl = new StiChartTypesControl { AllowDoubleClick = true };
        private readonly StiChartStylesControl stylesControl = new StiChartStylesControl { AllowDoubleClick = true };
        private readonly StiChartLegendControl legendControl = new StiChartLegendControl();
        private readonly StiChartAxesControl axesControl = new StiChartAxesControl();
        private readonly StiChartLabelsControl labelsControl = new StiChartLabelsControl();
        private readonly StiSeriesLabels[] seriesLabels;
        private readonly ContentControl pageHost = new ContentControl();
        private readonly TextBlock pageTitle = new TextBlock { FontSize = 16, Margin = new Thickness(12, 8, 12, 8) };
        private readonly CheckBox checkBoxLegend = new CheckBox { Margin = new Thickness(12, 0, 12, 4), IsChecked = true };
        private readonly Button buttonBack = new Button { MinWidth = 80, Margin = new Thickness(4) };
        private readonly Button buttonNext = new Button { MinWidth = 80, Margin = new Thickness(4), IsDefault = true };
        private readonly Button buttonFinish = new Button { MinWidth = 80, Margin = new Thickness(4) };
        private readonly Button buttonCancel = new Button { MinWidth = 80, Margin = new Thickness(4), IsCancel = true };
        private int pageIndex = -1;
        private bool typeChosen;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the chart the wizard sets up.
        /// </summary>
        public StiChart Chart => chart;

        /// <summary>
        /// Gets the designer the wizard was started from.
        /// </summary>
        public object Designer => designer;

        private const int PageCount = 5;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Wizards", "title");
            this.buttonBack.Content = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", string.Empty);
            this.buttonNext.Content = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", string.Empty);
            this.buttonFinish.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.checkBoxLegend.Content = StiLocalization.Get("Chart", "Legend");
        }

        private string GetPageTitle(int index)
        {
            switch (index)
            {
                case 0: return StiLocalization.Get("Chart", "ChartType");
                case 1: return StiLocalization.Get("Chart", "Style");
                case 2: return StiLocalization.Get("Chart", "Legend");
                case 3: return StiLocalization.Get("Chart", "Axes");
                default: return StiLocalization.Get("Chart", "Labels");
            }
        }

        /// <summary>
        /// Shows the page of the index and draws its samples from the chart as it stands.
        /// </summary>
        private void ShowPage(int index)
        {
            this.pageIndex = index;
            this.pageTitle.Text = GetPageTitle(index);
            this.checkBoxLegend.Visibility = index == 2 ? Visibility.Visible : Visibility.Collapsed;

            switch (index)
            {
                case 0:
                    this.pageHost.Content = this.typesControl;
                    break;

                case 1:
                    this.pageHost.Content = this.stylesControl;
                    this.stylesControl.SetProperties(GetSampleChart(), StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled).ToList());
                    this.stylesControl.UpdateStylesAsync();
                    break;

                case 2:
                    this.pageHost.Content = this.legendControl;
                    this.legendControl.TMPChartSettings = this.chart;
                    this.legendControl.UpdateLegend(this.checkBoxLegend.IsChecked == true);
                    break;

                case 3:
                    this.pageHost.Content = this.axesControl;
                    this.axesControl.TMPChartSettings = this.chart;
                    this.axesControl.UpdateAxes();
                    break;

                default:
                    this.pageHost.Content = this.labelsControl;
                    this.labelsControl.SetProperties(GetSampleChart(), this.seriesLabels);
                    this.labelsControl.UpdateLabelsAsync();
                    break;
            }

            UpdateButtons();
        }

        /// <summary>
        /// Returns a copy of the chart (without constant lines) for the pages that draw their samples by changing the chart
        /// they are given.
        /// </summary>
        private StiChart GetSampleChart()
        {
            var sample = (StiChart)this.chart.Clone();
            sample.ConstantLines.Clear();
            return sample;
        }

        private void UpdateButtons()
        {
            this.buttonBack.IsEnabled = this.pageIndex > 0;
            this.buttonNext.IsEnabled = this.typeChosen && this.pageIndex < PageCount - 1;
            this.buttonFinish.IsEnabled = this.typeChosen;
        }

        /// <summary>
        /// Goes to the next page (the type and style pages call it on a double click of a sample).
        /// </summary>
        public void buttonNextClick(object sender, RoutedEventArgs e)
        {
            if (this.typeChosen && this.pageIndex < PageCount - 1)
                ShowPage(this.pageIndex + 1);
        }

        private void buttonBackClick(object sender, RoutedEventArgs e)
        {
            if (this.pageIndex > 0)
                ShowPage(this.pageIndex - 1);
        }

        private void buttonFinishClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// The chosen type gives the chart its area and two series of the area's kind, coloured by the chart's style.
        /// </summary>
        private void TypesControl_SelectionChanged(object sender, StiSeriesTypeEventArgs e)
        {
            if (e.Area == null) return;

            this.chart.Area = (StiArea)e.Area.Clone();
            this.chart.Series.Clear();
            for (int index = 0; index < 2; index++)
            {
                var series = (StiSeries)StiActivator.CreateObject(e.Area.GetDefaultSeriesType());
                this.chart.Series.Add(series);
                series.Core.ApplyStyle(this.chart.Style, this.chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));
            }

            this.typeChosen = true;
            UpdateButtons();
        }

        private void StylesControl_SelectionChanged(object sender, Stimulsoft.Report.Chart.StiChartStyle style)
        {
            if (style == null) return;

            this.chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)style.Clone();
            this.chart.Core.ApplyStyle(this.chart.Style);
        }

        private void LabelsControl_SelectionChanged(object sender, int index)
        {
            if (index < 0 || index >= this.seriesLabels.Length) return;

            this.chart.SeriesLabels = (StiSeriesLabels)this.seriesLabels[index].Clone();
            this.chart.SeriesLabels.Core.ApplyStyle(this.chart.Style);
        }

        private void CheckBoxLegend_Changed(object sender, RoutedEventArgs e)
        {
            this.legendControl.UpdateLegend(this.checkBoxLegend.IsChecked == true);
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.typesControl.SetProperties(GetSampleChart(), StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled).ToArray());
            this.typesControl.UpdateTypesAsync(0);
        }

        private void OnWindowClosed(object sender, System.EventArgs e)
        {
            this.typesControl.Dispose();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        public StiChartWizardWindow(StiChart chart, object designer)
        {
            this.chart = chart;
            this.designer = designer;
            this.seriesLabels = StiOptions.Services.ChartSerieLabels.Where(s => s.ServiceEnabled).ToArray();

            this.Width = 860;
            this.Height = 640;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            buttons.Children.Add(this.buttonBack);
            buttons.Children.Add(this.buttonNext);
            buttons.Children.Add(this.buttonFinish);
            buttons.Children.Add(this.buttonCancel);

            var layout = new DockPanel();
            DockPanel.SetDock(this.pageTitle, Dock.Top);
            DockPanel.SetDock(this.checkBoxLegend, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            layout.Children.Add(this.pageTitle);
            layout.Children.Add(this.checkBoxLegend);
            layout.Children.Add(buttons);
            layout.Children.Add(new ScrollViewer { Content = this.pageHost, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            this.Content = layout;

            this.typesControl.WizardWindow = this;
            this.stylesControl.WizardWindow = this;
            this.typesControl.SelectionChanged += TypesControl_SelectionChanged;
            this.stylesControl.SelectionChanged += StylesControl_SelectionChanged;
            this.labelsControl.SelectionChanged += LabelsControl_SelectionChanged;
            this.checkBoxLegend.Checked += CheckBoxLegend_Changed;
            this.checkBoxLegend.Unchecked += CheckBoxLegend_Changed;
            this.buttonBack.Click += buttonBackClick;
            this.buttonNext.Click += buttonNextClick;
            this.buttonFinish.Click += buttonFinishClick;
            this.Loaded += OnWindowLoaded;
            this.Closed += OnWindowClosed;
            this.KeyDown += OnWindowKeyDown;

            Localize();
            ShowPage(0);
        }
    }
}
