/*
 * Converts rectangles between the report's RectangleD, System.Drawing's RectangleF and WPF's Rect,
 * and rounds their coordinates. Conversions into Rect turn a zero or negative width or height into
 * Rect.Empty, because a WPF Rect cannot hold a negative size.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Report.Wpf
{
    public class StiRectangleHelper
    {
        public static Rect RectangleDToRect(RectangleD rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return Rect.Empty;
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static Rect RectangleFToRect(RectangleF rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return Rect.Empty;
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>
        /// Only the position is rounded; the size keeps its fractions.
        /// </summary>
        public static Rect RectangleFToRoundRect(RectangleF rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return Rect.Empty;
            return new Rect(Math.Round(rect.Left), Math.Round(rect.Top), rect.Width, rect.Height);
        }

        /// <summary>
        /// No size check in this direction; a Rect.Empty passes its infinite and negative values
        /// straight through.
        /// </summary>
        public static RectangleD RectToRectangleD(Rect rect)
        {
            return new RectangleD(rect.Left, rect.Top, rect.Width, rect.Height);
        }
        
        /// <summary>
        /// Math.Round uses banker's rounding here, so 2.5 becomes 2 and 3.5 becomes 4. Empty rects
        /// come back untouched, since setting the fields of Rect.Empty throws.
        /// </summary>
        public static Rect RoundRect(Rect rect)
        {
            if (rect.IsEmpty) return rect;
            
            rect.X = Math.Round(rect.X);
            rect.Y = Math.Round(rect.Y);
            rect.Width = Math.Round(rect.Width);
            rect.Height = Math.Round(rect.Height);
            return rect;
        }

        /// <summary>
        /// Works on a copy, because RectangleD is passed by value.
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

        public static double RoundValue(double value)
        {
            return Math.Round(value);
        }
    }
}
