using System.Drawing;
using Avalonia;
using Avalonia.Layout;
using Avalonia.Media;
using FontStyle = System.Drawing.FontStyle;
using FlowDirection = Avalonia.Media.FlowDirection;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// A text to draw or measure with its font, brush, place and layout options, in Avalonia's
    /// units (1/96 inch).
    /// </summary>
    public class StiTextInfo
    {
        #region Properties
        public string Text { get; set; } = string.Empty;

        public IBrush Brush { get; set; } = global::Avalonia.Media.Brushes.Black;

        public Rect Rect { get; set; }

        public string FontName { get; set; } = "Arial";

        public double FontSize { get; set; } = 12;

        /// <summary>
        /// Points are 1/72 inch and Avalonia's units 1/96 inch, so points are 3/4 of units.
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

        public bool FontStyleBold { get; set; }

        public bool FontStyleItalic { get; set; }

        public bool FontStyleUnderline { get; set; }

        public bool FontStyleStrikeout { get; set; }

        /// <summary>
        /// Takes the name, size and style of a report font; a null font keeps the current settings.
        /// </summary>
        public Font Font
        {
            get
            {
                var style = FontStyle.Regular;
                if (FontStyleBold) style |= FontStyle.Bold;
                if (FontStyleItalic) style |= FontStyle.Italic;
                if (FontStyleStrikeout) style |= FontStyle.Strikeout;
                if (FontStyleUnderline) style |= FontStyle.Underline;

                return new Font(this.FontName, (float)this.FontSizeInPoints, style);
            }
            set
            {
                if (value == null)
                    return;

                this.FontName = value.FontFamily.Name;
                this.FontSizeInPoints = value.SizeInPoints;
                this.FontStyleBold = value.Bold;
                this.FontStyleItalic = value.Italic;
                this.FontStyleStrikeout = value.Strikeout;
                this.FontStyleUnderline = value.Underline;
            }
        }

        public double Angle { get; set; }

        public FlowDirection FlowDirection { get; set; } = FlowDirection.LeftToRight;

        public TextAlignment HorizontalAlignment { get; set; } = TextAlignment.Center;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;

        public TextTrimming TextTrimming { get; set; } = TextTrimming.CharacterEllipsis;

        public TextWrapping TextWrapping { get; set; } = TextWrapping.Wrap;

        public double LineSpacing { get; set; } = 1;

        public bool LineLimit { get; set; }
        #endregion
    }
}
