/*
 * Adjusts rectangles in place and tests whether two rectangles overlap.
 */
namespace Stimulsoft.Report.SL
{
    #region Using
    using System.Windows;
    #endregion

    public static class StiRectHelper
    {
        #region Methods
        /// <summary>
        /// Moves X and Y back by width and height and adds each of them twice to the size, so every
        /// edge moves outward. With -1 and -1, (10,10,100,50) becomes (11,11,98,48).
        /// </summary>
        public static void Inflate(ref Rect rect, double width, double height)
        {
            rect.X -= width;
            rect.Y -= height;
            rect.Width += width;
            rect.Width += width;
            rect.Height += height;
            rect.Height += height;
        }

        /// <summary>
        /// Shared edges count as overlap because of the &lt;= and &gt;= tests. An empty rect never
        /// intersects anything.
        /// </summary>
        public static bool IntersectsWith(Rect ownerRect, Rect rect)
        {
            return (((!ownerRect.IsEmpty && !rect.IsEmpty) && ((rect.Left <= ownerRect.Right) && (rect.Right >= ownerRect.Left))) && ((rect.Top <= ownerRect.Bottom) && (rect.Bottom >= ownerRect.Top)));
        }
        #endregion
    }
}
