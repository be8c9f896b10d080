/*
 * Builds a new LineGeometry running from startPoint to endPoint on each call.
 */
#region Using
using System.Windows;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.SL
{
	public static class StiLineGeometryHelper 
	{
		#region Methods
		public static LineGeometry Get(Point startPoint, Point endPoint)
		{
			LineGeometry lineGeometry = new LineGeometry();
			lineGeometry.StartPoint = startPoint;
			lineGeometry.EndPoint = endPoint;

			return lineGeometry;
		}
		#endregion 
	}
}
