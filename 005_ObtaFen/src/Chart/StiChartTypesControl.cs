/*
 * Builds a wizard gallery of chart-type previews from an array of areas. For each area,
 * UpdateTypesAsync puts a clone of it on the chart passed to SetProperties (used directly, not
 * copied), adds two default series, and hides axes, legend and series labels. It then renders the
 * chart to a bitmap and adds a radio button with the picture and the area's name. A progress
 * indicator stays active until twelve buttons exist or the loop ends. Dispose sets a flag that the
 * loop checks to stop early. Checking a button clears the chart's series and raises
 * SelectionChanged with the index and the area.
 */
namespace ObtaFen.Chart
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using Stimulsoft.Base;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Report.Chart;
    using DrawingColor = System.Drawing.Color;
    using DrawingImage = System.Drawing.Image;
    using Image = System.Windows.Controls.Image;

    [DesignTimeVisibleAttribute(false)]
    public sealed partial class StiChartTypesControl : UserControl, IDisposable, IComponentConnector
    {
        #region Fields
        /// <summary>
        /// The caller's chart itself. Only its area, zoom and series are put back after the loop;
        /// the legend and series-label visibility set for previews stay as set.
        /// </summary>
        private StiChart tmpChartStyle;
        private StiArea[] chartAreas;
        /// <summary>
        /// -1 means nothing is selected; the optional argument of UpdateTypesAsync is taken only in
        /// that state.
        /// </summary>
        private int selectedIndex = -1;
        public IStiChartWizardWindow WizardWindow = null;
        #endregion

        #region Events

        public event StiSeriesTypeEventHandler SelectionChanged;

        #endregion

        #region Constructor

        public StiChartTypesControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties        

        public bool AllowDoubleClick { get; set; }

        /// <summary>
        /// A running UpdateTypesAsync sees the flag at its next check and leaves the loop, still
        /// running the restore code after it.
        /// </summary>
        public void Dispose()
        {
            this.isDisposed = true;
            this.wrapPanelTypes.Children.Clear();
        }

        #endregion

        internal void SetProperties(StiChart chartStyle, StiArea[] areas)
        {
            this.chartAreas = areas;
            this.tmpChartStyle = chartStyle;
        }

        /// <summary>
        /// Replaces all series with two new instances of the area's default series type. It is used
        /// for every preview and once more for the restored area.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            var seriesType = chart.Area.GetDefaultSeriesType();
            chart.Series.Clear();
            var series = (StiSeries)StiActivator.CreateObject(seriesType);

            chart.Series.Add(series);
            series = (StiSeries)StiActivator.CreateObject(seriesType);
            chart.Series.Add(series);
        }

        private static Image ConvertImageToWpfImage(Bitmap bmp)
        {
            var image = new Image();
            image.Stretch = Stretch.None;
            image.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            return image;
        }

        private bool isDisposed;
        internal async Task UpdateTypesAsync(int? selectedIndex = null)
        {
            // An initial selection is accepted only while none exists, so a choice the user
            // already made survives a rebuild.
            if (selectedIndex != null && this.selectedIndex == -1)
                this.selectedIndex = selectedIndex.Value;

            this.progress.IsActive = true;
            var zoom = this.tmpChartStyle.Report.Info.Zoom;
            this.tmpChartStyle.Report.Info.Zoom = 1;

            this.scrollViewer.ScrollToTop();
            this.wrapPanelTypes.Children.Clear();

            // Yields once so the cleared panel and the active progress indicator can show before
            // drawing starts.
            await Task.Delay(50);

            var oldArea = this.tmpChartStyle.Area;
            int index = 0, count = this.chartAreas.Length;
            // Every button fades in when the size is unknown. Otherwise the count is columns times
            // rows with rows rounded up, e.g. 600x450 gives 3 columns and 2.25, rounded up to 3
            // rows, so 9 buttons.
            var animateCount = int.MaxValue;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                int maxWidth = (int)(this.ActualWidth / 185);
                var height = (this.ActualHeight / 200);
                var maxHeight = (int)height;
                if ((height - maxHeight) > 0)
                    maxHeight++;

                animateCount = maxWidth * maxHeight;
            }

            while (index < count)
            {
                // The flag is checked before drawing, after drawing, and before building the
                // button. Breaking inside the using block still disposes the bitmap and graphics.
                if (this.isDisposed) break;

                var area = this.chartAreas[index];
                this.tmpChartStyle.Area = (StiArea)area.Clone();

                this.AddDefaultSeries(this.tmpChartStyle);

                if (this.tmpChartStyle.Area is StiAxisArea)
                    ((StiAxisArea)this.tmpChartStyle.Area).AxisCore.SwitchOff();

                this.tmpChartStyle.Area.ShowShadow = true;
                this.tmpChartStyle.Legend.Visible = false;
                this.tmpChartStyle.Legend.MarkerVisible = false;
                this.tmpChartStyle.SeriesLabels.Visible = false;                

                // Re-applies the chart's current style to the newly set area and series.
                this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);

                Image image = null;
                var pictureSize = new RectangleF(0, 0, (float) (120 * StiScaleUI.Factor), (float) (120 * StiScaleUI.Factor));                
                using (var bmp = new Bitmap((int)pictureSize.Width, (int)pictureSize.Height))
                using (var graphics = Graphics.FromImage(bmp))
                {
                    this.tmpChartStyle.DrawChart(graphics, pictureSize, false, false);
                    if (this.isDisposed) break;
                    image = ConvertImageToWpfImage(bmp);
                }

                if (this.isDisposed) break;

                image.Width = 120;
                image.Height = 120;
                image.Stretch = Stretch.Uniform;

                image.Margin = new Thickness(4);

                var panel = new Grid
                {
                    IsHitTestVisible = false
                };

                // An auto-height row holds the label and the remaining row holds the image. The
                // image is bottom-aligned so pictures line up when names wrap to different
                // heights.
                var rowRef = new RowDefinition { Height = new GridLength(0, GridUnitType.Auto),};
                var rowIm = new RowDefinition ();
                panel.RowDefinitions.Add(rowRef);
                panel.RowDefinitions.Add(rowIm);

                var label = new StiLabelDefault
                {
                    Text = area.ServiceName,
                    VerticalAlignment = VerticalAlignment.Center,
                    TextAlignment = TextAlignment.Center,
                    TextWrapping = TextWrapping.WrapWithOverflow,
                    Margin = new Thickness(0, 2, 0, 2)
                };

                image.VerticalAlignment = VerticalAlignment.Bottom;
                image.SetValue(Grid.RowProperty, 1);
                panel.Children.Add(label);
                panel.Children.Add(image);

                var btn = new StiItemRadioButton
                {
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    Width = 130,
                    Content = panel,
                    Margin = new Thickness(0, 0, 6, 6),
                    Tag = area
                };

                this.wrapPanelTypes.Children.Add(btn);
                // The Checked handler is not attached yet, so a preselected button raises
                // SelectionChanged here directly, with the area from the array.
                if (index == this.selectedIndex)
                {
                    btn.IsChecked = true;
                    if (this.SelectionChanged != null)
                    {
                        var args = new StiSeriesTypeEventArgs(index, area);
                        this.SelectionChanged(this, args);
                    }
                }

                // Animated buttons are spaced 30 ms apart and the rest 5 ms; each await lets the
                // UI render between buttons.
                var delay = 5;
                if (animateCount > 0)
                {
                    btn.Opacity = 0.0f;
                    delay = 30;
                }

                if (animateCount > 0)
                {
                    btn.BeginAnimation(
                        UIElement.OpacityProperty,
                        new DoubleAnimation(1, TimeSpan.FromMilliseconds(400))
                    );
                }

                btn.Checked += ButtonType_Checked;
                if (this.AllowDoubleClick)
                    btn.MouseDoubleClick += this.ButtonType_MouseDoubleClick;

                // Also advances the loop. Once 12 buttons exist, the progress indicator is turned
                // off while the rest keep loading.
                if (++index == 12)
                    this.progress.IsActive = false;

                await Task.Delay(delay);

                animateCount--;
            }

            // The original area comes back with two fresh default series, replacing those built
            // for the last preview.
            this.tmpChartStyle.Area = oldArea;
            this.tmpChartStyle.Report.Info.Zoom = zoom;
            this.AddDefaultSeries(this.tmpChartStyle);
            this.progress.IsActive = false;
        }

        private void ButtonType_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.WizardWindow?.ButtonNextClick(null, null);
        }

        private void ButtonType_Checked(object sender, RoutedEventArgs e)
        {
            var selectedButton = (StiItemRadioButton)sender;

            this.selectedIndex = this.wrapPanelTypes.Children.IndexOf(selectedButton);
            // Picking a type removes every series from the shared chart.
            this.tmpChartStyle.Series.Clear();

            if (this.SelectionChanged != null)
            {
                // Tag holds the area from the original array, not the clone used for drawing.
                var args = new StiSeriesTypeEventArgs(this.selectedIndex, (StiArea)selectedButton.Tag);
                this.SelectionChanged(this, args);
            }
        }

    }
}
