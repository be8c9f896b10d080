/*
 * Converts between WPF Rect, the engine's RectangleD and System.Drawing.RectangleF, and rounds
 * rectangle values. Conversions into Rect return Rect.Empty for zero or negative sizes, while
 * RectToRectangleD copies the four values unchanged.
 */
namespace Stimulsoft.Report.SL
{
    #region Using
    using Stimulsoft.Base.Drawing;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    #endregion

    public class StiRectangleHelper
    {
        #region Methods
        /// <summary>
        /// A zero or negative width or height yields Rect.Empty rather than a degenerate rectangle.
        /// </summary>
        public static Rect RectangleDToRect(RectangleD rect)
        {
            if ((rect.Width <= 0.0) || (rect.Height <= 0.0))
            {
                return Rect.Empty;
            }
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static Rect RectangleFToRect(System.Drawing.RectangleF rect)
        {
            if ((rect.Width <= 0f) || (rect.Height <= 0f))
            {
                return Rect.Empty;
            }
            return new Rect((double) rect.Left, (double) rect.Top, (double) rect.Width, (double) rect.Height);
        }

        public static RectangleD RectToRectangleD(Rect rect)
        {
            return new RectangleD(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>
        /// Rounds position and size separately with Math.Round, which rounds halves to even: (2.5,
        /// 3.5, 10.5, 4.4) becomes (2, 4, 10, 4). The empty rect is returned as is. Rect is a
        /// struct, so the caller's value is unchanged.
        /// </summary>
        public static Rect RoundRect(Rect rect)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            rect.X = Math.Round(rect.X);
            rect.Y = Math.Round(rect.Y);
            rect.Width = Math.Round(rect.Width);
            rect.Height = Math.Round(rect.Height);
            return rect;
        }

        public static RectangleD RoundRect(RectangleD rect)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            rect.X = Math.Round(rect.X);
            rect.Y = Math.Round(rect.Y);
            rect.Width = Math.Round(rect.Width);
            rect.Height = Math.Round(rect.Height);
            return rect;
        }

        /// <summary>
        /// Uses the same halves-to-even rounding as RoundRect.
        /// </summary>
        public static double RoundValue(double value)
        {
            return Math.Round(value);
        }
        #endregion
    }
}
