#region Using directives
using System;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Units
{
    /// <summary>
    /// The base class of the report units. A report stores its sizes in its unit; painting and
    /// the engine work in hundredths of an inch, so each unit converts to and from them through
    /// its Factor (hundredths of an inch in one unit).
    /// </summary>
    public abstract class StiUnit
    {
        #region Fields.Static
        /// <summary>
        /// Shared instances, compared by reference (page.Unit == StiUnit.Inches).
        /// </summary>
        public static readonly StiUnit Centimeters = new StiCentimetersUnit();

        public static readonly StiUnit HundredthsOfInch = new StiHundredthsOfInchUnit();

        public static readonly StiUnit Inches = new StiInchesUnit();

        public static readonly StiUnit Millimeters = new StiMillimetersUnit();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of hundredths of an inch in one unit.
        /// </summary>
        public abstract double Factor { get; }

        /// <summary>
        /// Gets the short name of the unit ("cm", "mm", "in", "hi").
        /// </summary>
        public abstract string ShortName { get; }

        /// <summary>
        /// Gets the distance, in units, between two labelled marks of the designer rulers.
        /// </summary>
        public abstract double RollerStep { get; }
        #endregion

        #region Methods.ConvertToHInches
        public double ConvertToHInches(double value)
        {
            return value * Factor;
        }

        /// <summary>
        /// Takes whole numbers (ConvertToHInches(39)), which would otherwise fit the double and
        /// the decimal forms equally.
        /// </summary>
        public double ConvertToHInches(int value)
        {
            return ConvertToHInches((double)value);
        }

        /// <summary>
        /// Converts through double: the cast back to decimal keeps 15 significant digits, so
        /// 2.54 cm gives 100 exactly.
        /// </summary>
        public decimal ConvertToHInches(decimal value)
        {
            return (decimal)ConvertToHInches((double)value);
        }

        public PointD ConvertToHInches(PointD point)
        {
            return new PointD(ConvertToHInches(point.X), ConvertToHInches(point.Y));
        }

        public SizeD ConvertToHInches(SizeD size)
        {
            return new SizeD(ConvertToHInches(size.Width), ConvertToHInches(size.Height));
        }

        public RectangleD ConvertToHInches(RectangleD rect)
        {
            return new RectangleD(
                ConvertToHInches(rect.X), ConvertToHInches(rect.Y),
                ConvertToHInches(rect.Width), ConvertToHInches(rect.Height));
        }

        public RectangleM ConvertToHInches(RectangleM rect)
        {
            return new RectangleM(
                ConvertToHInches(rect.X), ConvertToHInches(rect.Y),
                ConvertToHInches(rect.Width), ConvertToHInches(rect.Height));
        }

        #endregion

        #region Methods.ConvertFromHInches
        public double ConvertFromHInches(double value)
        {
            return value / Factor;
        }

        /// <summary>
        /// Takes whole numbers (ConvertFromHInches(39)), which would otherwise fit the double and
        /// the decimal forms equally.
        /// </summary>
        public double ConvertFromHInches(int value)
        {
            return ConvertFromHInches((double)value);
        }

        public decimal ConvertFromHInches(decimal value)
        {
            return (decimal)ConvertFromHInches((double)value);
        }

        public PointD ConvertFromHInches(PointD point)
        {
            return new PointD(ConvertFromHInches(point.X), ConvertFromHInches(point.Y));
        }

        public SizeD ConvertFromHInches(SizeD size)
        {
            return new SizeD(ConvertFromHInches(size.Width), ConvertFromHInches(size.Height));
        }

        public RectangleD ConvertFromHInches(RectangleD rect)
        {
            return new RectangleD(
                ConvertFromHInches(rect.X), ConvertFromHInches(rect.Y),
                ConvertFromHInches(rect.Width), ConvertFromHInches(rect.Height));
        }

        public RectangleM ConvertFromHInches(RectangleM rect)
        {
            return new RectangleM(
                ConvertFromHInches(rect.X), ConvertFromHInches(rect.Y),
                ConvertFromHInches(rect.Width), ConvertFromHInches(rect.Height));
        }

        #endregion
    }
}
