/*
 * Shows a scrollable grid of chart-style previews for the user to pick from. SetProperties must
 * supply a shared chart and the style list before UpdateStylesAsync runs. Each preview is drawn by
 * applying a cloned style to that shared chart at zoom 1, drawing it into a bitmap, and wrapping
 * the bitmap in a radio button whose Tag holds the style. The first batch shows only styles
 * flagged IsOffice2015Style, followed by a More styles button whose click appends the rest.
 * Checking a preview raises SelectionChanged with its style, and double-clicking can advance the
 * owning wizard.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    /// <summary>
    /// Логика взаимодействия для StiChartStylesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiChartStylesControl : UserControl
    {
        public StiChartStylesControl()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Read while each button is built, so changing it later does not affect buttons that
        /// already exist.
        /// </summary>
        public bool AllowDoubleClick { get; set; }
        /// <summary>
        /// Used only to decide which preview starts checked; checking a preview does not write back
        /// to this property.
        /// </summary>
        public StiChartStyle SelectedStyle { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Shared chart used as the drawing surface for every preview; its Style is overwritten for
        /// each preview, and the callers put the original back.
        /// </summary>
        private StiChart tmpChartStyle;
        List<StiChartStyle> chartStyles;
        public StiChartWizardWindow WizardWindow;
        #endregion

        #region Methods
        internal void SetProperties(StiChart chartStyle, List<StiChartStyle> chartStyles)
        {
            this.chartStyles = chartStyles;

            this.tmpChartStyle = chartStyle;
        }

        /// <summary>
        /// The image box is fixed at 170 units: at scale x1 the 170-pixel bitmap is shown unscaled,
        /// and at other scales the 340-pixel bitmap is fitted with Uniform stretch.
        /// </summary>
        private static System.Windows.Controls.Image ConvertImageToWpfImage(Bitmap bmp)
        {
            var image = new System.Windows.Controls.Image
            {
                Width = 170,
                Height = 170,
                Margin = new Thickness(4),
                Stretch = StiScaleUI.Id == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform
            };

            image.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            return image;
        }

        internal void UpdateStylesAsync()
        {
            // Legend and all four axes are hidden so the previews show only series; these settings
            // stay on the shared chart and also hold for the later More styles batch.
            tmpChartStyle.Legend.Visible = false;
            if (tmpChartStyle.Area is StiAxisArea axisArea)
            {
                axisArea.XAxis.Visible = false;
                axisArea.XTopAxis.Visible = false;
                axisArea.YAxis.Visible = false;
                axisArea.YRightAxis.Visible = false;
            }

            // Zoom is forced to 1 so every bitmap is drawn at the same size, and the saved value
            // is restored at the end.
            var zoom = tmpChartStyle.Report.Info.Zoom;
            tmpChartStyle.Report.Info.Zoom = 1;

            this.scrollViewer.ScrollToTop();
            this.wrapPanelStyles.Children.Clear();

            // AddStyleButton replaces Style on each pass, so the current style is saved here and
            // put back at the end.
            var tmpStyle = (StiChartStyle)tmpChartStyle.Style;

            // Number of buttons that fade in, covering two rows of 185-unit cells; for example, a
            // width of 740 gives 4 per row and 8 animated. Before layout, when the size is zero,
            // the first 7 animate.
            var countAnimated = 7;
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                countAnimated = ((int)(this.ActualWidth / 185)) * 2;
            }

            foreach (var style in this.chartStyles.Where(x => x.IsOffice2015Style))
            {
                AddStyleButton(style, countAnimated > 0);
                countAnimated--;
            }
			
			// Removed and replaced by the remaining styles when clicked.
			var buttonMoreStyles = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton
			{
				Width = 150,
				Height = 30,
				Content = StiLocalization.Get("FormStyleDesigner", "MoreStyles")
			};
			buttonMoreStyles.Click += new RoutedEventHandler(this.OnMoreStylesClick);
			this.wrapPanelStyles.Children.Add(buttonMoreStyles);
			
            tmpChartStyle.Style = tmpStyle;
            tmpChartStyle.Report.Info.Zoom = zoom;
        }

        /// <summary>
        /// Inserts a space before a trailing two-digit number and drops its leading zero: "Style25"
        /// becomes "Style 25" and "Style05" becomes "Style 5". "Blue" comes back unchanged because
        /// "ue" does not parse, and names shorter than 3 characters are returned as is.
        /// </summary>
        private string GetStyleName(string name)
        {
            if (name.Length < 3)
                return name;

            var digits = name.Substring(name.Length - 2);

            if (int.TryParse(digits, out var number))
            {
                var str = name.Substring(0, name.Length - 2);
                if (!str.EndsWith(" "))
                    str += " ";

                if (digits[0] == '0')
                    digits = digits.Substring(1, 1);

                return str + digits;
            }

            return name;
        }

        private void AddStyleButton(StiChartStyle style, bool allowAnimate)
        {
            // A clone is applied so that ApplyStyle and drawing work on a copy; the list's own
            // instance goes into Tag and is what SelectionChanged reports.
            this.tmpChartStyle.Style = (StiChartStyle)style.Clone();
            if (style is StiCustomStyle customStyle)
                this.tmpChartStyle.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;

            this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);

            var maxSize = StiScaleUI.Id == SystemScaleID.x1 ? 170 : 340;
            var r = new System.Drawing.RectangleF(0, 0, maxSize, maxSize);
            var bmp = new System.Drawing.Bitmap(maxSize, maxSize);
            var graph = Graphics.FromImage(bmp);

            this.tmpChartStyle.DrawChart(graph, r, false, false);

            var image = ConvertImageToWpfImage(bmp);
            bmp.Dispose();

            // Hit testing is off so clicks reach the radio button rather than the image.
            image.IsHitTestVisible = false;

            var radioButtonStyle = new Stimulsoft.Controls.Wpf.ControlsV3.StiItemRadioButton
            {
                Width = 180,
                MinHeight = 0,
                Margin = new Thickness(0, 0, 2, 2),
                Content = image,
                ToolTip = GetStyleName(style.ServiceName),
                Tag = style
            };

            // The button is checked before its Checked handler is attached, so the initial
            // selection does not raise SelectionChanged.
            if (style == this.SelectedStyle)
            {
                radioButtonStyle.IsChecked = true;
            }

            if (allowAnimate)
            {
                // Starts invisible and fades to full opacity over 400 ms.
                radioButtonStyle.Opacity = 0;

                radioButtonStyle.BeginAnimation(OpacityProperty,
                    new DoubleAnimation(1, TimeSpan.FromMilliseconds(400)));
            }

            this.wrapPanelStyles.Children.Add(radioButtonStyle);

            radioButtonStyle.Checked += new RoutedEventHandler(buttonStylesChecked);

            if (this.AllowDoubleClick)
            {
                radioButtonStyle.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(buttonMouseDoubleClick);
            }
        }

        private void buttonMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.WizardWindow != null)
            {
                this.WizardWindow.buttonNextClick(null, null);
            }
        }
		
		/// <summary>
		/// Removes the clicked button, then appends every style not flagged IsOffice2015Style after
		/// the existing previews, fading in the first 7. Style and zoom are saved and restored the
		/// same way as in UpdateStylesAsync.
		/// </summary>
		private void OnMoreStylesClick(object sender, RoutedEventArgs e)
		{
			var button = (System.Windows.Controls.Button)sender;
			
			this.wrapPanelStyles.Children.Remove(button);
			
			var countAnimated = 7;
			var tmpStyle = (StiChartStyle)tmpChartStyle.Style;
			var zoom = tmpChartStyle.Report.Info.Zoom;
			tmpChartStyle.Report.Info.Zoom = 1;
			foreach (var style in this.chartStyles.Where(x => !x.IsOffice2015Style))
			{
				AddStyleButton(style, countAnimated > 0);
				countAnimated--;
			}
			tmpChartStyle.Style = tmpStyle;
			tmpChartStyle.Report.Info.Zoom = zoom;
		}

        /// <summary>
        /// Only forwards the style stored in the button's Tag; nothing happens when no handler is
        /// attached.
        /// </summary>
        private void buttonStylesChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                var button = (System.Windows.Controls.RadioButton)sender;
                this.SelectionChanged(this, (StiChartStyle)button.Tag);
            }
        }
        #endregion

        #region Events
        public event StiSeriesStylesEventHandler SelectionChanged;
        #endregion
    }
}
