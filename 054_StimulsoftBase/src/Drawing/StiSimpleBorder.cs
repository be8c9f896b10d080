using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// A border without shadow: its sides, color, size and line style.
    /// </summary>
    public class StiSimpleBorder : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the sides of the border which are drawn.
        /// </summary>
        [DefaultValue(StiBorderSides.None)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiBorderSides Side { get; set; } = StiBorderSides.None;

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        public Color Color { get; set; } = Color.Gray;

        /// <summary>
        /// Gets or sets the width of the border lines.
        /// </summary>
        [DefaultValue(1d)]
        public double Size { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the line style of the border.
        /// </summary>
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle Style { get; set; } = StiPenStyle.Solid;

        /// <summary>
        /// Gets a value indicating whether the border has its default values and draws nothing.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public bool IsDefault => Side == StiBorderSides.None && Color == Color.Gray && Size == 1d && Style == StiPenStyle.Solid;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsAllBorderSidesPresent => (Side & StiBorderSides.All) == StiBorderSides.All;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsTopBorderSidePresent => (Side & StiBorderSides.Top) > 0;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsLeftBorderSidePresent => (Side & StiBorderSides.Left) > 0;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsRightBorderSidePresent => (Side & StiBorderSides.Right) > 0;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsBottomBorderSidePresent => (Side & StiBorderSides.Bottom) > 0;
        #endregion

        #region Methods
        /// <summary>
        /// Draws the border in the rectangle at the specified zoom.
        /// </summary>
        public void Draw(Graphics g, RectangleF rect, float zoom)
        {
            StiBorderGdiPainter.PaintBorder(g, rect, this, Color.Transparent, zoom);
        }

        /// <summary>
        /// Draws the border in the rectangle (in the units of the report's rectangles) at the specified zoom.
        /// </summary>
        public void Draw(Graphics g, RectangleD rect, float zoom)
        {
            Draw(g, rect.ToRectangleF(), zoom);
        }

        /// <summary>
        /// Returns a report border with the same sides, color, size and style.
        /// </summary>
        public StiBorder GetBorder()
        {
            return new StiBorder(Side, Color, Size, Style);
        }

        public override bool Equals(object obj)
        {
            return obj is StiSimpleBorder border && border.Side == Side && border.Color == Color && border.Size == Size && border.Style == Style;
        }

        public override int GetHashCode()
        {
            return Side.GetHashCode() ^ Color.GetHashCode() ^ Size.GetHashCode() ^ Style.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiSimpleBorder()
        {
        }

        public StiSimpleBorder(StiBorderSides side, Color color, double size, StiPenStyle style)
        {
            this.Side = side;
            this.Color = color;
            this.Size = size;
            this.Style = style;
        }
        #endregion
    }
}
