/*
 * Holds the text, font and layout settings that StiTextHelper reads to build and place a
 * FormattedText. The font size is stored in WPF units, and the point size and System.Drawing.Font
 * views are computed from it. The style is kept as four separate flags that FontStyle packs and
 * unpacks. The defaults are 12-unit Arial, wrapping, character-ellipsis trimming, vertical
 * centring and an empty rectangle.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.SL
{
    public class StiTextInfo
    {
        /// <summary>
        /// This is the size in WPF device-independent units that is passed straight to
        /// FormattedText. The default of 12 equals 9 points.
        /// </summary>
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                fontSize = value;
            }
        }

        /// <summary>
        /// Points are 1/72 inch and WPF units are 1/96 inch, so points are three quarters of the
        /// stored size. A stored 16 reads as 12 points, and setting 12 points stores 16.
        /// </summary>
        public double FontSizeInPoints
        {
            get
            {
                return FontSize * 3 / 4;
            }
            set
            {
                FontSize = value * 4 / 3;
            }
        }

        /// <summary>
        /// Starts from Regular and ORs in one flag per set property. The setter tests each bit
        /// separately, so assigning Regular clears all four flags.
        /// </summary>
        public System.Drawing.FontStyle FontStyle
        {
            get
            {
                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                if (FontStyleBold) style |= System.Drawing.FontStyle.Bold;
                if (FontStyleItalic) style |= System.Drawing.FontStyle.Italic;
                if (FontStyleStrikeout) style |= System.Drawing.FontStyle.Strikeout;
                if (FontStyleUnderline) style |= System.Drawing.FontStyle.Underline;
                return style;
            }
            set 
            {
                FontStyleBold = ((int)value & (int)System.Drawing.FontStyle.Bold) > 0;
                FontStyleItalic = ((int)value & (int)System.Drawing.FontStyle.Italic) > 0;
                FontStyleStrikeout = ((int)value & (int)System.Drawing.FontStyle.Strikeout) > 0;
                FontStyleUnderline = ((int)value & (int)System.Drawing.FontStyle.Underline) > 0;
            }
        }

        /// <summary>
        /// Each read creates a new System.Drawing.Font from the name, point size and style.
        /// Assigning null changes nothing. Otherwise the style, family name and SizeInPoints are
        /// copied, so a font in any unit gives the same stored size.
        /// </summary>
        public Font Font
        {
            get
            {
                return new Font(FontName, (float)FontSizeInPoints, FontStyle);
            }
            set
            {
                if (value != null)
                {
                    this.FontStyle = value.Style;
                    this.FontName = value.FontFamily.Name;
                    this.FontSizeInPoints = value.SizeInPoints;
                }
            }
        }

        /// <summary>
        /// The default is Arial, and GetFormattedText builds its Typeface from this name alone.
        /// </summary>
        public string FontName
        {
            get
            {
                return this.fontName;
            }
            set
            {
                fontName = value;
            }
        }

        public System.Windows.FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirection;
            }
            set
            {
                flowDirection = value;
            }
        }

        public System.Windows.TextTrimming TextTrimming
        {
            get
            {
                return this.textTrimming;
            }
            set
            {
                textTrimming = value;
            }
        }

        /// <summary>
        /// The default is Wrap, and only NoWrap changes layout, through StiTextHelper.SetWrapping.
        /// </summary>
        public System.Windows.TextWrapping TextWrapping
        {
            get
            {
                return this.textWrapping;
            }
            set
            {
                textWrapping = value;
            }
        }

        /// <summary>
        /// The default is the enum's zero value, Left. DrawText overwrites it with Center for
        /// angles that are not a multiple of 90.
        /// </summary>
        public System.Windows.TextAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                horizontalAlignment = value;
            }
        }

        public System.Windows.VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                verticalAlignment = value;
            }
        }

        public bool FontStyleBold
        {
            get
            {
                return this.fontStyleBold;
            }
            set
            {
                fontStyleBold = value;
            }
        }

        /// <summary>
        /// Besides styling, this flag changes widths: it narrows MaxTextWidth for right-aligned
        /// text and widens the MeasureText result.
        /// </summary>
        public bool FontStyleItalic
        {
            get
            {
                return this.fontStyleItalic;
            }
            set
            {
                fontStyleItalic = value;
            }
        }

        public bool FontStyleUnderline
        {
            get
            {
                return this.fontStyleUnderline;
            }
            set
            {
                fontStyleUnderline = value;
            }
        }

        public bool FontStyleStrikeout
        {
            get
            {
                return this.fontStyleStrikeout;
            }
            set
            {
                fontStyleStrikeout = value;
            }
        }

        /// <summary>
        /// The angle is in degrees. DrawText has its own placement for 0, 90, 180 and 270 and
        /// centres the text for any other value.
        /// </summary>
        public double Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                angle = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// The default Rect.Empty has a width of negative infinity, which GetFormattedText treats
        /// as no width limit.
        /// </summary>
        public Rect Rect
        {
            get
            {
                return this.rect;
            }
            set
            {
                this.rect = value;
            }
        }

        /// <summary>
        /// This is null until it is set directly or through SetColor, and it is handed unchanged to
        /// FormattedText.
        /// </summary>
        public System.Windows.Media.Brush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                this.brush = value;
            }
        }

        /// <summary>
        /// Replaces any current brush with a new SolidColorBrush of the given colour.
        /// </summary>
        public void SetColor(System.Windows.Media.Color color)
        {
            this.Brush = new SolidColorBrush(color);
        }

        private double fontSize = 12;
        private string fontName = "Arial";
        /// <summary>
        /// Left unset, this takes the enum's zero value, LeftToRight.
        /// </summary>
        private System.Windows.FlowDirection flowDirection;
        private System.Windows.TextTrimming textTrimming = TextTrimming.CharacterEllipsis;
        private System.Windows.TextWrapping textWrapping = TextWrapping.Wrap;
        private System.Windows.TextAlignment horizontalAlignment;
        private System.Windows.VerticalAlignment verticalAlignment = VerticalAlignment.Center;

        private bool fontStyleBold;
        private bool fontStyleItalic;
        private bool fontStyleUnderline;
        private bool fontStyleStrikeout;
        private double angle;
        private System.Windows.Media.Brush brush;

        private string text = string.Empty;
        private System.Windows.Rect rect = Rect.Empty;
    }
}
