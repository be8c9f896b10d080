namespace Stimulsoft.Report.SL
{
    using System;
    using System.Drawing;
    using System.Windows;

    using Stimulsoft.Base.Drawing;
    
	/// <summary>
	/// Contains methods of manipulations over the «Rectangle» objects
	/// </summary>
    public class StiRectangleHelper
    {
        /// <summary>
        /// Converts Stimulsoft.Base.Drawing.RectangleD struct to the System.Windows.Rect struct
        /// </summary>
        public static Rect RectangleDToRect(RectangleD rect)
        {
            // A zero or negative width or height yields Rect.Empty rather than a zero-size rect at
            // the position. The Rect constructor would throw on negative sizes.
            if (rect.Width <= 0 || rect.Height <= 0) return Rect.Empty;
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>
        /// Converts System.Drawing.RectangleF class to the System.Windows.Rect struct
        /// </summary>
        public static Rect RectangleFToRect(System.Drawing.RectangleF rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return Rect.Empty;
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>
        /// Converts the System.Windows.Rect struct to the Stimulsoft.Base.Drawing.RectangleD struct
        /// </summary>
        public static RectangleD RectToRectangleD(Rect rect)
        {
            // Rect.Empty is not special-cased here, so its infinite coordinates are copied as they
            // are.
            return new RectangleD(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>
        /// Rounds each value for the indicated System.Windows.Rect struct
        /// </summary>
        public static Rect RoundRect(Rect rect)
        {
            // Empty rects are returned unchanged, without rounding.
            if (rect.IsEmpty) return rect;
            // Math.Round rounds midpoints to even (2.5 → 2, 3.5 → 4). Each field is rounded
            // separately, so the right edge can shift. For example, X 0.6 and Width 0.6 become 1
            // and 1, giving a right edge of 2 instead of 1.2.
            rect.X = Math.Round(rect.X);
            rect.Y = Math.Round(rect.Y);
            rect.Width = Math.Round(rect.Width);
            rect.Height = Math.Round(rect.Height);
            return rect;
        }

        /// <summary>
        /// Rounds each value for the indicated Stimulsoft.Base.Drawing.RectangleD struct
        /// </summary>
        public static RectangleD RoundRect(RectangleD rect)
        {
            if (rect.IsEmpty) return rect;
            rect.X = Math.Round(rect.X);
            rect.Y = Math.Round(rect.Y);
            rect.Width = Math.Round(rect.Width);
            rect.Height = Math.Round(rect.Height);
            return rect;
        }

        /// <summary>
        /// Rounds a specified double-precision floating-point number.
        /// </summary>		
        public static double RoundValue(double value)
        {
            // Midpoints round to even, as in RoundRect.
            return Math.Round(value);
        }
    }
}
