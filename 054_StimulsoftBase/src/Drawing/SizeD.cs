using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Stores an ordered pair of double numbers, typically the width and height of a rectangle.
    /// </summary>
    [Serializable]
    public struct SizeD
    {
        #region Fields
        public static readonly SizeD Empty = new SizeD();
        #endregion

        #region Properties
        public double Width { get; set; }

        public double Height { get; set; }

        [Browsable(false)]
        public bool IsEmpty => Width == 0 && Height == 0;
        #endregion

        #region Methods
        public Size ToSize()
        {
            return new Size((int)Width, (int)Height);
        }

        public SizeF ToSizeF()
        {
            return new SizeF((float)Width, (float)Height);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is SizeD size))
                return false;

            return size.Width == Width && size.Height == Height;
        }

        public override int GetHashCode()
        {
            return Width.GetHashCode() ^ Height.GetHashCode();
        }

        public override string ToString()
        {
            return $"{{Width={Width}, Height={Height}}}";
        }

        public static bool operator ==(SizeD left, SizeD right)
        {
            return left.Width == right.Width && left.Height == right.Height;
        }

        public static bool operator !=(SizeD left, SizeD right)
        {
            return !(left == right);
        }
        #endregion

        /// <summary>
        /// Returns the size with its width and height times the factor.
        /// </summary>
        public SizeD Multiply(double factor)
        {
            return new SizeD(Width * factor, Height * factor);
        }

        #region Constructors
        public SizeD(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public SizeD(SizeF size) : this(size.Width, size.Height)
        {
        }
        #endregion
    }
}
