/*
 * Renders a preview tile for a general report style by copying style settings onto a XAML
 * rectangle and a name text. A setting is copied only when its AllowUse flag is on; otherwise that
 * property keeps what the XAML declares. Brushes fill the rectangle and color the text, alignment
 * and font shape the name, and border settings set the frame. Borders are handled in two passes:
 * formatting picks stroke color, width and a default dash, then the sides block may swap the dash
 * pattern and show a second rectangle for double lines. An optional style icon comes last.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.WpfDesign.Images;
#endregion

namespace Stimulsoft.Report.WpfDesign.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleComponentControl : UserControl
    {
        public StiCloudStyleComponentControl(StiStyle style, double margins, bool showIcon = true)
        {
            this.InitializeComponent();

            // Returns before reading the style when hosted in a visual designer, so the tile shows
            // only its XAML defaults.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = style;
            this.contentImage.Margin = new Thickness(margins);
            this.name.Text = style.Name;
            if (style.AllowUseBrush)
            {
                this.rect.Fill = style.Brush.ToWpfBrush();
            }
            if (style.AllowUseTextBrush)
            {
                this.name.Foreground = style.TextBrush.ToWpfBrush();
            }
            if (style.AllowUseHorAlignment)
            {
                // Left, Center and Right map directly, and any other horizontal alignment value
                // falls through to Justify.
                switch (style.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        this.name.TextAlignment = TextAlignment.Left;
                        break;
                    case StiTextHorAlignment.Center:
                        this.name.TextAlignment = TextAlignment.Center;
                        break;
                    case StiTextHorAlignment.Right:
                        this.name.TextAlignment = TextAlignment.Right;
                        break;
                    default:
                        this.name.TextAlignment = TextAlignment.Justify;
                        break;
                }
            }
            if (style.AllowUseVertAlignment)
            {
                // Only Top and Bottom map directly; every other value centers the content
                // vertically.
                switch (style.VertAlignment)
                {
                    case StiVertAlignment.Top:
                        this.contentImage.VerticalAlignment = VerticalAlignment.Top;
                        break;
                    case StiVertAlignment.Bottom:
                        this.contentImage.VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                    default:
                        this.contentImage.VerticalAlignment = VerticalAlignment.Center;
                        break;
                }
            }
            if (style.AllowUseFont)
            {
                this.name.FontFamily = new System.Windows.Media.FontFamily(style.Font.FontFamily.Name);
                // Converts points to WPF device-independent units of 1/96 inch, so a 9 pt font
                // becomes 9 * 4 / 3 = 12.
                this.name.FontSize = style.Font.Size * 4 / 3;
                this.name.FontStyle = style.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                this.name.FontWeight = style.Font.Bold ? FontWeights.Bold : FontWeights.Normal;
                if (style.Font.Underline)
                {
                    this.name.TextDecorations = System.Windows.TextDecorations.Underline;
                }
                if (style.Font.Strikeout)
                {
                    this.name.TextDecorations = System.Windows.TextDecorations.Strikethrough;
                }
            }
            if (style.AllowUseBorderFormatting)
            {
                // A style with visible sides gets its own border color and width, still dashed
                // until the next block. With no sides, the frame falls back to a 1-unit gray
                // dashed outline so the tile keeps an edge.
                if (style.Border.Side != StiBorderSides.None)
                {
                    this.rect.Stroke = new SolidColorBrush(StiColorHelper.ColorToWpfColor(style.Border.Color));
                    this.rect.StrokeThickness = style.Border.Size;
                    this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                }
                else
                {
                    this.rect.Stroke = System.Windows.Media.Brushes.Gray;
                    this.rect.StrokeThickness = 1;
                    this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                }
            }
            // This block runs after the formatting block, so its dash choice wins. It is skipped
            // when no side is drawn, which leaves the fallback gray outline in place.
            if (style.AllowUseBorderSides && style.Border.Side != StiBorderSides.None)
            {
                switch (style.Border.Style)
                {
                    case StiPenStyle.Dash:
                        this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                        break;
                    case StiPenStyle.DashDot:
                        this.rect.StrokeDashArray = DashStyles.DashDot.Dashes;
                        break;
                    case StiPenStyle.DashDotDot:
                        this.rect.StrokeDashArray = DashStyles.DashDotDot.Dashes;
                        break;
                    case StiPenStyle.Dot:
                        this.rect.StrokeDashArray = DashStyles.Dot.Dashes;
                        break;
                    // A double line is drawn as the solid main frame plus rect2, made visible as a
                    // solid 1-unit line in the border color.
                    case StiPenStyle.Double:
                        this.rect.StrokeDashArray = DashStyles.Solid.Dashes;
                        this.rect2.Visibility = Visibility.Visible;
                        this.rect2.StrokeDashArray = DashStyles.Solid.Dashes;
                        this.rect2.Stroke = new SolidColorBrush(StiColorHelper.ColorToWpfColor(style.Border.Color));
                        this.rect2.StrokeThickness = 1f;
                        break;
                    case StiPenStyle.Solid:
                        this.rect.StrokeDashArray = DashStyles.Solid.Dashes;
                        break;
                    // A pen style of None on a border that has sides shows the gray dashed outline
                    // instead of the style's color.
                    case StiPenStyle.None:
                        this.rect.Stroke = System.Windows.Media.Brushes.Gray;
                        this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                        break;
                }
            }
            // The style icon is loaded and made visible only when showIcon is true.
            if (showIcon)
            {
                StiDesignerWpfImages.Styles.Style().InitImage(this.imageIcon);
                this.imageIcon.Visibility = Visibility.Visible;
            }
        }
    }
}
