/*
 * Three WPF user controls draw preview tiles for a Stimulsoft style passed to their constructors:
 * a map style, a gauge style or a general component style. Each constructor runs
 * InitializeComponent and returns early in design mode. Otherwise it stores the style in Tag, so
 * code holding the tile can get the source style back, and copies the style's name, colors,
 * brushes and formatting onto named elements from the matching XAML. The component tile applies
 * each group of settings only when the style's matching AllowUse flag is set, so a group left off
 * keeps the element values the XAML gave it. No state is shared between the three controls.
 */
using Stimulsoft.Controls.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;
using StiTextHorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment;
using StiVertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment;
using StiPenStyle = Stimulsoft.Base.Drawing.StiPenStyle;
using StiBorderSides = Stimulsoft.Base.Drawing.StiBorderSides;
using Font = System.Drawing.Font;
using Path = System.IO.Path;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiCloudStyleMapControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudStyleMapControl : UserControl
    {
        /// <summary>
        /// Builds a map style tile: a gray dashed frame filled with the background color, the name
        /// in the foreground color, and one swatch per palette color.
        /// </summary>
        public StiCloudStyleMapControl(StiMapStyle mapStyle)
        {
            InitializeComponent();
            // Returning in design mode leaves only the XAML layout, so the designer never reads
            // the style argument.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = mapStyle;
            this.rectMap.Stroke = Brushes.Gray;
            this.rectMap.StrokeDashArray = DashStyles.Dash.Dashes;

            this.labelName.Text = mapStyle.Name;

            this.labelName.Foreground = new SolidColorBrush(mapStyle.ForeColor.ToWpfColor());
            this.rectMap.Fill = new SolidColorBrush(mapStyle.BackColor.ToWpfColor());

            // Each palette color becomes a 5-unit-wide rectangle appended in palette order, and no
            // height is set here. An empty Colors collection leaves panelColors with no children.
            foreach (var element in mapStyle.Colors)
            {
                var rect = new Rectangle()
                {
                    Width = 5,
                    Fill = new SolidColorBrush(element.ToWpfColor()),
                };
                this.panelColors.Children.Add(rect);
            }
        }
    }

    /// <summary>
    /// Interaction logic for StiCloudStyleGaugeControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudStyleGaugeControl : UserControl
    {
        /// <summary>
        /// The gauge tile uses the style's main brush as the background and the major tick label
        /// brush for the name, so the preview shows the label color against the gauge fill.
        /// </summary>
        public StiCloudStyleGaugeControl(StiGaugeStyle gaugeStyle)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = gaugeStyle;

            this.styleGauge.Visibility = Visibility.Visible;
            this.rectGauge.Stroke = Brushes.Gray;
            this.rectGauge.StrokeDashArray = DashStyles.Dash.Dashes;

            this.nameGauge.Text = gaugeStyle.Name;
            this.rectGauge.Fill = StiBrushHelper.BrushToWpfBrush(gaugeStyle.Brush);
            this.nameGauge.Foreground = StiBrushHelper.BrushToWpfBrush(gaugeStyle.TickLabelMajorTextBrush);

        }
    }

    /// <summary>
    /// Interaction logic for StiCloudStyleComponentControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudStyleComponentControl : UserControl
    {
        /// <summary>
        /// margins is applied equally to all four sides of contentImage. showIcon defaults to true,
        /// so callers must pass false to keep the icon at its XAML visibility.
        /// </summary>
        public StiCloudStyleComponentControl(StiStyle style, double margins, bool showIcon = true)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = style;

            this.contentImage.Margin = new Thickness(margins);

            this.name.Text = style.Name;

            if (style.AllowUseBrush)
            {
                this.rect.Fill = StiBrushHelper.BrushToWpfBrush(style.Brush);
            }
            if (style.AllowUseTextBrush)
            {
                this.name.Foreground = StiBrushHelper.BrushToWpfBrush(style.TextBrush);
            }

            // Maps report alignment to WPF text alignment, with Width becoming Justify; any other
            // value leaves the name's alignment unchanged.
            if (style.AllowUseHorAlignment)
            {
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

                    case StiTextHorAlignment.Width:
                        this.name.TextAlignment = TextAlignment.Justify;
                        break;
                }
            }
            // Vertical alignment moves the whole contentImage block rather than the text inside
            // it.
            if (style.AllowUseVertAlignment)
            {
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
                // Font sizes are in points and WPF uses 1/96-inch units, so points are multiplied
                // by 96/72 = 4/3; a 12 pt font becomes 16.
                this.name.FontSize = style.Font.Size * 4 / 3; //sizeInPixels
                this.name.FontStyle = style.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                this.name.FontWeight = style.Font.Bold ? FontWeights.Bold : FontWeights.Normal;
                if (style.Font.Underline)
                {
                    this.name.TextDecorations = TextDecorations.Underline;
                }
                // Each assignment replaces TextDecorations instead of adding to it, so a font that
                // is both underlined and struck out shows only the strikethrough.
                if (style.Font.Strikeout)
                {
                    this.name.TextDecorations = TextDecorations.Strikethrough;
                }
            }
            // With any border side set, the frame takes the border's color and size. With no
            // sides, it falls back to a 1-unit gray dashed placeholder. Either way, the dash
            // pattern set here can be overridden by the pen style block below.
            if (style.AllowUseBorderFormatting)
            {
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
            // Runs after the formatting block, so the pen style decides the final dash pattern
            // while color and thickness still come only from that block. Double adds a second
            // 1-unit solid rectangle in the border color. None returns the stroke to gray dashed
            // but keeps the thickness set earlier.
            if (style.AllowUseBorderSides)
            {
                if (style.Border.Side != StiBorderSides.None)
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
                            this.rect.Stroke = Brushes.Gray;
                            this.rect.StrokeDashArray = DashStyles.Dash.Dashes;
                            break;
                    }
                }
            }
            if (showIcon)
            {
                this.imageIcon.Visibility = Visibility.Visible;
            }
        }        
    }
}
