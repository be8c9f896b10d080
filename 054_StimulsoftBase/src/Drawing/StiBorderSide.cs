using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Describes one side of an advanced border: its color, size and line style.
    /// </summary>
    public class StiBorderSide : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the color of the side.
        /// </summary>
        [StiSerializable]
        public Color Color { get; set; } = Color.Gray;

        /// <summary>
        /// Gets or sets the width of the side line.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        public double Size { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the line style of the side; None hides the side.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPenStyle.None)]
        public StiPenStyle Style { get; set; } = StiPenStyle.None;
        #endregion

        #region Methods
        /// <summary>
        /// Returns how far the drawn side reaches into the component.
        /// </summary>
        public double GetSizeOffset()
        {
            if (Style == StiPenStyle.None)
                return 0;

            // A double line is drawn as two one-pixel lines with a one-pixel gap.
            if (Style == StiPenStyle.Double)
                return 3;

            return Size;
        }

        public override bool Equals(object obj)
        {
            return obj is StiBorderSide side && side.Color == Color && side.Size == Size && side.Style == Style;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode() ^ Size.GetHashCode() ^ Style.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiBorderSide()
        {
        }

        public StiBorderSide(Color color, double size, StiPenStyle style)
        {
            this.Color = color;
            this.Size = size;
            this.Style = style;
        }
        #endregion
    }
}
