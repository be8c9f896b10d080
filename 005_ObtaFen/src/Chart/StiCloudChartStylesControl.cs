/*
 * Shows each chart style from a supplied list as a clickable 170×170 preview of a working chart
 * and reports which one is chosen. After SetProperties, UpdateStylesAsync scrolls to the top and
 * clears wrapPanelStyles. Then, for each style in order, it draws the chart with a clone of that
 * style, adds a radio button holding the name and image, and waits briefly so buttons appear one
 * at a time. The selected position persists in selectedIndex between rebuilds; checking a button
 * updates it and raises SelectionChanged, and with AllowDoubleClick a double-click moves the
 * wizard window forward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Chart;
using System.Windows.Interop;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Threading.Tasks;
using System.ComponentModel;
using Stimulsoft.Report;
using StiChartStyle = Stimulsoft.Report.Chart.StiChartStyle;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartStylesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudChartStylesControl : UserControl
    {
        #region Fields
        private StiChart tmpChartStyle;
        private List<StiChartStyle> chartStyles;
        /// <summary>
        /// Index in chartStyles of the chosen style; every style gets a button, so it also equals
        /// that button's index in wrapPanelStyles.
        /// </summary>
        private int selectedIndex = 0;

        /// <summary>
        /// Read while the buttons are built, so changing it later does not affect buttons that
        /// already exist.
        /// </summary>
        public bool AllowDoubleClick { get; set; }

        /// <summary>
        /// When set, double-clicking a style acts as the wizard's Next button.
        /// </summary>
        public IStiChartWizardWindow WizardWindow;
        #endregion Fields

        #region Events
        public event StiCloudSeriesStylesEventHandler SelectionChanged;
        #endregion Events

        #region Methods
        public StiCloudChartStylesControl()
        {
            this.InitializeComponent();
        }

        internal void SetProperties(StiChart chartStyle, List<StiChartStyle> chartStyles)
        {
            this.chartStyles = chartStyles;
            this.tmpChartStyle = chartStyle;
        }

        private static Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            var img = new Image();

            img.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);

            return img;

        }

        internal async Task UpdateStylesAsync()
        {
            var oldZoom = this.tmpChartStyle.Report.Info.Zoom;
            this.tmpChartStyle.Report.Info.Zoom = 1;

            this.scrollViewer.ScrollToTop();
            this.wrapPanelStyles.Children.Clear();

            // Saved because each loop pass replaces the chart's style with a clone of the
            // previewed one; it is restored after the loop, together with the zoom.
            var oldStyle = this.tmpChartStyle.Style;

            // Seven buttons fade in when the control has no size yet; otherwise about two rows'
            // worth, e.g. width 400 gives 400/185 = 2.16, truncated to 2, times 2 = 4.
            int animateCount = 7;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
                animateCount = ((int)(this.ActualWidth/(170d + 15d))) * 2;

            for (int index = 0, count = this.chartStyles.Count; index < count; index++)
            {
                var style = this.chartStyles[index];
                //strange issue, must clone style
                this.tmpChartStyle.Style = (StiChartStyle)style.Clone();

                // The cast is done on the list entry rather than on the clone, and only its name
                // is copied to the chart.
                var customOldStyle = style as StiCustomStyle;
                if (customOldStyle != null)
                {
                    this.tmpChartStyle.CustomStyleName = customOldStyle.CustomCore.ReportChartStyle.Name;
                }

                var bounds = new System.Drawing.RectangleF(0, 0, (float)170, (float)170);
                var bmp = new System.Drawing.Bitmap((int)170, (int)170);
                var g = System.Drawing.Graphics.FromImage(bmp);

                this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);
                this.tmpChartStyle.DrawChart(g, bounds, false, false);

                var img = ConvertImageToWpfImage(bmp);
                bmp.Dispose();
                bmp = null;
                img.Stretch = Stretch.None;
                img.Margin = new Thickness(4);

                var cp = new StackPanel() { IsHitTestVisible = false };

                var label = new TextBlock()
                {
                    Text = style.ServiceName,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 2, 0, 2)
                };

                cp.Children.Add(label);
                cp.Children.Add(img);

                var radioButton = new CloudRadioButton
                {
                    Width = 180d,
                    MinHeight = 0,
                    Margin = new Thickness(2d),
                    Content = cp,
                    Tag = style
                };

                //restore checked state
                if (index == this.selectedIndex)
                {
                    // Checked is set before the handler is attached, so restoring the selection
                    // raises no SelectionChanged, unlike in the labels control.
                    radioButton.IsChecked = true;
                }

                // Awaiting a delay per button yields to the dispatcher so the list fills in
                // progressively; the first animateCount buttons fade from 0 to 1 over 400 ms and
                // are spaced 80 ms apart, the rest 5 ms.
                int timeout = 5;
                if (animateCount > 0)
                {
                    radioButton.Opacity = 0;
                    timeout = 80;
                }

                this.wrapPanelStyles.Children.Add(radioButton);

                if (animateCount > 0)
                {
                    radioButton.BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromMilliseconds(400)));
                }

                radioButton.Checked += this.buttonStylesChecked;

                if (this.AllowDoubleClick)
                    radioButton.MouseDoubleClick += this.buttonMouseDoubleClick;

                await Task.Delay(timeout);
                animateCount--;
            }

            this.tmpChartStyle.Style = oldStyle;
            this.tmpChartStyle.Report.Info.Zoom = oldZoom;
        }
	
	/// <summary>
	/// Passes a null sender and null arguments to the wizard's Next handler.
	/// </summary>
	private void buttonMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.WizardWindow != null)
            {
                this.WizardWindow.ButtonNextClick(null, null);
            }
        }
	

        private void buttonStylesChecked(object sender, RoutedEventArgs e)
        {
            var radioButton = (CloudRadioButton)sender;
            // The checked button's panel position, equal to its style's index in chartStyles.
            this.selectedIndex = this.wrapPanelStyles.Children.IndexOf(radioButton);

            if (this.SelectionChanged != null)
                this.SelectionChanged(this, this.selectedIndex);
        }

        #endregion Methods
    }
}
