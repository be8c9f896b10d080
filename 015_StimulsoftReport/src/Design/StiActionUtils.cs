/*
 * Hit-tests a pointer position against a designer component's resize handles and selection
 * rectangle and reports the matching StiAction. For a selected, unlocked component the handle
 * squares from PointInEdge are tried first: four corners, then the top, bottom, left and right
 * midpoints, then the selection rectangle for Move. Locked or unselected components can only yield
 * Move or None.
 */
#region Using directives

using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Design
{
	#region StiActionUtils
    public sealed class StiActionUtils
    {
        /// <summary>
        /// True when the point lies in a square of half-width size centred on point, edges
        /// included; for point (10,10) and size 2, x and y must each fall in 8..12.
        /// </summary>
        public static bool PointInEdge(double x, double y, PointD point, double size)
        {
            if ((point.X - size <= x) && (point.Y - size <= y) && (point.X + size >= x) && (point.Y + size >= y))
                return true;
            else
                return false;
        }

        public static StiAction PointInRect(double size, double x, double y, RectangleD sizeRect, RectangleD selectRect, bool isSelected, bool locked)
        {
            StiAction action = StiAction.None;
            // Handle squares are checked before the Move test, so a point near a handle resizes
            // even when it also lies inside selectRect.
            if (isSelected && !locked)
            {
                // Corners are checked before midpoints, so on a small rectangle whose handle
                // squares overlap, the corner wins: with sizeRect 0,0,4,4 and size 3, point (1,1)
                // hits both the left-top corner and the top midpoint (2,0) but returns
                // SizeLeftTop.
                if (PointInEdge(x, y, new PointD(sizeRect.X, sizeRect.Y), size))
                    action = StiAction.SizeLeftTop;
                else if (PointInEdge(x, y, new PointD(sizeRect.X + sizeRect.Width, sizeRect.Y), size))
                    action = StiAction.SizeRightTop;
                else if (PointInEdge(x, y, new PointD(sizeRect.X, sizeRect.Y + sizeRect.Height), size))
                    action = StiAction.SizeLeftBottom;
                else if (PointInEdge(x, y, new PointD(sizeRect.X + sizeRect.Width, sizeRect.Y + sizeRect.Height), size))
                    action = StiAction.SizeRightBottom;
                else if (PointInEdge(x, y, new PointD(sizeRect.X + sizeRect.Width / 2, sizeRect.Y), size))
                    action = StiAction.SizeTop;
                else if (PointInEdge(x, y, new PointD(sizeRect.X + sizeRect.Width / 2, sizeRect.Y + sizeRect.Height), size))
                    action = StiAction.SizeBottom;
                else if (PointInEdge(x, y, new PointD(sizeRect.X, sizeRect.Y + sizeRect.Height / 2), size))
                    action = StiAction.SizeLeft;
                else if (PointInEdge(x, y, new PointD(sizeRect.X + sizeRect.Width, sizeRect.Y + sizeRect.Height / 2), size))
                    action = StiAction.SizeRight;
                else if (selectRect.Left <= x && selectRect.Top <= y && selectRect.Bottom >= y && selectRect.Right >= x)
                    action = StiAction.Move;
                else
                    action = StiAction.None;
            }
            else if (selectRect.Left <= x && selectRect.Top <= y && selectRect.Bottom > y && selectRect.Right > x)
                action = StiAction.Move;
            else
                action = StiAction.None;

            // In the selected branch the Move test includes the right and bottom edges; the other
            // branch excludes them.
            return action;
        }

        public static bool PointInRect(double x, double y, RectangleD rect)
        {
            // Left and top edges count as inside, right and bottom do not: for rect 0,0,10,10, x =
            // 0 is inside and x = 10 is not.
            return (rect.Left <= x && rect.Top <= y && rect.Bottom > y && rect.Right > x);
        }
    }
    #endregion

}
