/*
 * Builds an ArcSegment that ends at pos, using size as the x and y radii plus the given rotation,
 * large-arc flag and sweep direction. Each call returns a new instance.
 */
#region Using
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.SL
{	
	public static class StiArcSegmentHelper
	{
		#region Methods
		public static ArcSegment Get(System.Windows.Point pos, System.Windows.Size size, double rotationAngle, bool isLargeArc, SweepDirection sweepDirection)
		{
            return new ArcSegment
            {
                Point = pos,
                Size = size,
                RotationAngle = rotationAngle,
                IsLargeArc = isLargeArc,
                SweepDirection = sweepDirection
            };
		}
		#endregion
	}
}
