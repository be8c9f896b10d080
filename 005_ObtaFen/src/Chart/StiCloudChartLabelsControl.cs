/*
 * Builds a set of selectable chart previews, one for each series-labels type that the chart's area
 * accepts, and reports which one the user picks. SetProperties hands over a working chart and the
 * candidate types. UpdateLabelsAsync then redraws that chart once per accepted type into a 170×170
 * bitmap, wraps the image and the type's name in a radio button, adds it to wrapPanelLabels and
 * pauses briefly before the next one. The selectedIndex field is shared between the rebuild, which
 * checks the matching button, and the Checked handler, which records the user's choice; both raise
 * SelectionChanged with that index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Chart;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report;
using Stimulsoft.Report.Painters;
using Color = System.Drawing.Color;
using Ellipse = System.Windows.Shapes.Ellipse;
using Image = System.Windows.Controls.Image;
using Pen = System.Drawing.Pen;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Windows.Threading;
using Stimulsoft.Base.Services;
using System.Windows.Media.Animation;
using System.Threading.Tasks;
using System.ComponentModel;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartLabelsControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudChartLabelsControl :  UserControl
    {
        #region Fields
        /// <summary>
        /// Chart borrowed from SetProperties and used as the drawing surface for every preview;
        /// UpdateLabelsAsync changes its series labels, legend visibility and axis and grid
        /// visibility, and those changes remain on it after the loop.
        /// </summary>
        private StiChart tmpChartLabels;
        private StiService[] chartLabelsTypes;
        /// <summary>
        /// Counts only the buttons actually built, since rejected types are skipped, so it matches
        /// the panel child index that buttonTypeChecked stores; the button at this index is checked
        /// on the next rebuild.
        /// </summary>
        public int selectedIndex;

        #endregion Fields

        #region Events
        public event StiCloudSeriesLabelsEventHandler SelectionChanged;
        #endregion Events

        #region Methods
        public StiCloudChartLabelsControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called before UpdateLabelsAsync, which uses both values without checking them.
        /// </summary>
        internal void SetProperties(StiChart chartLabels, StiService[] chartLabelsTypes)
        {
            this.tmpChartLabels = chartLabels;
            this.chartLabelsTypes = chartLabelsTypes;
        }

        /// <summary>
        /// Returns null for a null bitmap. The GDI handle from GetHbitmap is released here.
        /// </summary>
        private static Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null) return null;
            var img = new Image();

            img.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);

            return img;

        }
        internal async Task UpdateLabelsAsync()
        {
            // Previews are drawn at zoom 1 so the 170-pixel bitmap holds the chart at its natural
            // size; the old zoom is put back only after the loop, so it stays at 1 across every
            // await.
            var oldZoom = this.tmpChartLabels.Report.Info.Zoom;
            this.tmpChartLabels.Report.Info.Zoom = 1;

            this.wrapPanelLabels.Children.Clear();

            // animateCount is how many buttons fade in. When the control has not been measured,
            // all of them do; otherwise about two rows' worth, e.g. width 600 gives 600/185 =
            // 3.24, truncated to 3, times 2 = 6.
            int animateCount = int.MaxValue;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
                animateCount = ((int)(this.ActualWidth / (170d + 15d))) * 2;

            int index = 0;
            foreach (var labelsType in this.chartLabelsTypes)
            {
                // Skipped types do not advance index, so index keeps lining up with the panel's
                // children.
                if (!this.tmpChartLabels.Area.Core.CheckInLabelsTypes(labelsType.GetType()))
                    continue;

                this.tmpChartLabels.SeriesLabels = (StiSeriesLabels)labelsType.Clone();

                var customOldStyle = this.tmpChartLabels.Style as StiCustomStyle;
                if (customOldStyle != null)
                {
                    this.tmpChartLabels.CustomStyleName = customOldStyle.CustomCore.ReportChartStyle.Name;
                    this.tmpChartLabels.Style.Core.Chart = this.tmpChartLabels;
                }


                this.tmpChartLabels.Area.ShowShadow = true;
                this.tmpChartLabels.Legend.Visible = false;

                var overlayArea = this.tmpChartLabels.Area as StiAxisArea;
                if (overlayArea != null)
                {
                    overlayArea.GridLinesHor.Visible = false;
                    overlayArea.GridLinesVert.Visible = false;
                    overlayArea.XAxis.Visible = false;
                    overlayArea.YAxis.Visible = false;
                }

                // The current style is applied to the new labels and then to the whole chart
                // before drawing, so the preview uses that style.
                this.tmpChartLabels.SeriesLabels.Core.ApplyStyle(this.tmpChartLabels.Style);
                this.tmpChartLabels.Core.ApplyStyle(this.tmpChartLabels.Style);

                var bounds = new System.Drawing.RectangleF(0, 0, (float)170, (float)170);
                var bmp = new System.Drawing.Bitmap((int)170, (int)170);
                var g = System.Drawing.Graphics.FromImage(bmp);

                this.tmpChartLabels.DrawChart(g, bounds, false, false);

                var img = ConvertImageToWpfImage(bmp);
                bmp.Dispose();
                bmp = null;

                img.Stretch = Stretch.None;
                img.Height = 180;
                img.Margin = new Thickness(4);
                img.HorizontalAlignment = HorizontalAlignment.Center;

                var label = new TextBlock()
                {
                    Text = labelsType.ServiceName,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 2, 0, 2)
                };

                var cp = new StackPanel() { IsHitTestVisible = false };
                cp.Children.Add(label);
                cp.Children.Add(img);

                var radioButton = new CloudRadioButton
                {
                    Width = 180d,
                    MinHeight = 0,
                    Margin = new Thickness(2d),
                    Content = cp,
                    Tag = labelsType
                };

                this.wrapPanelLabels.Children.Add(radioButton);

                // IsChecked is set before the Checked handler is attached, so buttonTypeChecked
                // does not run here and SelectionChanged is raised directly instead.
                if (this.selectedIndex == index)
                {
                    radioButton.IsChecked = true;
                    if (this.SelectionChanged != null)
                        this.SelectionChanged(this, index);
                }

                // Awaiting a short delay per button hands control back to the dispatcher so
                // buttons appear one by one; animated buttons are spaced 80 ms apart and the rest
                // 5 ms.
                int timeout = 5;
                if (animateCount > 0)
                {
                    radioButton.Opacity = 0;
                    timeout = 80;
                }

                if (animateCount > 0)
                {
                    radioButton.BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromMilliseconds(400)));
                }

                radioButton.Checked += this.buttonTypeChecked;

                index++;
                await Task.Delay(timeout);
                animateCount--;
            }

            this.tmpChartLabels.Report.Info.Zoom = oldZoom;
        }


        /// <summary>
        /// Stores the checked button's position in the panel, which equals the loop index it was
        /// built with.
        /// </summary>
        private void buttonTypeChecked(object sender, RoutedEventArgs e)
        {
            var radioButton = (CloudRadioButton)sender;
            this.selectedIndex = this.wrapPanelLabels.Children.IndexOf(radioButton);

            if (this.SelectionChanged != null)
                this.SelectionChanged(this, this.selectedIndex);
        }

        #endregion Methods
    }
}
