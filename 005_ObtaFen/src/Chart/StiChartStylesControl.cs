/*
 * Builds a wizard gallery of chart-style previews. SetProperties stores the style list and a clone
 * of the chart, then UpdateStylesAsync draws that clone once per style into a bitmap. For each
 * style it adds a radio button holding the picture and the style name, pausing briefly between
 * buttons, with the first few fading in. Checking a button stores its position in the panel and
 * raises SelectionChanged with that index, and double-clicking can move the wizard to its next
 * step. Until SetProperties has been called, UpdateStylesAsync renders nothing.
 */
namespace ObtaFen.Chart
{
    using System;
    using System.Collections.Generic;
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
    using Stimulsoft.Controls.Wpf;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Report.Chart;
    using DrawingColor = System.Drawing.Color;
    using DrawingImage = System.Drawing.Image;
    using Image = System.Windows.Controls.Image;

    [DesignTimeVisibleAttribute(false)]
    public sealed partial class StiChartStylesControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Copy made by SetProperties. UpdateStylesAsync swaps its Style for every preview and puts
        /// the previous style back after the loop.
        /// </summary>
        private StiChart tmpChartStyle;
        private List<StiChartStyle> chartStyles;
        /// <summary>
        /// Index of the checked button. It starts at 0, so the first style is checked on the first
        /// build, and it keeps the user's choice across rebuilds.
        /// </summary>
        private int selectedIndex;
        public IStiChartWizardWindow WizardWindow = null;

        public event StiSeriesStylesEventHandler SelectionChanged;

        public StiChartStylesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read while the buttons are built, so it only affects buttons made by a later
        /// UpdateStylesAsync call.
        /// </summary>
        public bool AllowDoubleClick { get; set; }

        internal void SetProperties(StiChart chartStyle, List<StiChartStyle> chartStyles)
        {
            this.chartStyles = chartStyles;
            this.tmpChartStyle = (StiChart)chartStyle.Clone();
        }

        private static Image ConvertImageToWpfImage(Bitmap bmp)
        {
            var image = new Image();
            image.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            return image;
        }

        internal async Task UpdateStylesAsync()
        {
            if (tmpChartStyle == null) return;

            // Previews are drawn at zoom 1. The report's own zoom is saved here and restored after
            // the loop.
            var zoom = this.tmpChartStyle.Report.Info.Zoom;
            this.tmpChartStyle.Report.Info.Zoom = 1;

            this.scrollViewer.ScrollToTop();
            this.wrapPanelStyles.Children.Clear();
            var oldStyle = (StiChartStyle) this.tmpChartStyle.Style;
            // Number of buttons that fade in. It is 7 when the control has no size yet; otherwise
            // it is two per 185-unit column, e.g. width 600 gives (int)(600/185)=3, so 6 buttons.
            var animateCount = 7;

            if (this.ActualWidth > 0 && this.ActualHeight > 0)
                animateCount = ((int)(this.ActualWidth / 185)) * 2;

            var count = this.chartStyles.Count;
            for (int index = 0; index < count; index++)
            {
                var style = this.chartStyles[index];
                this.tmpChartStyle.Style = (StiChartStyle)style.Clone();
                // A custom style also needs the chart's CustomStyleName taken from the report
                // style behind it.
                if (style is StiCustomStyle)
                    this.tmpChartStyle.CustomStyleName = ((StiCustomStyle)style).CustomCore.ReportChartStyle.Name;

                this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);
                Image image = null;
                // The bitmap is 120 times the UI scale factor, e.g. factor 1.5 gives 180x180
                // pixels, and is shown at 120 units with uniform stretch.
                var pictureSize = new RectangleF(0, 0, (float) (120 * StiScaleUI.Factor), (float) (120 * StiScaleUI.Factor));
                // The WPF image is created inside the using block, before the bitmap and graphics
                // are disposed.
                using (var bmp = new Bitmap((int)pictureSize.Width, (int)pictureSize.Height))
                using (var graphics = Graphics.FromImage(bmp))
                {
                    this.tmpChartStyle.DrawChart(graphics, pictureSize, false, false);
                    image = ConvertImageToWpfImage(bmp);
                }

                image.Width = 120;
                image.Height = 120;
                image.Stretch = Stretch.Uniform;
                image.Margin = new Thickness(4);

                // Clicks pass through the label and picture to the button that contains them.
                var panel = new StackPanel { IsHitTestVisible = false };

                var label = new StiLabelDefault
                {
                    Text = style.ServiceName,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 2, 0, 2)
                };

                panel.Children.Add(label);
                panel.Children.Add(image);

                var btn = new StiItemRadioButton
                {
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    Width = 130,
                    Content = panel,
                    Tag = style
                };

                if (index == this.selectedIndex)
                {
                    btn.IsChecked = true;
                }

                // Animated buttons are spaced 80 ms apart so they appear one after another; others
                // wait 5 ms, which still yields to the UI between buttons.
                var delay = 5;
                if (animateCount > 0)
                {
                    btn.Opacity = 0.0f;
                    delay = 80;
                }

                this.wrapPanelStyles.Children.Add(btn);

                if (animateCount > 0)
                {
                    btn.BeginAnimation(
                        UIElement.OpacityProperty,
                        new DoubleAnimation(1, TimeSpan.FromMilliseconds(400))
                    );
                }

                // Attached after IsChecked is set, so restoring the earlier selection does not
                // raise SelectionChanged.
                btn.Checked += ButtonStyle_Checked;
                if (this.AllowDoubleClick)
                    btn.MouseDoubleClick += this.buttonMouseDoubleClick;

                await Task.Delay(delay);

                animateCount--;
            }

            this.tmpChartStyle.Style = oldStyle;            
            this.tmpChartStyle.Report.Info.Zoom = zoom;
        }

        private void buttonMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With no WizardWindow set, the double-click does nothing.
            this.WizardWindow?.ButtonNextClick(null, null);
        }

        private void ButtonStyle_Checked(object sender, RoutedEventArgs e)
        {
            var selectedButton = (StiItemRadioButton)sender;
            // Buttons are added in list order after the panel is cleared, so the panel position
            // equals the index in the style list.
            this.selectedIndex = this.wrapPanelStyles.Children.IndexOf(selectedButton);
            if (this.SelectionChanged != null)
                this.SelectionChanged(this, this.selectedIndex);
        }
    }
}
