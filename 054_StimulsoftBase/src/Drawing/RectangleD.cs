using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Stores a set of four double numbers that represent the location and size of a rectangle.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(Design.RectangleDConverter))]
    public struct RectangleD
    {
        #region Fields
        public static readonly RectangleD Empty = new RectangleD();
        #endregion

        #region Properties
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        [Browsable(false)]
        public double Left => X;

        [Browsable(false)]
        public double Top => Y;

        [Browsable(false)]
        public double Right => X + Width;

        [Browsable(false)]
        public double Bottom => Y + Height;

        [Browsable(false)]
        public PointD Location
        {
            get
            {
                return new PointD(X, Y);
            }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        [Browsable(false)]
        public SizeD Size
        {
            get
            {
                return new SizeD(Width, Height);
            }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        [Browsable(false)]
        public bool IsEmpty => Width <= 0 || Height <= 0;
        #endregion

        #region Methods.Static
        public static RectangleD CreateFromRectangle(Rectangle rect)
        {
            return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static RectangleD CreateFromRectangle(RectangleF rect)
        {
            return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static RectangleD Intersect(RectangleD a, RectangleD b)
        {
            var x1 = Math.Max(a.X, b.X);
            var x2 = Math.Min(a.Right, b.Right);
            var y1 = Math.Max(a.Y, b.Y);
            var y2 = Math.Min(a.Bottom, b.Bottom);

            if (x2 >= x1 && y2 >= y1)
                return new RectangleD(x1, y1, x2 - x1, y2 - y1);

            return Empty;
        }

        public static RectangleD Union(RectangleD a, RectangleD b)
        {
            var x1 = Math.Min(a.X, b.X);
            var x2 = Math.Max(a.Right, b.Right);
            var y1 = Math.Min(a.Y, b.Y);
            var y2 = Math.Max(a.Bottom, b.Bottom);

            return new RectangleD(x1, y1, x2 - x1, y2 - y1);
        }
        #endregion

        #region Methods
        public Rectangle ToRectangle()
        {
            return new Rectangle((int)X, (int)Y, (int)Width, (int)Height);
        }

        public RectangleF ToRectangleF()
        {
            return new RectangleF((float)X, (float)Y, (float)Width, (float)Height);
        }

        public RectangleM ToRectangleM()
        {
            return new RectangleM((decimal)X, (decimal)Y, (decimal)Width, (decimal)Height);
        }

        public bool Contains(double x, double y)
        {
            return X <= x && x < Right && Y <= y && y < Bottom;
        }

        public bool Contains(PointD pt)
        {
            return Contains(pt.X, pt.Y);
        }

        public bool Contains(RectangleD rect)
        {
            return X <= rect.X && rect.Right <= Right && Y <= rect.Y && rect.Bottom <= Bottom;
        }

        public bool IntersectsWith(RectangleD rect)
        {
            return rect.X < Right && X < rect.Right && rect.Y < Bottom && Y < rect.Bottom;
        }

        public RectangleD Intersect(RectangleD rect)
        {
            return Intersect(this, rect);
        }

        public void Inflate(double x, double y)
        {
            X -= x;
            Y -= y;
            Width += 2 * x;
            Height += 2 * y;
        }

        public void Offset(double x, double y)
        {
            X += x;
            Y += y;
        }

        /// <summary>
        /// Returns a rectangle with a positive width and height, which covers the same area.
        /// </summary>
        public RectangleD Normalize()
        {
            var rect = this;

            if (rect.Width < 0)
            {
                rect.X += rect.Width;
                rect.Width = -rect.Width;
            }

            if (rect.Height < 0)
            {
                rect.Y += rect.Height;
                rect.Height = -rect.Height;
            }

            return rect;
        }

        /// <summary>
        /// Returns the rectangle aligned to the grid of the size.
        /// </summary>
        public RectangleD AlignToGrid(double gridSize)
        {
            return AlignToGrid(gridSize, true);
        }

        /// <summary>
        /// Returns the rectangle with its location and size rounded to the grid when aligning is on.
        /// </summary>
        public RectangleD AlignToGrid(double gridSize, bool aligningToGrid)
        {
            if (!aligningToGrid || gridSize <= 0)
                return this;

            var left = Math.Round(Left / gridSize) * gridSize;
            var top = Math.Round(Top / gridSize) * gridSize;
            var right = Math.Round(Right / gridSize) * gridSize;
            var bottom = Math.Round(Bottom / gridSize) * gridSize;

            return new RectangleD(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Returns the part of the rectangle that lies inside the specified rectangle.
        /// </summary>
        public RectangleD FitToRectangle(RectangleD rect)
        {
            var left = Math.Max(Left, rect.Left);
            var top = Math.Max(Top, rect.Top);
            var right = Math.Min(Right, rect.Right);
            var bottom = Math.Min(Bottom, rect.Bottom);

            return new RectangleD(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
        }

        public RectangleD Multiply(double multiplier)
        {
            return new RectangleD(X * multiplier, Y * multiplier, Width * multiplier, Height * multiplier);
        }

        public RectangleD Divide(double divider)
        {
            return new RectangleD(X / divider, Y / divider, Width / divider, Height / divider);
        }

        public RectangleD Round()
        {
            return new RectangleD(Math.Round(X), Math.Round(Y), Math.Round(Width), Math.Round(Height));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RectangleD rect))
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

        public static bool operator ==(RectangleD left, RectangleD right)
        {
            return left.X == right.X && left.Y == right.Y && left.Width == right.Width && left.Height == right.Height;
        }

        public static bool operator !=(RectangleD left, RectangleD right)
        {
            return !(left == right);
        }
        #endregion

        #region Constructors
        public RectangleD(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }
        #endregion
    }
}
