/*
 * Builds a small WPF preview tile that shows how a report style looks. The static factory creates
 * the control, hides all six preview panels, then tests the style against six style types in turn
 * (plain, cross-tab, chart, gauge, map and dialog), and each type it matches makes its panel
 * visible and fills it from the style's colors, brushes, font and border. The tests are
 * independent, so a style that matched several types would show several panels. Panel icons are
 * loaded at construction, and the style object is kept in Tag so callers can get it back from the
 * tile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using StBrushHelper = Stimulsoft.Report.Wpf.StiBrushHelper;
using StColorHelper = Stimulsoft.Report.Wpf.StiColorHelper;
using System.Windows.Shapes;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Логика взаимодействия для StiStyleControl.xaml
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiStyleControl : UserControl
	{
		public StiStyleControl()
		{
			// The image elements filled by InitImage are created here, so InitImage has to run
			// afterwards.
			InitializeComponent();
			InitImage();
		}

		private void InitImage()
		{
			imageStyle.Source = GetBitmapImage("Style");
			imageStyleChart.Source = GetBitmapImage("StyleChart");
			imageStyleGauge.Source = GetBitmapImage("StyleGauge");
			imageStyleCrossTab.Source = GetBitmapImage("StyleCrossTab");
			imageStyleDialog.Source = GetBitmapImage("StyleDialog");
			imageStyleMap.Source = GetBitmapImage("StyleMap");
		}

        /// <summary>
        /// Builds a relative pack URI into the design assembly's resources: for "Style" under the
        /// Office 2013 theme it gives
        /// "/Stimulsoft.Report.WpfDesign;component/Images/Office2013/StyleDesigner/Style.png", and
        /// under any other theme the "Office2013/" segment is dropped.
        /// </summary>
        private BitmapImage GetBitmapImage(string path)
        {
            string theme = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? "Office2013/" : string.Empty;
            string pathImage = string.Format("/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/{1}.png", theme, path);
            return new BitmapImage(new Uri(pathImage, UriKind.Relative));
        }

		/// <summary>
		/// Укороченная версия построения элемента.
		/// </summary>
		public static StiStyleControl GetControl(StiBaseStyle baseStyle, bool bigContent)
		{
			// True gives a 4-unit margin around the content images; false passes null, which
			// leaves the margins defined in the XAML.
			if (bigContent)
				return GetControl(baseStyle, 4d);
			else
				return GetControl(baseStyle, null);
		}

		/// <summary>
		/// Every branch below writes onto the same new control, so a later branch can overwrite
		/// what an earlier one set, for example name.Text.
		/// </summary>
		public static StiStyleControl GetControl(StiBaseStyle baseStyle, double? margins)
		{
			StiStyleControl control = new StiStyleControl { Tag = baseStyle };
			// Everything starts hidden so that only panels whose style type matches become
			// visible.
			control.styleComponent.Visibility = Visibility.Hidden;
			control.styleCrossTab.Visibility = Visibility.Hidden;
			control.styleChart.Visibility = Visibility.Hidden;
            control.styleDialog.Visibility = Visibility.Hidden;
            control.styleGauge.Visibility = Visibility.Hidden;
            control.styleMap.Visibility = Visibility.Hidden;
			// Only the plain, cross-tab and chart content images get the margin; gauge, map and
			// dialog keep their XAML layout.
			if (margins != null)
			{
				control.contentImage.Margin = new Thickness((double)margins);
				control.contentImageCrossTab.Margin = new Thickness((double)margins);
				control.contentImageChart.Margin = new Thickness((double)margins);
			}

			// Each "as" test is separate rather than else-if, so every later test still runs after
			// this one.
			var style = baseStyle as StiStyle;
			if (style != null)
			{
				control.styleComponent.Visibility = Visibility.Visible;
				control.name.Text = style.Name;

				if (style.AllowUseBrush)
				{
					control.rect.Fill = StBrushHelper.BrushToWpfBrush(style.Brush);
				}

				if (style.AllowUseTextBrush)
				{
					control.name.Foreground = StBrushHelper.BrushToWpfBrush(style.TextBrush);
				}

				// Any horizontal alignment other than Left, Center or Right falls through to
				// Justify.
				if (style.AllowUseHorAlignment)
				{
					switch (style.HorAlignment)
					{
						case StiTextHorAlignment.Left:
							control.name.TextAlignment = TextAlignment.Left;
							break;
						case StiTextHorAlignment.Center:
							control.name.TextAlignment = TextAlignment.Center;
							break;
						case StiTextHorAlignment.Right:
							control.name.TextAlignment = TextAlignment.Right;
							break;
						default:
							control.name.TextAlignment = TextAlignment.Justify;
							break;
					}
				}

				// This aligns the content image, not the name text, and any value other than Top
				// or Bottom is centered.
				if (style.AllowUseVertAlignment)
				{
					switch (style.VertAlignment)
					{
						case StiVertAlignment.Top:
							control.contentImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
							break;
						case StiVertAlignment.Bottom:
							control.contentImage.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
							break;
						default:
							control.contentImage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							break;
					}
				}

				if (style.AllowUseFont)
				{
					control.name.FontFamily = new FontFamily(style.Font.FontFamily.Name);
					// Scales the point size by 4/3 into WPF units of 1/96 inch, so a 9-point font
					// shows at size 12.
					control.name.FontSize = style.Font.Size * 4 / 3;
					control.name.FontStyle = style.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
					control.name.FontWeight = style.Font.Bold ? FontWeights.Bold : FontWeights.Normal;
					if (style.Font.Underline) control.name.TextDecorations = TextDecorations.Underline;
					// Assigning again replaces the underline, so a font with both flags shows only
					// the strikethrough.
					if (style.Font.Strikeout) control.name.TextDecorations = TextDecorations.Strikethrough;
				}

				// Sets stroke color and thickness and a dashed pattern; with no border sides it
				// falls back to a gray 1-unit dashed outline so the tile still has an edge.
				if (style.AllowUseBorderFormatting)
				{
					if (style.Border.Side != StiBorderSides.None)
					{
						control.rect.Stroke = new SolidColorBrush(StColorHelper.ColorToWpfColor(style.Border.Color));
						control.rect.StrokeThickness = style.Border.Size;
						control.rect.StrokeDashArray = DashStyles.Dash.Dashes;
					}
					else
					{
						control.rect.Stroke = Brushes.Gray;
						control.rect.StrokeThickness = 1;
						control.rect.StrokeDashArray = DashStyles.Dash.Dashes;
					}
				}

				// Runs after the formatting block, so the dash pattern chosen here replaces the
				// dashed default set there; pen styles not listed keep that earlier pattern.
				if (style.AllowUseBorderSides)
				{
					if (style.Border.Side != StiBorderSides.None)
					{
						switch (style.Border.Style)
						{
							case StiPenStyle.Dash:
								control.rect.StrokeDashArray = DashStyles.Dash.Dashes;
								break;

							case StiPenStyle.DashDot:
								control.rect.StrokeDashArray = DashStyles.DashDot.Dashes;
								break;

							case StiPenStyle.DashDotDot:
								control.rect.StrokeDashArray = DashStyles.DashDotDot.Dashes;
								break;

							case StiPenStyle.Dot:
								control.rect.StrokeDashArray = DashStyles.Dot.Dashes;
								break;

							// A double border is drawn as two solid outlines, the second being
							// rect2 at thickness 1 in the border color.
							case StiPenStyle.Double:
								control.rect.StrokeDashArray = DashStyles.Solid.Dashes;
								control.rect2.Visibility = Visibility.Visible;
								control.rect2.StrokeDashArray = DashStyles.Solid.Dashes;
								control.rect2.Stroke = new SolidColorBrush(StColorHelper.ColorToWpfColor(style.Border.Color));
								control.rect2.StrokeThickness = 1;
								break;

							case StiPenStyle.Solid:
								control.rect.StrokeDashArray = DashStyles.Solid.Dashes;
								break;

							// Resets the stroke to gray but leaves the thickness set by the
							// formatting block.
							case StiPenStyle.None:
								control.rect.Stroke = Brushes.Gray;
								control.rect.StrokeDashArray = DashStyles.Dash.Dashes;
								break;
						}
					}
				}
			}

			var styleCrossTab = baseStyle as StiCrossTabStyle;
			if (styleCrossTab != null)
			{
				control.styleCrossTab.Visibility = Visibility.Visible;

				control.rectCrossTab.Stroke = Brushes.Gray;
				control.rectCrossTab.StrokeDashArray = DashStyles.Dash.Dashes;

				// The top strip uses the style color lightened by Light with an amount of 50, and
				// the bottom strip uses the color as is.
				control.rectCrossTabTop.Fill = new SolidColorBrush(StColorHelper.Light(StColorHelper.ColorToWpfColor(styleCrossTab.Color), 50));
				control.rectCrossTabBottom.Fill = new SolidColorBrush(StColorHelper.ColorToWpfColor(styleCrossTab.Color));

				control.name.Text = styleCrossTab.Name;
			}

			var styleChart = baseStyle as StiChartStyle;
			if (styleChart != null)
			{
				control.styleChart.Visibility = Visibility.Visible;

				control.rectChart.Stroke = Brushes.Gray;
				control.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;

				control.name.Text = styleChart.Name;

				// Adds one grid column per style color and one colored Border placed in it, so
				// three colors fill columns 0, 1 and 2 at equal default width; an empty color list
				// adds nothing.
				int index = 0;
				foreach (var color in styleChart.StyleColors)
				{
					control.contentChart.ColumnDefinitions.Add(new ColumnDefinition());
					var border = new Border { Background = new SolidColorBrush(StColorHelper.ColorToWpfColor(color)) };
					border.SetValue(Grid.ColumnProperty, index++);
					control.contentChart.Children.Add(border);
				}

				if (styleChart.AllowUseBrush)
				{
					control.rectChart.Fill = StBrushHelper.BrushToWpfBrush(styleChart.Brush);
				}

				// The label color comes from BasicStyleColor with no AllowUse check, unlike the
				// fill and border.
				control.nameChart.Foreground = new SolidColorBrush(StColorHelper.ColorToWpfColor(styleChart.BasicStyleColor));

				// Same border handling as the plain style above, applied to the chart rectangles.
				if (styleChart.AllowUseBorderFormatting)
				{
					if (styleChart.Border.Side != StiBorderSides.None)
					{
						control.rectChart.Stroke = new SolidColorBrush(StColorHelper.ColorToWpfColor(styleChart.Border.Color));
						control.rectChart.StrokeThickness = styleChart.Border.Size;
						control.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;
					}
					else
					{
						control.rectChart.Stroke = Brushes.Gray;
						control.rectChart.StrokeThickness = 1;
						control.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;
					}
				}

				if (styleChart.AllowUseBorderSides)
				{
					if (styleChart.Border.Side != StiBorderSides.None)
					{
						switch (styleChart.Border.Style)
						{
							case StiPenStyle.Dash:
								control.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;
								break;

							case StiPenStyle.DashDot:
								control.rectChart.StrokeDashArray = DashStyles.DashDot.Dashes;
								break;

							case StiPenStyle.DashDotDot:
								control.rectChart.StrokeDashArray = DashStyles.DashDotDot.Dashes;
								break;

							case StiPenStyle.Dot:
								control.rectChart.StrokeDashArray = DashStyles.Dot.Dashes;
								break;

							// As with the plain style, the second outline rectChart2 is shown only
							// for a double border.
							case StiPenStyle.Double:
								control.rectChart.StrokeDashArray = DashStyles.Solid.Dashes;
								control.rectChart2.Visibility = Visibility.Visible;
								control.rectChart2.StrokeDashArray = DashStyles.Solid.Dashes;
								control.rectChart2.Stroke = new SolidColorBrush(StColorHelper.ColorToWpfColor(styleChart.Border.Color));
								control.rectChart2.StrokeThickness = 1;
								break;

							case StiPenStyle.Solid:
								control.rectChart.StrokeDashArray = DashStyles.Solid.Dashes;
								break;

							case StiPenStyle.None:
								control.rectChart.Stroke = Brushes.Gray;
								control.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;
								break;
						}
					}
				}
			}

            var styleGauge = baseStyle as StiGaugeStyle;
            if (styleGauge != null)
            {
                control.styleGauge.Visibility = Visibility.Visible;

                control.rectGauge.Stroke = Brushes.Gray;
                control.rectGauge.StrokeDashArray = DashStyles.Dash.Dashes;

                control.name.Text = styleGauge.Name;
                // Gauge fill and label brush are applied with no AllowUse checks.
                control.rectGauge.Fill = StBrushHelper.BrushToWpfBrush(styleGauge.Brush);
                control.nameGauge.Foreground = StBrushHelper.BrushToWpfBrush(styleGauge.TickLabelMajorTextBrush);

            }

			var styleMap = baseStyle as StiMapStyle;
			if (styleMap != null)
			{
				control.styleMap.Visibility = Visibility.Visible;

				control.rectMap.Stroke = Brushes.Gray;
				control.rectMap.StrokeDashArray = DashStyles.Dash.Dashes;

                // Map text goes to nameMap, so unlike the other branches the shared name element
                // is not written here.
                control.nameMap.Foreground = new SolidColorBrush(styleMap.ForeColor.ToWpfColor());
                control.nameMap.Text = styleMap.Name;

                control.rectMap.Fill = new SolidColorBrush(styleMap.BackColor.ToWpfColor());

				// Appends one 5-unit-wide colored strip to panelMapColors for each map color, in
				// list order.
				foreach (var color in styleMap.Colors)
				{
					var rectColor = new System.Windows.Shapes.Rectangle()
					{
						Width = 5,
						StrokeThickness = 0,
						Fill = new SolidColorBrush(color.ToWpfColor()),
					};
					control.panelMapColors.Children.Add(rectColor);
				}
			}

            var styleDialog = baseStyle as StiDialogStyle;
			if (styleDialog != null)
			{
				control.styleDialog.Visibility = Visibility.Visible;

				control.rectDialog.Stroke = Brushes.Gray;
				control.rectDialog.StrokeDashArray = DashStyles.Dash.Dashes;

				control.name.Text = styleDialog.Name;
                // Dialog fill and text color come straight from the style's back and fore colors.
                control.rectDialog.Fill = new SolidColorBrush(StColorHelper.ColorToWpfColor(styleDialog.BackColor));
                control.nameDialog.Foreground = new SolidColorBrush(StColorHelper.ColorToWpfColor(styleDialog.ForeColor));
            }

			// If no type matched, the tile comes back with every panel hidden.
			return control;
		}
	}
}
