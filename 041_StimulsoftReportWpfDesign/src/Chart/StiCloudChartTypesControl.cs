/*
 * Builds a gallery of chart-type thumbnails, one selectable radio button per area service handed
 * in through SetProperties, which must run before UpdateTypesAsync because that method reads both
 * stored fields. For each area it puts a clone into one shared chart, gives it two default series,
 * hides axes, legend and labels, draws it into a 170x170 GDI+ bitmap and shows that image under
 * the service name. Checking a button records its index and raises SelectionChanged. Double-click
 * can forward to the wizard's Next handler, and Dispose stops a build that is still running.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Chart;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Services;
using System.Drawing;
using Stimulsoft.Base;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudChartTypesControl : UserControl, IDisposable
    {
        #region Fields
        /// <summary>
        /// Shared chart that each thumbnail is drawn into in turn; its area, series and report zoom
        /// are changed during a build and put back when it ends.
        /// </summary>
        private StiChart tmpChartStyle;
        /// <summary>
        /// Area services to show, in button order; the button index and the array index match
        /// because the panel is cleared first and gets one button per area.
        /// </summary>
        private StiService[] chartAreas;
        public StiCloudChartWizardWindow WizardWindow;
        #endregion

        public StiCloudChartTypesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checked between the drawing steps so a build that is still running stops once Dispose
        /// has run.
        /// </summary>
        private bool isDisposed = false;
        public void Dispose()
        {
            isDisposed = true;
            wrapPanelTypes.Children.Clear();
        }

        #region Methods
        internal void SetProperties(StiChart chartStyle, StiService[] chartAreas)
        {
            this.chartAreas = chartAreas;
            this.tmpChartStyle = chartStyle;
        }

        private void AddDefaultSeries(StiChart chart)
        {
            // The series type comes from the current area, so this has to run after the area is
            // set.
            Type type = chart.Area.GetDefaultSeriesType();

            // Replaces any existing series with exactly two new instances of that type.
            chart.Series.Clear();
            StiSeries newSeries = (StiSeries)StiActivator.CreateObject(type);
            chart.Series.Add(newSeries);
          
            newSeries = (StiSeries)StiActivator.CreateObject(type);
            chart.Series.Add(newSeries);
        }

        private static Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            var img = new Image()
            {
                Stretch = Stretch.None,
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };
            img.Loaded += StiFreezeHelper.FreezeImageLoaded;

            return img;
        }

        int selectedIndex = -1;
        /// <summary>
        /// The argument is used only while nothing is selected yet (-1), so a selection the user
        /// already made wins over it.
        /// </summary>
        internal void UpdateTypesAsync(int? selectedIndex = null)
        {
            if (selectedIndex != null && this.selectedIndex == -1)
                this.selectedIndex = selectedIndex.GetValueOrDefault();

            progress.IsActive = true;

            var zoom = this.tmpChartStyle.Report.Info.Zoom;
            // Drawing runs at zoom 1 so the 170x170 bitmap is not scaled by the report's zoom; the
            // old value is restored after the loop.
            this.tmpChartStyle.Report.Info.Zoom = 1;

            scrollViewer.ScrollToTop();

            wrapPanelTypes.Children.Clear();

            IStiArea oldArea = tmpChartStyle.Area;

            int i = 0;
            int countCharts = this.chartAreas.Length;
            int opacityIndex = int.MaxValue;
            // Estimates how many buttons fit on screen, with cells of about 185 by 200. For
            // example, 600 by 450 gives 3 per row and 2.25, rounded up to 3, rows, so 9 buttons
            // fade in. If the control has no size yet, every button fades.
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                int panelCountW = (int)(this.ActualWidth / 185);
                double panelCountH = this.ActualHeight / 200;
                int panelCountHCeil = (int)panelCountH;
                if (panelCountH - panelCountHCeil > 0)
                    panelCountHCeil++;
                opacityIndex = panelCountW * panelCountHCeil;
            }

            while (i < countCharts)
            {

                // Drawing is slow and can outlast the control, so the loop stops as soon as
                // Dispose has run; the area and zoom are still restored after it.
                if (isDisposed)
                    break;

                StiArea area = (StiArea)this.chartAreas[i];
                // Working on a clone keeps the series, axis and shadow changes below off the
                // service stored in the array; the button's Tag still holds the original.
                tmpChartStyle.Area = (StiArea)area.Clone();

                AddDefaultSeries(this.tmpChartStyle);

                if (this.tmpChartStyle.Area is StiAxisArea)
                    ((StiAxisArea)this.tmpChartStyle.Area).AxisCore.SwitchOff();

                tmpChartStyle.Area.ShowShadow = true;
                tmpChartStyle.Legend.Visible = false;
                tmpChartStyle.Legend.MarkerVisible = false;
                tmpChartStyle.SeriesLabels.Visible = false;
                this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);

                RectangleF rect = new RectangleF(0, 0, 170, 170);

                Image chart;

                using (System.Drawing.Bitmap bmp = new Bitmap(170, 170))
                {
                    var g = Graphics.FromImage(bmp);
                    tmpChartStyle.DrawChart(g, rect, false, false);

                    // Leaving here still disposes the bitmap through the using block.
                    if (isDisposed)
                        break;

                    // Converted inside the using block, while the bitmap still exists.
                    chart = ConvertImageToWpfImage(bmp);
                    chart.Stretch = Stretch.None;
                    chart.Margin = new Thickness(4);
                }

                if (isDisposed)
                    break;

                var grid = new Grid()
                {
                    IsHitTestVisible = false
                };
                // Auto row for the name, and the remaining row for the image, which sits at its
                // bottom.
                var rowDef = new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) };
                var rowDef2 = new RowDefinition();
                grid.RowDefinitions.Add(rowDef);
                grid.RowDefinitions.Add(rowDef2);

                var textBlock = new TextBlock()
                {
                    Text = area.ServiceName,
                    VerticalAlignment = VerticalAlignment.Center,
                    TextAlignment = TextAlignment.Center,
                    TextWrapping = TextWrapping.WrapWithOverflow,
                    Margin = new Thickness(0, 2, 0, 2)
                };
                chart.VerticalAlignment = VerticalAlignment.Bottom;
                chart.SetValue(Grid.RowProperty, 1);

                grid.Children.Add(textBlock);
                grid.Children.Add(chart);

                var button = new StiItemRadioButton()
                {
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                    Width = 180,
                    Content = grid,
                    Margin = new Thickness(2),
                    Tag = area
                };
                wrapPanelTypes.Children.Add(button);

                // The button is checked before its Checked handler is attached below, so
                // buttonTypeChecked does not run for it and the event is raised here instead.
                if (i == this.selectedIndex)
                {
                    button.IsChecked = true;
                    if (this.SelectionChanged != null)
                    {
                        var sender = new StiCloudSeriesTypeEventArgs(i, area);
                        this.SelectionChanged(this, sender);
                    }
                }

                // Only buttons within the visible estimate fade in over 400 ms; once the counter
                // reaches zero, later buttons appear at once.
                if (opacityIndex > 0)
                    button.Opacity = 0;

                if (opacityIndex > 0)
                    button.BeginAnimation(UIElement.OpacityProperty,
                        new DoubleAnimation(1,
                            System.TimeSpan.FromMilliseconds(400)));

                button.Checked += buttonTypeChecked;
                // Read when each button is built, so changing AllowDoubleClick later affects only
                // buttons made afterwards.
                if (this.AllowDoubleClick)
                    button.MouseDoubleClick += buttonMouseDoubleClick;

                i++;
                // The spinner is hidden once 12 thumbnails exist, even if more are still being
                // drawn.
                if (i == 12)
                    progress.IsActive = false;
                opacityIndex--;
            }

            tmpChartStyle.Area = oldArea;
            tmpChartStyle.Report.Info.Zoom = zoom;

            // Rebuilds two series matching the restored area, replacing those made for the last
            // thumbnail.
            AddDefaultSeries(this.tmpChartStyle);

            progress.IsActive = false;
        }

        public bool AllowDoubleClick { get; set; }

        private void buttonMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Does nothing when no wizard window is attached.
            if (this.WizardWindow != null)
                this.WizardWindow.buttonNextClick(null, null);
        }

        private void buttonTypeChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            StiItemRadioButton button = (StiItemRadioButton)sender;
            selectedIndex = this.wrapPanelTypes.Children.IndexOf(button);

            if (this.SelectionChanged != null)
            {
                var sender1 = new StiCloudSeriesTypeEventArgs(selectedIndex, (StiArea)button.Tag);
                this.SelectionChanged(this, sender1);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised with the selected index and the original area service, both on a user check and
        /// for the preset index during a build.
        /// </summary>
        public event StiCloudSeriesTypeEventHandler SelectionChanged;
        #endregion        
    }
}
