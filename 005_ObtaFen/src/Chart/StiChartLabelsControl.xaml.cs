/*
 * Builds a gallery of series-label variants for one chart. SetProperties supplies the chart and
 * the candidate label services, and it must be called before UpdateLabelsAsync, which uses both
 * without a null check. For each label type the chart area accepts, UpdateLabelsAsync applies that
 * type to the shared chart and renders a thumbnail. It then adds a radio button with a caption and
 * the picture, fading in the first visible buttons. Checking a button stores its position in
 * selectedIndex and raises SelectionChanged with that position.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

using Stimulsoft.Base.Services;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiChartLabelsControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The one chart object that every thumbnail is drawn with. Its SeriesLabels is overwritten
        /// for each type, so it keeps the last type rendered.
        /// </summary>
        StiChart tmpChartLabels;
        /// <summary>
        /// Candidate label services, each cloned into the chart as a possible SeriesLabels value.
        /// </summary>
        StiService[] chartLabelsTypes;
        /// <summary>
        /// Position of the checked button among the panel's children. It is also the index that is
        /// checked again when the gallery is rebuilt.
        /// </summary>
        public int selectedIndex = 0;
        #endregion

        public StiChartLabelsControl()
        {
            InitializeComponent();
        }

        #region Methods
        internal void SetProperties(StiChart chartLabels, StiService[] chartLabelsTypes)
        {
            this.tmpChartLabels = chartLabels;
            this.chartLabelsTypes = chartLabelsTypes;
        }

        private static System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null) return null;

            return new System.Windows.Controls.Image
            {
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };
        }

        /// <summary>
        /// Buttons are added one at a time with an await between them, so the UI thread can draw
        /// each one before the next chart is rendered.
        /// </summary>
        internal async Task UpdateLabelsAsync()
        {
            double zoom = tmpChartLabels.Report.Info.Zoom;
            tmpChartLabels.Report.Info.Zoom = 1;
            this.wrapPanelLabels.Children.Clear();

            // When the size is not known yet, every button fades in. Otherwise about two rows'
            // worth fade in, for example a width of 800 gives (int)(800 / 185) * 2 = 4 * 2 = 8
            // buttons.
            int animateCount = int.MaxValue;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                animateCount = (int)(this.ActualWidth / 185) * 2;
            }

            int index = 0;
            foreach (StiService labelsType in chartLabelsTypes)
            {
                // Label types that the chart area does not accept get no button and do not advance
                // index, so index always equals the button's position in the panel.
                if (this.tmpChartLabels.Area.Core.CheckInLabelsTypes(labelsType.GetType()))
                {
                    // A clone is assigned so the service instance in chartLabelsTypes is not
                    // changed by styling or drawing.
                    this.tmpChartLabels.SeriesLabels = (StiSeriesLabels)labelsType.Clone();
                    StiCustomStyle customStyle = this.tmpChartLabels.Style as StiCustomStyle;

                    if (customStyle != null)
                    {
                        this.tmpChartLabels.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;
                        this.tmpChartLabels.Style.Core.Chart = this.tmpChartLabels;
                    }

                    // Legend, grid lines and axes are hidden so the thumbnail shows mainly the
                    // series and their labels.
                    this.tmpChartLabels.Area.ShowShadow = true;
                    this.tmpChartLabels.Legend.Visible = false;

                    StiAxisArea area = this.tmpChartLabels.Area as StiAxisArea;
                    if (area != null)
                    {
                        area.GridLinesHor.Visible = false;
                        area.GridLinesVert.Visible = false;
                        area.XAxis.Visible = false;
                        area.YAxis.Visible = false;
                    }

                    // The labels are styled before the chart as a whole.
                    this.tmpChartLabels.SeriesLabels.Core.ApplyStyle(this.tmpChartLabels.Style);
                    this.tmpChartLabels.Core.ApplyStyle(this.tmpChartLabels.Style);

                    System.Windows.Controls.Image image = null;
                    // The bitmap is drawn at the UI scale factor and then shown at 120 by 120 with
                    // Fill. For example, a factor of 1.5 gives a 180 pixel bitmap squeezed into
                    // 120 units.
                    var rect = new System.Drawing.RectangleF(0, 0, (float)(120 * StiScaleUI.Factor), (float)(120 * StiScaleUI.Factor));

                    using (var bmp = new System.Drawing.Bitmap((int)rect.Width, (int)rect.Height))
                    {
                        using (var g = System.Drawing.Graphics.FromImage(bmp))
                        {
                            tmpChartLabels.DrawChart(g, rect, false, false);
                            image = ConvertImageToWpfImage(bmp);
                        }
                    }

                    image.Width = 120;
                    image.Height = 120;
                    image.Stretch = System.Windows.Media.Stretch.Fill;
                    image.Margin = new Thickness(4);
                    image.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                    var label = new Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault
                    {
                        Text = labelsType.ServiceName,
                        VerticalAlignment = VerticalAlignment.Bottom,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                        Margin = new Thickness(0, 4, 0, 0)
                    };

                    // With hit testing off on the caption and picture, clicks reach the radio
                    // button itself.
                    var sp = new StackPanel
                    {
                        IsHitTestVisible = false
                    };
                    sp.Children.Add(label);
                    sp.Children.Add(image);

                    var button = new StiItemRadioButton
                    {
                        Width = 130,
                        Content = sp,
                        Tag = labelsType
                    };

                    this.wrapPanelLabels.Children.Add(button);

                    // The previous selection is restored and reported here. Checked is hooked only
                    // afterwards, so setting IsChecked does not raise SelectionChanged a second
                    // time through ButtonType_Checked.
                    if (this.selectedIndex == index)
                    {
                        button.IsChecked = true;
                        SelectionChanged?.Invoke(this, index);
                    }

                    // Fading buttons are spaced 80 ms apart. The rest follow after 5 ms.
                    int delay = 5;
                    if (animateCount > 0)
                    {
                        button.Opacity = 0;
                        delay = 80;
                    }

                    if (animateCount > 0)
                        button.BeginAnimation(Border.OpacityProperty, new DoubleAnimation(1.0, TimeSpan.FromMilliseconds(400)));

                    button.Checked += ButtonType_Checked;
                    index++;

                    await Task.Delay(delay);
                    // Once animateCount reaches zero, later buttons appear at full opacity with
                    // the short delay.
                    animateCount--;
                }
            }
            // The zoom is restored only after the loop ends, so it stays at 1 for the whole run.
            tmpChartLabels.Report.Info.Zoom = zoom;
        }

        private void ButtonType_Checked(object sender, RoutedEventArgs e)
        {
            var button = (StiItemRadioButton)sender;
            // The position is read from the panel, which holds only these buttons, so it matches
            // the index used while building.
            this.selectedIndex = this.wrapPanelLabels.Children.IndexOf(button);

            SelectionChanged?.Invoke(this, this.selectedIndex);
        }
        #endregion.

        #region Event
        public event StiSeriesLabelsEventHandler SelectionChanged;

        #endregion
    }
}
