using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Stores a set of four decimal numbers that represent the location and size of a rectangle.
    /// </summary>
    [Serializable]
    public struct RectangleM
    {
        #region Fields
        public static readonly RectangleM Empty = new RectangleM();
        #endregion

        #region Properties
        public decimal X { get; set; }

        public decimal Y { get; set; }

        public decimal Width { get; set; }

        public decimal Height { get; set; }

        [Browsable(false)]
        public decimal Left => X;

        [Browsable(false)]
        public decimal Top => Y;

        [Browsable(false)]
        public decimal Right => X + Width;

        [Browsable(false)]
        public decimal Bottom => Y + Height;

        [Browsable(false)]
        public bool IsEmpty => Width <= 0 || Height <= 0;
        #endregion

        #region Methods
        public RectangleD ToRectangleD()
        {
            return new RectangleD((double)X, (double)Y, (double)Width, (double)Height);
        }

        public RectangleF ToRectangleF()
        {
            return new RectangleF((float)X, (float)Y, (float)Width, (float)Height);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RectangleM rect))
                return false;

            return rect.X == X && rect.Y == Y && rect.Width == Width && rect.Height == Height;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() ^ Width.GetHashCode() ^ Height.GetHashCode();
        }

        public override string ToString()
        {
            return $"{{X={X}, Y={Y}, Width={Width}, Height={Height}}}";
        }
        #endregion

        #region Constructors
        public RectangleM(decimal x, decimal y, decimal width, decimal height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }
        #endregion
    }
}
