/*
 * Shows one preview per chart area type and reports which one the user checks. After SetProperties
 * supplies a shared chart and the area list, UpdateTypesAsync runs once per area. It clones the
 * area into the chart, gives it two default series, hides axes, legend and labels, and draws it at
 * zoom 1 into a bitmap. That bitmap becomes a radio button holding the area name and picture. The
 * selection is kept as a panel index, which matches the area list because the panel is cleared and
 * filled in list order. Dispose sets a flag that stops the loop early, and the chart's area, zoom
 * and series are restored afterwards.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    /// <summary>
    /// Логика взаимодействия для StiChartTypesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiChartTypesControl : UserControl, IDisposable
    {
        public StiChartTypesControl()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Read as each button is built, so it must be set before UpdateTypesAsync runs.
        /// </summary>
        public bool AllowDoubleClick { get; set; }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            // The flag is checked at several points inside UpdateTypesAsync, so a render in
            // progress stops adding buttons.
            this.isDisposed = true;
            this.wrapPanelTypes.Children.Clear();
        }

        private bool isDisposed;
        #endregion

        #region Fields
        private StiChart tmpChartStyle;
        StiService[] chartAreas;
        public StiChartWizardWindow WizardWindow;
        /// <summary>
        /// A value of -1 means nothing has been picked yet. It is set either from the
        /// UpdateTypesAsync argument or from the panel position of a checked button.
        /// </summary>
        private int selectedIndex = -1;
        #endregion

        #region Methods
        internal void SetProperties(StiChart chartStyle, StiService[] chartAreas)
        {
            this.chartAreas = chartAreas;

            this.tmpChartStyle = chartStyle;
        }

        /// <summary>
        /// Replaces all series with two new instances of the type the area returns from
        /// GetDefaultSeriesType. It is called for each preview and again after the loop for the
        /// restored area.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            var seriesType = chart.Area.GetDefaultSeriesType();

            chart.Series.Clear();
            var s = (StiSeries)StiActivator.CreateObject(seriesType);
            chart.Series.Add(s);

            s = (StiSeries)StiActivator.CreateObject(seriesType);
            chart.Series.Add(s);
        }

        /// <summary>
        /// Uses the same scale rule as the styles control: at x1 the 170-pixel bitmap is shown
        /// unscaled, and otherwise the 340-pixel bitmap is fitted with Uniform stretch.
        /// </summary>
        private static System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            var image = new System.Windows.Controls.Image
            {
                Margin = new System.Windows.Thickness(4),
                Width = 170,
                Height = 170,
                Stretch = StiScaleUI.Id == SystemScaleID.x1 ? System.Windows.Media.Stretch.None : System.Windows.Media.Stretch.Uniform,
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };

            return image;
        }

        internal void UpdateTypesAsync(int? selectedIndex = null)
        {
            // The argument is adopted only while no index is stored, so a later call keeps the
            // user's choice; for example, with the field at 3, calling with 0 leaves it at 3.
            if (selectedIndex.HasValue && this.selectedIndex == -1)
            {
                this.selectedIndex = selectedIndex.Value;
            }

            // The progress indicator stays on until 12 buttons exist or the loop ends.
            this.progress.IsActive = true;

            var zoom = tmpChartStyle.Report.Info.Zoom;
            tmpChartStyle.Report.Info.Zoom = 1;

            this.scrollViewer.ScrollToTop();
            this.wrapPanelTypes.Children.Clear();

            // Saved because each pass replaces Area with a clone; it is restored after the loop.
            var oldArea = tmpChartStyle.Area;

            int index = 0;
            var cnt = chartAreas.Length;
            // int.MaxValue before layout means every button fades in. Otherwise the count is
            // visible cells: columns of 185 units times rows of 200 rounded up. For example, width
            // 740 and height 450 give 4 × 3 = 12.
            var countAnimated = int.MaxValue;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                var countX = (int)(this.ActualWidth / 185);
                var countY = (this.ActualHeight / 200);
                var ycount = (int)countY;
                if (Math.Abs(countY - ycount) > 0)
                    ycount++;

                countAnimated = countX * ycount;
            }
            
            while (index < cnt)
            {
                // A disposed control leaves the loop at once; zoom and area are still restored
                // after it.
                if (this.isDisposed)
                    break;

                var area = (StiArea)this.chartAreas[index];

                // Cloned so the per-preview changes (shadow on, axes off) are not made to the
                // instance kept in the list and in Tag.
                tmpChartStyle.Area = (StiArea)area.Clone();
                AddDefaultSeries(tmpChartStyle);

                if (tmpChartStyle.Area is StiAxisArea axisArea)
                    axisArea.AxisCore.SwitchOff();

                tmpChartStyle.Area.ShowShadow = true;
                tmpChartStyle.Legend.Visible = false;
                tmpChartStyle.Legend.MarkerVisible = false;
                tmpChartStyle.SeriesLabels.Visible = false;
                tmpChartStyle.Core.ApplyStyle(tmpChartStyle.Style);

                var maxSize = StiScaleUI.Id == SystemScaleID.x1 ? 170 : 340;
                var r = new System.Drawing.RectangleF(0, 0, maxSize, maxSize);
                var bmp = new System.Drawing.Bitmap(maxSize, maxSize);
                var graph = System.Drawing.Graphics.FromImage(bmp);

                this.tmpChartStyle.DrawChart(graph, r, false, false);

                if (this.isDisposed)
                    break;

                var image = ConvertImageToWpfImage(bmp);
                bmp.Dispose();
                bmp = null;

                if (this.isDisposed)
                    break;

                // Row 0 is sized to the name and row 1 holds the image aligned to the bottom. The
                // grid ignores hits so clicks go to the radio button.
                var grid = new System.Windows.Controls.Grid { IsHitTestVisible = false };
                var row1 = new System.Windows.Controls.RowDefinition();
                row1.Height = new System.Windows.GridLength(0, System.Windows.GridUnitType.Auto);
                var row2 = new System.Windows.Controls.RowDefinition();
                grid.RowDefinitions.Add(row1);
                grid.RowDefinitions.Add(row2);

                var text = new System.Windows.Controls.TextBlock
                {
                    Text = area.ServiceName,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    TextAlignment = System.Windows.TextAlignment.Center,
                    TextWrapping = System.Windows.TextWrapping.WrapWithOverflow,
                    Margin = new System.Windows.Thickness(0, 2, 0, 2)
                };

                image.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                image.SetValue(System.Windows.Controls.Grid.RowProperty, 1);

                grid.Children.Add(text);
                grid.Children.Add(image);

                var radioButtonArea = new Stimulsoft.Controls.Wpf.ControlsV3.StiItemRadioButton
                {
                    Width = 180,
                    MinHeight = 0,
                    Content = grid,
                    Margin = new System.Windows.Thickness(0, 0, 2, 2),
                    Tag = area
                };

                this.wrapPanelTypes.Children.Add(radioButtonArea);

                // The button is checked before the Checked handler is attached, so
                // SelectionChanged is raised here directly, once per rebuild, with the same index
                // and area a click would give.
                if (index == this.selectedIndex)
                {
                    radioButtonArea.IsChecked = true;

                    if (this.SelectionChanged != null)
                    {
                            var eventArgs = new StiSeriesTypeEventArgs(index, area);
                            this.SelectionChanged(this, eventArgs);                  
                    }
                }

                // The first countAnimated buttons start invisible and fade in over 400 ms; the
                // counter drops by one per button.
                if (countAnimated > 0)
                {
                    radioButtonArea.Opacity = 0;
                }

                if (countAnimated > 0)
                {
                    radioButtonArea.BeginAnimation(System.Windows.UIElement.OpacityProperty,
                        new DoubleAnimation(1, System.TimeSpan.FromMilliseconds(400)));
                }

                radioButtonArea.Checked += new System.Windows.RoutedEventHandler(buttonTypeChecked);

                if (this.AllowDoubleClick)
                {
                    radioButtonArea.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(buttonMouseDoubleClick);
                }

                index++;
                // Hides the progress indicator once 12 previews exist; the call after the loop
                // covers lists shorter than 12.
                if (index == 12)
                {
                    this.progress.IsActive = false;
                }

                countAnimated--;
            }

            // Restores the original area and zoom, then rebuilds two default series for that area,
            // because the loop left series of the last preview's type.
            tmpChartStyle.Area = oldArea;
            tmpChartStyle.Report.Info.Zoom = zoom;
            AddDefaultSeries(tmpChartStyle);
            this.progress.IsActive = false;
        }

        private void buttonMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.WizardWindow != null)
            {
                this.WizardWindow.buttonNextClick(null, null);
            }
        }

        /// <summary>
        /// The button's position in the panel becomes the index, which lines up with chartAreas
        /// because the panel holds one button per area in list order.
        /// </summary>
        private void buttonTypeChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var button = (System.Windows.Controls.RadioButton)sender;
            this.selectedIndex = this.wrapPanelTypes.Children.IndexOf(button);

            if (this.SelectionChanged != null)
            {
                var eventArgs = new StiSeriesTypeEventArgs(this.selectedIndex, (StiArea)button.Tag);
                this.SelectionChanged(this, eventArgs);
            }
        }
        #endregion

        #region Events
        public event StiSeriesTypeEventHandler SelectionChanged;
        #endregion
    }
}
