#region Using
using System.Windows;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// Класс, реализующий RectangleGeometry 
	/// </summary>
	public static class StiRectangleGeometryHelper
	{
		#region Methods
		/// <summary>
		/// Создает RectangleGeometry
		/// </summary>
		/// <param name="rect">Область рамки</param>
		/// <returns>RectangleGeometry</returns>
		public static RectangleGeometry Get(Rect rect)
		{
			// Returns a new geometry covering rect.
			RectangleGeometry rectangleGeometry = new RectangleGeometry();
			rectangleGeometry.Rect = rect;
			return rectangleGeometry;
		}
		#endregion
	}
}
