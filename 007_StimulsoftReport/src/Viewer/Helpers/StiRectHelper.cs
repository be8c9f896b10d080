/*
 * Tests whether two rectangles overlap; an empty rectangle never overlaps anything.
 */
using System.Windows;

namespace Stimulsoft.Report.Viewer.Helpers
{
    internal static class StiRectHelper
    {
        public static bool IntersectsWith(Rect ownerRect, Rect rect)
        {
            if (ownerRect.IsEmpty || rect.IsEmpty)
            {
                return false;
            }
			// Edges that only touch count as an overlap, for example Right 10 against Left 10.
			return rect.Left <= ownerRect.Right && rect.Right >= ownerRect.Left &&
                rect.Top <= ownerRect.Bottom && rect.Bottom >= ownerRect.Top;
        }
    }
}
