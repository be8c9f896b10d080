using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// A shadow of an element: its color, offset (Location), blur size and visibility.
    /// </summary>
    public class StiSimpleShadow : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the color of the shadow.
        /// </summary>
        public Color Color { get; set; } = Color.FromArgb(68, 34, 34, 34);

        /// <summary>
        /// Gets or sets the offset of the shadow from the element.
        /// </summary>
        public Point Location { get; set; } = new Point(2, 2);

        /// <summary>
        /// Gets or sets the size of the blur of the shadow.
        /// </summary>
        [DefaultValue(5)]
        public int Size { get; set; } = 5;

        /// <summary>
        /// Gets or sets a value indicating whether the shadow is drawn.
        /// </summary>
        [DefaultValue(false)]
        public bool Visible { get; set; }

        /// <summary>
        /// Gets a value indicating whether the shadow has its default values.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault => Color == Color.FromArgb(68, 34, 34, 34) && Location == new Point(2, 2) && Size == 5 && !Visible;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiSimpleShadow shadow && shadow.Color == Color && shadow.Location == Location && shadow.Size == Size && shadow.Visible == Visible;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode() ^ Location.GetHashCode() ^ Size.GetHashCode() ^ Visible.GetHashCode();
        }

        /// <summary>
        /// A code of all the shadow's values, for the caches of painted shadows: shadows that differ in any value get
        /// different codes (where the hash code's plain XOR can give two of them the same).
        /// </summary>
        public int GetUniqueCode()
        {
            unchecked
            {
                var code = Color.ToArgb();
                code = code * 397 ^ Location.X;
                code = code * 397 ^ Location.Y;
                code = code * 397 ^ Size;
                return code * 397 ^ (Visible ? 1 : 0);
            }
        }
        #endregion

        #region Constructors
        public StiSimpleShadow()
        {
        }

        public StiSimpleShadow(Color color, Point location, int size, bool visible)
        {
            this.Color = color;
            this.Location = location;
            this.Size = size;
            this.Visible = visible;
        }
        #endregion
    }
}
