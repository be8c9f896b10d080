using System;
using System.ComponentModel;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The margins of the four sides of an object.
    /// </summary>
    public class StiMargins : ICloneable
    {
        #region Fields
        public static readonly StiMargins Empty = new StiMargins();
        #endregion

        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        [DefaultValue(0d)]
        public double Left { get; set; }

        [DefaultValue(0d)]
        public double Right { get; set; }

        [DefaultValue(0d)]
        public double Top { get; set; }

        [DefaultValue(0d)]
        public double Bottom { get; set; }

        [Browsable(false)]
        public bool IsEmpty => Left == 0 && Right == 0 && Top == 0 && Bottom == 0;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiMargins margins && margins.Left == Left && margins.Right == Right && margins.Top == Top && margins.Bottom == Bottom;
        }

        public override int GetHashCode()
        {
            return Left.GetHashCode() ^ Right.GetHashCode() ^ Top.GetHashCode() ^ Bottom.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Left}, {Right}, {Top}, {Bottom}";
        }
        #endregion

        #region Constructors
        public StiMargins()
        {
        }

        public StiMargins(double all) : this(all, all, all, all)
        {
        }

        public StiMargins(double left, double right, double top, double bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }
        #endregion
    }
}
