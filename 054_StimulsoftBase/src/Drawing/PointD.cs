using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Represents an ordered pair of double x- and y-coordinates that defines a point in a two-dimensional plane.
    /// </summary>
    [Serializable]
    public struct PointD
    {
        #region Fields
        public static readonly PointD Empty = new PointD();
        #endregion

        #region Properties
        public double X { get; set; }

        public double Y { get; set; }

        [Browsable(false)]
        public bool IsEmpty => X == 0 && Y == 0;
        #endregion

        #region Methods
        public Point ToPoint()
        {
            return new Point((int)X, (int)Y);
        }

        public PointF ToPointF()
        {
            return new PointF((float)X, (float)Y);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is PointD point))
                return false;

            return point.X == X && point.Y == Y;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        public override string ToString()
        {
            return $"{{X={X}, Y={Y}}}";
        }

        public static bool operator ==(PointD left, PointD right)
        {
            return left.X == right.X && left.Y == right.Y;
        }

        public static bool operator !=(PointD left, PointD right)
        {
            return !(left == right);
        }
        #endregion

        #region Constructors
        public PointD(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }
        #endregion
    }
}
