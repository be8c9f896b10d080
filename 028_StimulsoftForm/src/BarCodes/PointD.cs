/*
 * A mutable double-precision 2D point in the BarCodes namespace, with value equality on X and Y
 * and conversions to the System.Drawing float and integer point types.
 */
using System.Drawing;

namespace Stimulsoft.Form.BarCodes
{
	internal struct PointD
	{
        #region Fields
		internal static PointD Empty;
        #endregion

        #region Properties
        internal double X { get; set; }

        internal double Y { get; set; }

		/// <summary>
		/// Only the exact origin counts as empty, which is also what the default Empty field holds.
		/// </summary>
		internal bool IsEmpty => (X == 0 && Y == 0);
        #endregion

        #region Methods
        public override string ToString()
		{
			return $"{{X={X}, Y={Y}}}";
		}

		public override bool Equals(object obj)
		{
			if (!(obj is PointD point))
				return false;
			return (point.X == X && point.Y == Y);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal PointF ToPointF()
		{
			return new PointF((float)X, (float)Y);
		}

		internal Point ToPoint()
		{
			// The int casts truncate toward zero, so (2.7, -2.7) becomes (2, -2).
			return new Point((int)X, (int)Y);
		}
        #endregion

        #region Constructors
        internal PointD(double x, double y)
		{
			X = x;
			Y = y;
		}
        #endregion
    }
}
