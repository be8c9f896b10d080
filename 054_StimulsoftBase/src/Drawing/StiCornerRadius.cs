using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The radii of the four corners of a rounded rectangle.
    /// </summary>
    public class StiCornerRadius : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        [DefaultValue(0f)]
        public float TopLeft { get; set; }

        [DefaultValue(0f)]
        public float TopRight { get; set; }

        [DefaultValue(0f)]
        public float BottomRight { get; set; }

        [DefaultValue(0f)]
        public float BottomLeft { get; set; }

        /// <summary>
        /// Gets a value indicating whether all radii are 0.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault => TopLeft == 0 && TopRight == 0 && BottomRight == 0 && BottomLeft == 0;

        [Browsable(false)]
        public bool IsEmpty => IsDefault;
        #endregion

        #region Methods
        /// <summary>
        /// Reads one radius for all corners, or four radii (top-left, top-right, bottom-right,
        /// bottom-left) separated by commas or semicolons. Text which is no number gives radii of 0.
        /// </summary>
        public static StiCornerRadius TryParse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new StiCornerRadius();

            var parts = text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var values = new float[parts.Length];

            for (var index = 0; index < parts.Length; index++)
            {
                if (!float.TryParse(parts[index].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[index]) &&
                    !float.TryParse(parts[index].Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out values[index]))
                    return new StiCornerRadius();
            }

            if (values.Length == 1)
                return new StiCornerRadius(values[0]);

            if (values.Length == 4)
                return new StiCornerRadius(values[0], values[1], values[2], values[3]);

            return new StiCornerRadius();
        }

        public override bool Equals(object obj)
        {
            return obj is StiCornerRadius radius && radius.TopLeft == TopLeft && radius.TopRight == TopRight && 
                radius.BottomRight == BottomRight && radius.BottomLeft == BottomLeft;
        }

        public override int GetHashCode()
        {
            return TopLeft.GetHashCode() ^ TopRight.GetHashCode() ^ BottomRight.GetHashCode() ^ BottomLeft.GetHashCode();
        }

        /// <summary>
        /// A code of the four radii in their order, for the caches of painted shapes.
        /// </summary>
        public int GetUniqueCode()
        {
            unchecked
            {
                var code = TopLeft.GetHashCode();
                code = code * 397 ^ TopRight.GetHashCode();
                code = code * 397 ^ BottomRight.GetHashCode();
                return code * 397 ^ BottomLeft.GetHashCode();
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", TopLeft, TopRight, BottomRight, BottomLeft);
        }
        #endregion

        #region Constructors
        public StiCornerRadius()
        {
        }

        public StiCornerRadius(float all) : this(all, all, all, all)
        {
        }

        public StiCornerRadius(float topLeft, float topRight, float bottomRight, float bottomLeft)
        {
            this.TopLeft = topLeft;
            this.TopRight = topRight;
            this.BottomRight = bottomRight;
            this.BottomLeft = bottomLeft;
        }
        #endregion
    }
}
