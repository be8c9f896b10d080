/*
 * Creates LineSegment objects whose end point comes from either a Point or separate x and y
 * coordinates.
 */
#region Using
using System.Windows.Media;
using System.Windows;
#endregion

namespace Stimulsoft.Report.SL
{	
	public static class StiLineSegmentHelper
    {
        #region Methods
        /// <summary>
        /// Packs x and y into a Point and delegates to the Point overload.
        /// </summary>
        public static LineSegment Get(double x, double y)
        {
            return Get(new Point(x, y));
        }

        public static LineSegment Get(Point pos)
        {            
            return new LineSegment
            {
                Point = pos
            };
        }
        #endregion
    }
}
