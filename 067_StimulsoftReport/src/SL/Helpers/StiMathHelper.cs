/*
 * Rounds a RectangleD to whole numbers, taking X to the nearest integer with halves going down,
 * and Y, Width and Height up to the next integer.
 */
using System.Drawing;

namespace Stimulsoft.Report.SL.Helpers
{
    internal sealed class StiMathHelper
    {
        #region Methods
        private static double Round(double value, ref double rest)
        {
            int value1 = (int)value;
            rest = value - value1;

            if (rest > 0.5) value1 += 1;

            return value1;
        }


        /// <summary>
        /// Truncates toward zero and adds 1 only when the dropped fraction exceeds 0.5. For
        /// example, 2.5 gives 2, 2.6 gives 3, and -2.6 gives -2 because its fraction is negative.
        /// </summary>
        private static double Round(double value)
        {
            int value1 = (int)value;
            if ((value - value1) > 0.5) value1 += 1;
            return value1;
        }

        /// <summary>
        /// Rectangle.Ceiling rounds each field up, but its X is replaced by the nearest-rounding
        /// result. For example, X 10.6, Y 3.2, Width 5.1 and Height 4 give (11, 4, 6, 4).
        /// </summary>
        internal static Stimulsoft.Base.Drawing.RectangleD Round(Stimulsoft.Base.Drawing.RectangleD rectD)
        {
            Rectangle rect = Rectangle.Ceiling(rectD.ToRectangleF());
            return new Stimulsoft.Base.Drawing.RectangleD(Round(rectD.X), rect.Y, rect.Width, rect.Height);
        }
        #endregion
    }
}
