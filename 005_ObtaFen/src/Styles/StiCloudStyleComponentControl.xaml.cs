/*
 * Builds a preview tile for a component style by copying each style aspect whose AllowUse flag is
 * set onto the XAML elements. The brush goes to the rectangle fill; the text brush, alignment and
 * font go to the name; the border settings go to the rectangle stroke. Aspects whose flag is off
 * keep whatever the XAML layout sets. The border is applied in two passes, formatting first and
 * then the pen style, so the second pass decides the final dash pattern. The icon is shown only
 * when showIcon is true.
 */
using System;
using System.Windows.Controls;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleComponentControl : UserControl
    {
        public StiCloudStyleComponentControl(StiStyle style, double margins, bool showIcon = true)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = style;
            
            this.contentImage.Margin = new Thickness(margins);

            this.name.Text = style.Name;

            if (style.AllowUseBrush)
                this.rect.Fill = StiBrushHelper.BrushToWpfBrush(style.Brush);

            if (style.AllowUseTextBrush)
                this.name.Foreground = StiBrushHelper.BrushToWpfBrush(style.TextBrush);

            if (style.AllowUseHorAlignment)
            {
                // Values not listed here leave the XAML alignment in place, and Width maps to
                // Justify.
                switch (style.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        this.name.TextAlignment = TextAlignment.Left;
                        break;

                    case StiTextHorAlignment.Right:
                        this.name.TextAlignment = TextAlignment.Right;
                        break;

                    case StiTextHorAlignment.Center:
                        this.name.TextAlignment = TextAlignment.Center;
                        break;

                    case StiTextHorAlignment.Width:
                        this.name.TextAlignment = TextAlignment.Justify;
                        break;
                }
            }

            if (style.AllowUseVertAlignment)
            {
                // Vertical alignment moves the whole content area, not just the text.
                switch (style.VertAlignment)
                {
                    case StiVertAlignment.Top:
                        this.contentImage.VerticalAlignment = VerticalAlignment.Top;
                        break;

                    case StiVertAlignment.Center:
                        this.contentImage.VerticalAlignment = VerticalAlignment.Center;
                        break;

                    case StiVertAlignment.Bottom:
                        this.contentImage.VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                }
            }

            if (style.AllowUseFont)
            {
                this.name.FontFamily = new FontFamily(style.Font.FontFamily.Name);
                // The size is treated as points and converted to WPF units at 96 per inch, so a 12
                // pt font becomes 12 * 4 / 3 = 16.
                this.name.FontSize = style.Font.Size * 4 / 3f;
                this.name.FontStyle = style.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                this.name.FontWeight = style.Font.Bold ? FontWeights.Bold : FontWeights.Normal;
                if (style.Font.Underline) this.name.TextDecorations = TextDecorations.Underline;
                // Both lines assign TextDecorations, so a font that is both underlined and struck
                // out shows only the strikethrough.
                if (style.Font.Strikeout) this.name.TextDecorations = TextDecorations.Strikethrough;
            }

            if (style.AllowUseBorderFormatting)
            {
                // A style with no border sides still gets a 1-pixel gray dashed frame, so the tile
                // keeps a visible outline.
                if (style.Border.Side != StiBorderSides.None)
                {
                    this.rect.Stroke = new SolidColorBrush(StiColorHelper.ColorToWpfColor(style.Border.Color));
                    this.rect.StrokeThickness = style.Border.Size;
                    this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                }
                else
                {
                    this.rect.Stroke = Brushes.Gray;
                    this.rect.StrokeThickness = 1;
                    this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                }
            }

            // This block runs after the formatting block, so the pen style overrides the dash
            // pattern set there. If border formatting is off, only the dash pattern changes, and
            // apart from the None case the stroke color stays as the XAML sets it.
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

                    case StiPenStyle.Double:
                        // Double draws the outer rectangle solid and shows the second rectangle
                        // with a 1-pixel line in the border color.
                        this.rect.StrokeDashArray = DashStyles.Solid.Dashes;
                        this.rect2.Visibility = Visibility.Visible;
                        this.rect2.StrokeDashArray = DashStyles.Solid.Dashes;
                        this.rect2.Stroke = new SolidColorBrush(StiColorHelper.ColorToWpfColor(style.Border.Color));
                        this.rect2.StrokeThickness = 1;
                        break;

                    case StiPenStyle.Solid:
                        this.rect.StrokeDashArray = DashStyles.Solid.Dashes;
                        break;

                    case StiPenStyle.None:
                        // None falls back to the same gray dashed frame used when the border has
                        // no sides.
                        this.rect.Stroke = Brushes.Gray;
                        this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                        break;
                }
            }

            if (showIcon)
            {
                StiDesignerWpfImages.InitImage(this.imageIcon, StiDesignerWpfImages.Styles.Style(), false);
                this.imageIcon.Visibility = Visibility.Visible;
            }
        }
    }
}
