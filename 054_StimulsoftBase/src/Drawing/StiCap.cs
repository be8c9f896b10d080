using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The cap at the end of a line: its shape, size, color and whether it is filled.
    /// </summary>
    public class StiCap : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        [DefaultValue(10)]
        public int Width { get; set; } = 10;

        [DefaultValue(StiCapStyle.None)]
        public StiCapStyle Style { get; set; } = StiCapStyle.None;

        [DefaultValue(10)]
        public int Height { get; set; } = 10;

        [DefaultValue(true)]
        public bool Fill { get; set; } = true;

        public Color Color { get; set; } = Color.Black;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiCap cap && cap.Width == Width && cap.Style == Style && cap.Height == Height && cap.Fill == Fill && cap.Color == Color;
        }

        public override int GetHashCode()
        {
            return Width.GetHashCode() ^ Style.GetHashCode() ^ Height.GetHashCode() ^ Fill.GetHashCode() ^ Color.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiCap()
        {
        }

        public StiCap(int width, StiCapStyle style, int height, bool fill, Color color)
        {
            this.Width = width;
            this.Style = style;
            this.Height = height;
            this.Fill = fill;
            this.Color = color;
        }
        #endregion
    }
}
