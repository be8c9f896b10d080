/*
 * Builds a gallery of series-label types for the chart editor window and lets the user preview and
 * pick one. Each label type that the chart's area accepts is drawn onto a stripped-down clone of
 * the chart and shown as a radio button. Hovering a button swaps a converted copy onto the live
 * chart for preview. Leaving the button starts a short timer that puts the original labels object
 * back. Checking a button commits the type and shows it in the shared property grid. A second tab
 * holds a conditions editor that is created on first use, and Save writes its conditions back.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json.Linq;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiLabelsControl : UserControl
    {
        #region Fields
        private StiChartWindow chartWindow;

        private PropertyGridV2Shell shell;

        private StiChartConditionsCollectionControl conditionsCollectionControl;

        /// <summary>
        /// Area and style types from the last gallery build; BuildLabelsAsync skips rebuilding when
        /// both still match and the panel already has items.
        /// </summary>
        private Type lastAreaType = null;

        private Type lastStyleType = null;

        /// <summary>
        /// Delays restoring the original labels after the mouse leaves a button, so moving straight
        /// onto another button (whose MouseEnter stops it) does not flash back to the original
        /// first.
        /// </summary>
        private DispatcherTimer timerLabels;

        /// <summary>
        /// Labels object the conditions editor was last initialized with; Save writes conditions
        /// only while the chart still holds this same instance.
        /// </summary>
        private IStiSeriesLabels lastSeriesLabels = null;

        /// <summary>
        /// Chart labels that were in place before hover preview began; null means no preview is
        /// active. Set on the first MouseEnter, cleared by the timer tick or by checking a button.
        /// </summary>
        private IStiSeriesLabels lastMouseEnterSeriesLabels = null;
        #endregion

        #region Methods
        public StiLabelsControl(StiChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            this.shell = chartWindow.DesignerControl.PropertiesPanelService.PropertyGridShell;
            InitializeComponent();

            // In design mode the timer, Loaded hook, icons and localized tab titles are all
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.timerLabels = new DispatcherTimer();

            this.timerLabels.Interval = TimeSpan.FromMilliseconds(70);
            this.timerLabels.Tick += TimerLabels_Tick;

            Loaded += This_Loaded;

            DoScaling();
            Localize();
        }

        private void Localize()
        {
            pageCommon.Text = StiLocalization.Get("Chart", "Common");
            pageConditions.Text = StiLocalization.Get("Chart", "ChartConditionsCollectionForm");
        }

        private void DoScaling()
        {
            pageCommon.Icon = StiDesignerWpfImages.Tasks.ChartSeriesLabelsCommon(StiImageSize.Large).ToImage();
            pageConditions.Icon = StiDesignerWpfImages.Tasks.ChartConditions(StiImageSize.Large).ToImage();
        }

        internal async Task BuildLabelsAsync()
        {
            // The gallery depends only on the area and style types, so an unchanged pair with
            // existing items needs no redraw.
            if (panelLabels.Children.Count > 0 && lastAreaType == chartWindow.Chart.Area.GetType() && lastStyleType == chartWindow.Chart.Style.GetType())
                return;

            progress.IsActive = true;

            // Yields once so the progress indicator can render before the clone and drawing work
            // starts.
            await Task.Delay(30);

            lastAreaType = chartWindow.Chart.Area.GetType();
            lastStyleType = chartWindow.Chart.Style.GetType();

            panelLabels.Children.Clear();

            // Samples are drawn on a clone so that clearing lines, hiding axes and swapping labels
            // never touches the edited chart.
            var chartCloned = (StiChart)chartWindow.Chart.Clone();

            chartCloned.ConstantLines.Clear();

            var axisArea = chartCloned.Area as StiAxisArea;

            if (axisArea != null)
            {
                axisArea.XAxis.Visible = false;
                axisArea.YAxis.Visible = false;
            }

            chartCloned.Legend.Visible = false;
            chartCloned.SeriesLabels.Visible = false;
            chartCloned.Brush = new StiEmptyBrush();
            chartCloned.Area.Brush = new StiEmptyBrush();

            AddDefaultSeries(chartCloned);

            var labelsList = new List<StiSeriesLabels>();

            foreach (StiSeriesLabels labels in StiOptions.Services.ChartSerieLabels.Where(s => s.ServiceEnabled))
            {
                if (chartCloned.Area.Core.CheckInLabelsTypes(labels.GetType()))
                    labelsList.Add(labels);
            }

            int width, height;
            // Tile size by count, e.g. 5 accepted types give 160x110 tiles, while 6 or more give
            // 80x80.
            if (labelsList.Count < 6)
            {
                width = 160;
                height = 110;
            }
            else
            {
                width = 80;
                height = 80;
            }

            var currentLabelsType = chartWindow.Chart.SeriesLabels.GetType();
            bool find = false;

            foreach (StiSeriesLabels labels in labelsList)
            {
                if (chartCloned.Area.Core.CheckInLabelsTypes(labels.GetType()))
                {
                    chartCloned.SeriesLabels = (StiSeriesLabels)labels.Clone();
                    chartCloned.Core.ApplyStyle(chartCloned.Style);

                    BitmapSource bmp = null;

                    // The bitmap is sized in physical pixels, e.g. 160x110 at a scale factor of
                    // 1.5 gives 240x165, while the Image below stays 160x110 and stretches
                    // uniformly.
                    using (Bitmap image = new Bitmap((int)(width * StiScaleUI.Factor), (int)(height * StiScaleUI.Factor)))
                    {
                        using (Graphics g = Graphics.FromImage(image))
                        {
                            var bounds = new RectangleF(0, 0, (float)(width * StiScaleUI.Factor), (float)(height * StiScaleUI.Factor));
                                                        
                            var zoom = chartCloned.Report.Info.Zoom;

                            // Zoom is forced to 1.0 while drawing and restored afterwards, so the
                            // report's zoom does not scale the sample inside its fixed bounds.
                            chartCloned.Report.Info.Zoom = 1.0;

                            chartCloned.DrawChart(g, bounds, false, false);

                            chartCloned.Report.Info.Zoom = zoom;

                            bmp = StiChartWindow.ConvertImageToWpfImage(image);
                        }
                    }

                    var sampleImage = new System.Windows.Controls.Image()
                    {
                        Width = width,
                        Height = height,
                        Margin = new Thickness(0, 4, 0, 0),
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Stretch = System.Windows.Media.Stretch.Uniform,
                        Source = bmp
                    };

                    var text = new StiLabelDefault()
                    {
                        Margin = new Thickness(0, 2, 0, 4),
                        Text = labels.ToString(),
                        TextWrapping = TextWrapping.Wrap,
                        TextAlignment = TextAlignment.Center
                    };

                    StackPanel panel = new StackPanel()
                    {
                        IsHitTestVisible = false
                    };

                    panel.Children.Add(sampleImage);
                    panel.Children.Add(text);

                    var item = new StiItemRadioButton()
                    {
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        Width = width + 8,
                        Content = panel,
                        Tag = labels,
                    };

                    // Only the first button whose type matches the chart's current labels is
                    // checked.
                    if (!find && currentLabelsType == labels.GetType())
                    {
                        item.IsChecked = true;
                        find = true;
                    }

                    // Handlers are attached after IsChecked is set, so the initial selection does
                    // not run ButtonLabels_Checked.
                    item.Checked += ButtonLabels_Checked;
                    item.MouseEnter += ButtonLabels_MouseEnter;
                    item.MouseLeave += ButtonLabels_MouseLeave;

                    panelLabels.Children.Add(item);

                    // Pauses between items so buttons appear one by one and the UI stays
                    // responsive.
                    await Task.Delay(50);
                }
            }

            progress.IsActive = false;
        }

        /// <summary>
        /// Replaces the clone's series with two of the area's default series type, or just one for
        /// funnel series, so the label samples have data to draw on.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();

            var seriesType = chart.Area.GetDefaultSeriesType();
            var series = (StiSeries)StiActivator.CreateObject(seriesType);

            // FromChart lets the chart-level labels being sampled decide how this series shows
            // labels.
            series.ShowSeriesLabels = StiShowSeriesLabels.FromChart;
            series.ShowShadow = false;

            chart.Series.Add(series);

            if (!(series is StiFunnelSeries))
            {
                series = (StiSeries)StiActivator.CreateObject(seriesType);

                chart.Series.Add(series);
                series.ShowShadow = false;
            }

            chart.Series.ApplyStyle(chart.Style);
        }

        internal void CheckPropertyGridValue()
        {
            // The property grid edits the chart's labels only while the Common tab is selected; on
            // other tabs it is cleared.
            shell.SelectedObject = pageCommon.IsSelected ? chartWindow.Chart.SeriesLabels : null;
        }

        internal void UpdateSamplePosition()
        {
            // The Common tab shows the gallery and gives the chart window one sample layout; other
            // tabs collapse the gallery and request a different layout whose last visibility is
            // Hidden.
            if (pageCommon.IsSelected)
            {
                scrollViewer.Visibility = Visibility.Visible;

                chartWindow.UpdateSamplePosition(
                    0,
                    1,
                    2,
                    1,
                    Visibility.Visible,
                    Visibility.Visible);
            }
            else
            {
                scrollViewer.Visibility = Visibility.Collapsed;

                chartWindow.UpdateSamplePosition(
                    0,
                    0,
                    2,
                    2,
                    Visibility.Visible,
                    Visibility.Hidden);
            }
        }

        public void Save()
        {
            // Conditions are written only when the editor exists and was built for the labels the
            // chart holds now; after a type change they belong to a replaced object.
            if (conditionsCollectionControl != null && lastSeriesLabels == chartWindow.Chart.SeriesLabels)
                conditionsCollectionControl.AddConditions();
        }
        #endregion

        #region Event Handlers
        private void TimerLabels_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer only ever restores once per leave.
            this.timerLabels.Stop();

            if (lastMouseEnterSeriesLabels == null)
                return;

            var labels = lastMouseEnterSeriesLabels;

            // The current labels' settings are loaded into the original object, and that object is
            // then put back on the chart.
            var json = ((IStiJsonReportObject)chartWindow.Chart.SeriesLabels).SaveToJsonObject(StiJsonSaveMode.Report);
            ((IStiJsonReportObject)labels).LoadFromJsonObject(json);

            this.lastMouseEnterSeriesLabels = null;
            this.chartWindow.Chart.SeriesLabels = labels;
            this.chartWindow.Chart.SeriesLabels.Core.ApplyStyle(this.chartWindow.Chart.Style);

            chartWindow.UpdateSample();
        }

        private void ButtonLabels_MouseLeave(object sender, MouseEventArgs e)
        {
            this.timerLabels.Stop();
            // Stop then Start restarts the 70 ms countdown on every leave.
            this.timerLabels.Start();
        }

        private void ButtonLabels_MouseEnter(object sender, MouseEventArgs e)
        {
            this.timerLabels.Stop();

            // Only the first hover records the original, so moving between buttons keeps restoring
            // to the user's labels and not to a preview.
            if (lastMouseEnterSeriesLabels == null)
                lastMouseEnterSeriesLabels = chartWindow.Chart.SeriesLabels;

            var button = (StiItemRadioButton)sender;

            var labels = (StiSeriesLabels)((StiSeriesLabels)button.Tag).Clone();
            // The clone takes on the original's settings through a JSON round trip, so only the
            // labels type changes in the preview.
            var json = ((IStiJsonReportObject)lastMouseEnterSeriesLabels).SaveToJsonObject(StiJsonSaveMode.Report);

            labels.LoadFromJsonObject(json);

            chartWindow.Chart.SeriesLabels = labels;
            chartWindow.Chart.SeriesLabels.Core.ApplyStyle(chartWindow.Chart.Style);

            chartWindow.UpdateSample();
        }

        private void ButtonLabels_Checked(object sender, RoutedEventArgs e)
        {
            this.timerLabels.Stop();

            var button = (StiItemRadioButton)sender;
            var labels = (StiSeriesLabels)((StiSeriesLabels)button.Tag).Clone();

            // When a preview is active its recorded original is the settings source; clearing it
            // stops any later tick from reverting this choice.
            var sourceLabels = lastMouseEnterSeriesLabels ?? chartWindow.Chart.SeriesLabels;
            var json = ((IStiJsonReportObject)sourceLabels).SaveToJsonObject(StiJsonSaveMode.Report);
            lastMouseEnterSeriesLabels = null;

            labels.LoadFromJsonObject(json);

            chartWindow.Chart.SeriesLabels = labels;
            chartWindow.Chart.SeriesLabels.Core.ApplyStyle(chartWindow.Chart.Style);

            chartWindow.UpdateSample();
            // Points the property grid at the newly committed labels object.
            this.shell.SelectedObject = labels;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marks the routed event handled so it does not bubble on to outer handlers.
            e.Handled = true;

            CheckPropertyGridValue();
            
            if (pageConditions.IsSelected)
            {
                // The conditions editor is created once and reused on later visits to the tab.
                if (conditionsCollectionControl == null)
                {
                    conditionsCollectionControl = new StiChartConditionsCollectionControl()
                    {
                        Margin = new Thickness(0, 0, 12, 12)
                    };

                    pageConditions.Content = conditionsCollectionControl;
                }

                // Re-initializes only when the chart's labels instance changed since the last
                // build; the first series, or null when there are none, is passed along with the
                // conditions.
                if (lastSeriesLabels != chartWindow.Chart.SeriesLabels)
                {
                    lastSeriesLabels = chartWindow.Chart.SeriesLabels;

                    var labels = (StiSeriesLabels)chartWindow.Chart.SeriesLabels;
                    var series = chartWindow.Chart.Series.Count > 0 ? (StiSeries)chartWindow.Chart.Series[0] : null;

                    conditionsCollectionControl.Init(labels.Conditions, series);
                    conditionsCollectionControl.Build();
                }
            }

            UpdateSamplePosition();
        }
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so the gallery is built only on the first load.
            Loaded -= This_Loaded;

            await BuildLabelsAsync();
        }
        #endregion
    }
}
