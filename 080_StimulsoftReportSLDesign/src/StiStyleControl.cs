/*
 * Builds a small preview control for a report style. It picks one of four visual panels by the
 * runtime type of the style and copies that style's colors, name, font, alignment and border into
 * the panel's elements. The static factory creates the control, whose constructor loads the markup
 * elements and four icon images. The factory then applies optional margins and fills in whichever
 * panel matches. Each matching style kind shows its own panel and collapses the other three; an
 * object matching none of the four casts leaves every panel with the visibility set in markup.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Drawing;
using static Stimulsoft.Base.SL.Extensions;
using static Stimulsoft.Controls.Wpf.Extensions;
using Stimulsoft.Report.SL;
using System.ComponentModel;
using Stimulsoft.Report.SLDesign.Helpers;
using System.Windows.Resources;
#endregion

namespace Stimulsoft.Report.SLDesign
{
	[DesignTimeVisible(false)]
	public partial class StiStyleControl : UserControl
	{
		#region Methods.Static
		/// <summary>
		/// When bigContent is true, each content image gets a uniform 4.0 margin; when it is false,
		/// null is passed on, which leaves the margins from markup untouched.
		/// </summary>
		public static StiStyleControl GetControl(StiBaseStyle baseStyle, bool bigContent)
		{
			if (bigContent)return GetControl(baseStyle,4.0);
			else return GetControl(baseStyle, null);
		}


		/// <summary>
		/// A non-null margins value is applied as the same thickness on all four sides of each of
		/// the four content images, before any style-specific work; null skips that step.
		/// </summary>
		public static StiStyleControl GetControl(StiBaseStyle baseStyle, double? margins)
		{
			StiStyleControl stiStyle = new StiStyleControl();
			// The source style is kept in Tag so a caller holding only the control can get the
			// style back.
			stiStyle.Tag = baseStyle;
            
			// This 2-on, 2-off dash pattern is the one used for every outline drawn below,
			// whatever pen style the border declares.
			DoubleCollection dashArray = new DoubleCollection();
			dashArray.Add(2);
			dashArray.Add(2);

			if (margins != null)
			{
				stiStyle.contentImage.Margin = new Thickness((double)margins);
				stiStyle.contentImageCrossTab.Margin = new Thickness((double)margins);
				stiStyle.contentImageChart.Margin = new Thickness((double)margins);
                stiStyle.contentImageDialog.Margin = new Thickness((double)margins);
			}

			#region Style
			// Each branch uses an as-cast, so it runs only when the object is that style type or
			// derives from it.
			StiStyle style = baseStyle as StiStyle;
			if (style != null)
			{
				stiStyle.styleComponent.Visibility = Visibility.Visible;
				stiStyle.styleCrossTab.Visibility = Visibility.Collapsed;
				stiStyle.styleChart.Visibility = Visibility.Collapsed;
                stiStyle.styleDialog.Visibility = Visibility.Collapsed;
				stiStyle.name.Text = style.Name;

				#region Brush
				// Each AllowUse flag gates one property group; when a flag is false, that element
				// keeps its markup default.
				if (style.AllowUseBrush)
				{
					stiStyle.rect.Fill = StiBrushHelper.BrushToSLBrush(style.Brush);
				}
				#endregion

				#region TextBrush
				if (style.AllowUseTextBrush)
				{
					stiStyle.name.Foreground = StiBrushHelper.BrushToSLBrush(style.TextBrush);
				}
				#endregion

				#region HorAlignment
				if (style.AllowUseHorAlignment)
				{
					switch (style.HorAlignment)
					{
						case StiTextHorAlignment.Left:
							stiStyle.name.TextAlignment = TextAlignment.Left;
							break;
						case StiTextHorAlignment.Right:
							stiStyle.name.TextAlignment = TextAlignment.Right;
							break;
						case StiTextHorAlignment.Center:
							stiStyle.name.TextAlignment = TextAlignment.Center;
							break;
						// Any horizontal alignment other than Left, Right or Center, such as
						// width-justified, becomes Justify.
						default:
							stiStyle.name.TextAlignment = TextAlignment.Justify;
							break;
					}
				}
				#endregion

				#region VertAlignment
				// Vertical alignment moves the whole content image, not the text inside the name
				// element.
				if (style.AllowUseVertAlignment)
				{
					switch (style.VertAlignment)
					{
						case StiVertAlignment.Top:
							stiStyle.contentImage.VerticalAlignment = VerticalAlignment.Top;
							break;
						case StiVertAlignment.Bottom:
							stiStyle.contentImage.VerticalAlignment = VerticalAlignment.Bottom;
							break;
						// Anything other than Top or Bottom, including a middle value, centers the
						// image.
						default:
							stiStyle.contentImage.VerticalAlignment = VerticalAlignment.Center;
							break;
					}
				}
				#endregion

				#region Font
				if (style.AllowUseFont)
				{
					stiStyle.name.FontFamily = new FontFamily(style.Font.FontFamily.Name);
					// Converts points to device-independent pixels (96 / 72 = 4 / 3); for example,
					// a 9 pt font becomes 12 pixels.
					stiStyle.name.FontSize = style.Font.Size * 4 / 3;
                    stiStyle.name.FontStyle = style.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                    stiStyle.name.FontWeight = style.Font.Bold ? FontWeights.Bold : FontWeights.Normal;
                    // Underline is only ever added here; this is enough because every call works
                    // on a freshly built control.
                    if (style.Font.Underline)stiStyle.name.TextDecorations = TextDecorations.Underline;
				}
				#endregion

				#region BorderFormatting
				// When a style has no border sides, it still gets a 1-pixel gray dashed outline so
				// the preview edge stays visible. Otherwise the border's own color and size are
				// used, still with the dashed pattern.
				if (style.AllowUseBorderFormatting)
				{
					if (style.Border.Side != StiBorderSides.None)
					{
						stiStyle.rect.Stroke = new SolidColorBrush(style.Border.Color.ToWpfColor());
						stiStyle.rect.StrokeThickness = style.Border.Size;
						stiStyle.rect.StrokeDashArray = dashArray;
					}
					else
					{
						stiStyle.rect.Stroke = Brushes.Gray;
						stiStyle.rect.StrokeThickness = 1;
						stiStyle.rect.StrokeDashArray = dashArray;
					}
				}
				#endregion

				#region BorderSides
				// This step runs only when border sides are allowed and at least one side is set.
				// Every listed pen style keeps the same dashed pattern. Double additionally shows
				// a second 1-pixel rectangle in the border color, and None switches the stroke
				// back to gray. Pen styles not listed keep what the formatting step set.
				if (style.AllowUseBorderSides && style.Border.Side != StiBorderSides.None)
				{
					switch (style.Border.Style)
					{
						case StiPenStyle.Dot:
							stiStyle.rect.StrokeDashArray = dashArray;
							break;
						case StiPenStyle.Dash:
							stiStyle.rect.StrokeDashArray = dashArray;
							break;
						case StiPenStyle.DashDot:
							stiStyle.rect.StrokeDashArray = dashArray;
							break;
						case StiPenStyle.DashDotDot:
							stiStyle.rect.StrokeDashArray = dashArray;
							break;
						case StiPenStyle.Double:
							stiStyle.rect.StrokeDashArray = dashArray;
							stiStyle.rect2.Visibility = Visibility.Visible;
							stiStyle.rect2.StrokeDashArray = dashArray;
							stiStyle.rect2.Stroke = new SolidColorBrush(style.Border.Color.ToWpfColor());
							stiStyle.rect2.StrokeThickness = 1;
							break;
						case StiPenStyle.Solid:
							stiStyle.rect.StrokeDashArray = dashArray;
							break;
						case StiPenStyle.None:
							stiStyle.rect.Stroke = Brushes.Gray;
							stiStyle.rect.StrokeDashArray = dashArray;
							break;
					}
				}
				#endregion
			}
			#endregion

			#region CrossTabStyle
			StiCrossTabStyle crossTabStyle = baseStyle as StiCrossTabStyle;
			if (crossTabStyle != null)
			{
				stiStyle.styleComponent.Visibility = Visibility.Collapsed;
				stiStyle.styleCrossTab.Visibility = Visibility.Visible;
				stiStyle.styleChart.Visibility = Visibility.Collapsed;
                stiStyle.styleDialog.Visibility = Visibility.Collapsed;

				stiStyle.rectCrossTab.Stroke = Brushes.Gray;
				stiStyle.rectCrossTab.StrokeDashArray = dashArray;

				// The top band uses the style color lightened by 50 through StiColorUtils.Light,
				// while the bottom band uses the plain color, giving a two-tone swatch.
				stiStyle.rectCrossTabTop.Fill = new SolidColorBrush(StiColorUtils.Light(crossTabStyle.Color, 50).ToWpfColor());
				stiStyle.rectCrossTabBottom.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
				stiStyle.nameCrossTab.Text = crossTabStyle.Name;
			}
			#endregion

			#region ChartStyle
			StiChartStyle chartStyle = baseStyle as StiChartStyle;
			if (chartStyle != null)
			{
				stiStyle.styleComponent.Visibility = Visibility.Collapsed;
				stiStyle.styleCrossTab.Visibility = Visibility.Collapsed;
				stiStyle.styleChart.Visibility = Visibility.Visible;
                stiStyle.styleDialog.Visibility = Visibility.Collapsed;

                stiStyle.rectChart.Stroke = Brushes.Gray;
                stiStyle.rectChart.StrokeDashArray = dashArray;
				stiStyle.nameChart.Text = chartStyle.Name;

				// One grid column is added per style color, and each column is filled with a
				// Border of that color. Since a new ColumnDefinition is star-sized, five colors
				// yield five equal-width stripes from left to right, and an empty array adds
				// nothing.
				System.Drawing.Color[] colors = chartStyle.StyleColors;
				for (int index = 0; index < colors.Length; index++)
				{
					Color color = colors[index].ToWpfColor();
					stiStyle.contentChart.ColumnDefinitions.Add(new ColumnDefinition());
					Border border = new Border()
					{
						Background = new SolidColorBrush(color)
					};
					// The attached Grid.Column property places each stripe in the column created
					// for it in the same iteration.
					border.SetValue(Grid.ColumnProperty, index);
					stiStyle.contentChart.Children.Add(border);
				}

				// The name text is drawn in the chart's basic style color, over the stripes.
				stiStyle.nameChart.Foreground = new SolidColorBrush(chartStyle.BasicStyleColor.ToWpfColor());
			}
			#endregion

            #region DialogStyle
            StiDialogStyle dialogStyle = baseStyle as StiDialogStyle;
            if (dialogStyle != null)
            {
                stiStyle.styleComponent.Visibility = Visibility.Collapsed;
                stiStyle.styleCrossTab.Visibility = Visibility.Collapsed;
                stiStyle.styleChart.Visibility = Visibility.Collapsed;
                stiStyle.styleDialog.Visibility = Visibility.Visible;

                stiStyle.rectDialog.Stroke = Brushes.Gray;
                stiStyle.rectDialog.StrokeDashArray = dashArray;
                stiStyle.nameDialog.Text = dialogStyle.Name;
                // The dialog preview fills its rectangle with the back color and draws the name in
                // the fore color, mirroring a dialog's own colors.
                stiStyle.rectDialog.Fill = new SolidColorBrush(dialogStyle.BackColor.ToWpfColor());
                stiStyle.nameDialog.Foreground = new SolidColorBrush(dialogStyle.ForeColor.ToWpfColor());
            }
            #endregion

			return stiStyle;
		}
		#endregion

		#region Constructor
		/// <summary>
		/// InitializeComponent has to run first so the named image elements exist before their
		/// sources are set. All four icons load from the same StyleDesigner image folder of this
		/// assembly.
		/// </summary>
		public StiStyleControl()
		{
			this.InitializeComponent();
            this.imageStyleCrossTab.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/StyleDesigner/", "StyleCrossTab.png");
            this.imageStyleChart.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/StyleDesigner/", "StyleChart.png");
            this.imageStyle.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/StyleDesigner/", "Style.png");
            this.imageStyleDialog.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/StyleDesigner/", "StyleDialog.png");
		}
		#endregion
	}
}
