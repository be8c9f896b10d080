/*
 * Creates a RotateTransform for the given angle in degrees, about the default origin.
 */
#region Using
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.SL
{	
	public static class StiRotateTransformHelper
	{
		#region Methods
		public static RotateTransform Get(double angle)
		{
			RotateTransform rotateTransform = new RotateTransform();
			rotateTransform.Angle = angle;

			return rotateTransform;
		}
		#endregion
	}
}
