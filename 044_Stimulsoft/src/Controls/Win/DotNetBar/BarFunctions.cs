using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Helpers of the bars and their popups.
	/// </summary>
	public static class BarFunctions
	{
		/// <summary>
		/// The screen that holds the point (the nearest one where none does).
		/// </summary>
		public static Screen ScreenFromPoint(Point point)
		{
			return Screen.FromPoint(point);
		}
	}
}
