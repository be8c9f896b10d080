/*
 * Builds a gallery of radio buttons, one for each series-labels type that the chart's area
 * accepts. Each button shows the type's name and a small preview of the chart drawn with those
 * labels. SetProperties must run first to supply the shared chart and the list of types.
 * UpdateLabelsAsync then rebuilds wrapPanelLabels synchronously, assigning each type to the chart
 * in turn and drawing it. selectedIndex decides which button starts checked. Both that initial
 * check and later clicks by the user raise SelectionChanged with the button's position.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiChartLabelsControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Stores references only; every UpdateLabelsAsync call then changes this chart's series
        /// labels, shadow, legend and, on axis areas, its grid lines and axes.
        /// </summary>
        internal void SetProperties(StiChart chartLabels, StiService[] chartLabelsTypes)
        {
            this.tmpChartLabels = chartLabels;
            this.chartLabelsTypes = chartLabelsTypes;
        }

        /// <summary>
        /// The 170 by 170 Image has a 4-pixel margin; on scaled displays the 340-pixel bitmap is
        /// fitted down by Uniform stretch.
        /// </summary>
        private static Image ConvertImageToWpfImage(Bitmap bmp)
        {
            if (bmp == null) return null;
            var image = new Image()
            {
                Margin = new Thickness(4),
                Width = 170,
                Height = 170,
                Stretch = StiScaleUI.Id != SystemScaleID.x1 ? System.Windows.Media.Stretch.Uniform : System.Windows.Media.Stretch.None,
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };
            return image;
        }

        internal void UpdateLabelsAsync()
        {
            // The chart is drawn at zoom 1, and the saved zoom is restored after the loop.
            var oldZoom = tmpChartLabels.Report.Info.Zoom;
            tmpChartLabels.Report.Info.Zoom = 1;

            // The gallery is rebuilt from scratch on every call.
            wrapPanelLabels.Children.Clear();
            // count limits how many buttons fade in; before the control has been laid out it stays
            // at int.MaxValue, so every button fades.
            int count = int.MaxValue;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                // Columns that fit at 185 pixels each, times two; for example, a width of 600
                // gives 600/185 = 3.24, truncated to 3, times 2 = 6 animated buttons.
                var countPerOnePage = (int)(this.ActualWidth / 185) * 2;
                count = countPerOnePage;
            }

            int index = 0;
            foreach (StiService chartLabelsType in chartLabelsTypes)
            {
                // Types the area cannot show are skipped without using up an index, so index
                // matches the button's position in wrapPanelLabels.
                if (tmpChartLabels.Area.Core.CheckInLabelsTypes(chartLabelsType.GetType()))
                {
                    #region Render image
                    // A clone of the type, not the listed instance, becomes the chart's labels for
                    // this preview.
                    tmpChartLabels.SeriesLabels = (StiSeriesLabels)chartLabelsType.Clone();
                    if (tmpChartLabels.Style is StiCustomStyle)
                    {
                        tmpChartLabels.CustomStyleName = ((StiCustomStyle)tmpChartLabels.Style).CustomCore.ReportChartStyle.Name;
                        tmpChartLabels.Style.Core.Chart = tmpChartLabels;
                    }
                    tmpChartLabels.Area.ShowShadow = true;
                    tmpChartLabels.Legend.Visible = false;
                    // Grid lines and axes are hidden only on axis areas; other areas are drawn as
                    // they are.
                    if (tmpChartLabels.Area is StiAxisArea)
                    {
                        ((StiAxisArea)tmpChartLabels.Area).GridLinesHor.Visible = false;
                        ((StiAxisArea)tmpChartLabels.Area).GridLinesVert.Visible = false;
                        ((StiAxisArea)tmpChartLabels.Area).XAxis.Visible = false;
                        ((StiAxisArea)tmpChartLabels.Area).YAxis.Visible = false;
                    }

                    // The style is applied to the new labels first and then to the whole chart.
                    tmpChartLabels.SeriesLabels.Core.ApplyStyle(tmpChartLabels.Style);
                    tmpChartLabels.Core.ApplyStyle(tmpChartLabels.Style);

                    int size = 170;
                    if (StiScaleUI.Id != SystemScaleID.x1) size *= 2;
                    RectangleF rect = new RectangleF(0, 0, size, size);
                    var bmp = new Bitmap(size, size);
                    Graphics gr = Graphics.FromImage(bmp);
                    tmpChartLabels.DrawChart(gr, rect, false, false);
                    Image image = ConvertImageToWpfImage(bmp);
                    // The bitmap is disposed right after it has been converted to the WPF image.
                    bmp.Dispose();
                    image.HorizontalAlignment = HorizontalAlignment.Center;
                    #endregion

                    #region Create text block for chart labels
                    var textBlock = new TextBlock()
                    {
                        Text = chartLabelsType.ServiceName,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Margin = new Thickness(0, 2, 0, 2)
                    };
                    #endregion

                    #region Create stack panel for block for chart labels
                    var stackPanel = new StackPanel()
                    {
                        IsHitTestVisible = false,
                    };
                    stackPanel.Children.Add(textBlock);
                    stackPanel.Children.Add(image);
                    #endregion

                    #region Create button
                    var button = new StiItemRadioButton()
                    {
                        Width = 180,
                        MinHeight = 0,
                        Margin = new Thickness(0, 0, 2, 2),
                        Content = stackPanel,
                        Tag = chartLabelsType,
                    };
                    this.wrapPanelLabels.Children.Add(button);
                    // The button at selectedIndex is checked here and SelectionChanged is raised
                    // for it; Checked is hooked only afterwards, so this check does not also run
                    // buttonTypeChecked.
                    if (selectedIndex == index)
                    {
                        button.IsChecked = true;
                        if (SelectionChanged != null)
                            SelectionChanged(this, index);
                    }
                    // Because count drops by one per button, only the first count buttons start
                    // transparent and fade to full opacity over 400 ms; later buttons appear at
                    // once.
                    if (count > 0)
                    {
                        button.Opacity = 0;
                    }
                    if (count > 0)
                    {
                        button.BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromMilliseconds(400)));
                    }
                    button.Checked += buttonTypeChecked;
                    index++;
                    count--;
                    #endregion
                }
            }

            tmpChartLabels.Report.Info.Zoom = oldZoom;
        }

        private void buttonTypeChecked(object sender, RoutedEventArgs e)
        {
            var button = (RadioButton)sender;
            // wrapPanelLabels holds only these buttons, so this position equals the index used
            // when the buttons were built.
            selectedIndex = wrapPanelLabels.Children.IndexOf(button);
            if (this.SelectionChanged != null)
                SelectionChanged(this, selectedIndex);
        }
        #endregion

        #region Fields
        private StiChart tmpChartLabels;

        private StiService[] chartLabelsTypes;

        /// <summary>
        /// Position of the button to check on the next rebuild; it is updated whenever the user
        /// checks a button.
        /// </summary>
        public int selectedIndex = 0;
        #endregion

        #region Constructors
        public StiChartLabelsControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised with the index of the checked button, both on rebuild and on a user click.
        /// </summary>
        public event StiSeriesLabelsEventHandler SelectionChanged;
        #endregion
    }
}
