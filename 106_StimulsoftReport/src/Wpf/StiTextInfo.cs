using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using FontStyle = System.Drawing.FontStyle;
using Color = System.Windows.Media.Color;
using Brush = System.Windows.Media.Brush;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using Control = System.Windows.Controls.Control;

namespace Stimulsoft.Report.Wpf
{
    public class StiTextInfo
    {
        #region Properties
        private double fontSize = 12;
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                this.fontSize = value;
            }
        }

        /// <summary>
        /// WPF sizes are in device-independent units of 1/96 inch, and points are 1/72 inch, so
        /// points are 3/4 of units. For example, 16 units equal 12 points.
        /// </summary>
        public double FontSizeInPoints
        {
            get
            {
                return this.FontSize * 3.0 / 4.0;
            }
            set
            {
                this.FontSize = value * 4.0 / 3.0;
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                FontStyle fontStyle = FontStyle.Regular;
                if (this.FontStyleBold)
                {
                    fontStyle |= FontStyle.Bold;
                }
                if (this.FontStyleItalic)
                {
                    fontStyle |= FontStyle.Italic;
                }
                if (this.FontStyleStrikeout)
                {
                    fontStyle |= FontStyle.Strikeout;
                }
                if (this.FontStyleUnderline)
                {
                    fontStyle |= FontStyle.Underline;
                }
                return fontStyle;
            }
            set
            {
                // Each flag is tested separately so that combined styles such as Bold and Italic
                // round-trip through the boolean properties.
                this.FontStyleBold = ((int)value & (int)FontStyle.Bold) > 0;
                this.FontStyleItalic = ((int)value & (int)FontStyle.Italic) > 0;
                this.FontStyleStrikeout = ((int)value & (int)FontStyle.Strikeout) > 0;
                this.FontStyleUnderline = ((int)value & (int)FontStyle.Underline) > 0;
            }
        }

        /// <summary>
        /// A new System.Drawing font is created on every read, and the caller owns and disposes it.
        /// </summary>
        public Font Font
        {
            get
            {
                return new Font(this.FontName, (float)this.FontSizeInPoints, this.FontStyle);
            }
            set
            {
                // A null font is ignored, so the current settings are kept.
                if (value != null)
                {
                    this.FontStyle = value.Style;
                    this.FontName = value.FontFamily.Name;
                    this.FontSizeInPoints = value.SizeInPoints;
                }
            }
        }

        private string fontName = "Arial";
        public string FontName
        {
            get
            {
                return this.fontName;
            }
            set
            {
                this.fontName = value;
            }
        }

        private FlowDirection flowDirection;
        public FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirection;
            }
            set
            {
                this.flowDirection = value;
            }
        }

        private TextTrimming textTrimming = TextTrimming.CharacterEllipsis;
        public TextTrimming TextTrimming
        {
            get
            {
                return this.textTrimming;
            }
            set
            {
                this.textTrimming = value;
            }
        }

        private TextWrapping textWrapping = TextWrapping.Wrap;
        public TextWrapping TextWrapping
        {
            get
            {
                return this.textWrapping;
            }
            set
            {
                this.textWrapping = value;
            }
        }

        private TextAlignment horizontalAlignment = TextAlignment.Center;
        public TextAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                this.horizontalAlignment = value;
            }
        }

        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                this.verticalAlignment = value;
            }
        }

        private bool fontStyleBold;
        public bool FontStyleBold
        {
            get
            {
                return this.fontStyleBold;
            }
            set
            {
                this.fontStyleBold = value;
            }
        }

        private bool fontStyleItalic;
        public bool FontStyleItalic
        {
            get
            {
                return this.fontStyleItalic;
            }
            set
            {
                this.fontStyleItalic = value;
            }
        }

        private bool fontStyleUnderline;
        public bool FontStyleUnderline
        {
            get
            {
                return this.fontStyleUnderline;
            }
            set
            {
                this.fontStyleUnderline = value;
            }
        }

        private bool fontStyleStrikeout;
        public bool FontStyleStrikeout
        {
            get
            {
                return this.fontStyleStrikeout;
            }
            set
            {
                this.fontStyleStrikeout = value;
            }
        }

        private double angle;
        public double Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
            }
        }

        private string text = string.Empty;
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

        private Rect rect = Rect.Empty;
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

        private Brush brush;
        public Brush Brush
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
        #endregion

        #region Methods
        public void SetColor(Color color)
        {
            this.Brush = new SolidColorBrush(color);
        }

        public void SetColor(System.Drawing.Color color)
        {
            this.Brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color));
        }
        #endregion
    }
}
