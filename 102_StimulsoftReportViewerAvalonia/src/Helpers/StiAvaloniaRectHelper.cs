using Avalonia;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
	/// <summary>
	/// Helper for creating new rectangles with modified X and Y values. 
	/// </summary>
	internal static class StiAvaloniaRectHelper
	{
		/// <summary>
		/// Create new rectangle, with new X and Y. 
		/// </summary>
		/// <param name="rect">Rectangle.</param>
		/// <param name="x">New X value.</param>
		/// <param name="y">New Y value.</param>
		/// <returns>New rectangle.</returns>
		public static Rect SetXY(this Rect rect, double x, double y)
		{
			// Rect is an immutable value type, so every setter here returns a new rectangle and
			// leaves the caller's value unchanged; the result must be assigned back to take
			// effect.
			return new Rect(x, y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Create new rectangle, with new X value. 
		/// </summary>
		/// <param name="rect">Rectangle.</param>
		/// <param name="x">New X value.</param>
		/// <returns>New rectangle.</returns>
		public static Rect SetX(this Rect rect, double x)
		{
			// Width and height are kept, so the whole rectangle moves rather than its right edge
			// staying in place.
			return new Rect(x, rect.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Create new rectangle, with new Y value. 
		/// </summary>
		/// <param name="rect">Rectangle.</param>
		/// <param name="y">New Y value.</param>
		/// <returns>New rectangle.</returns>
		public static Rect SetY(this Rect rect, double y)
		{
			return new Rect(rect.X, y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Create new rectangle, with new width value. 
		/// </summary>
		/// <param name="rect">Rectangle.</param>
		/// <param name="width">New width value.</param>
		/// <returns>New rectangle.</returns>
		public static Rect SetWidth(this Rect rect, double width)
		{
			// Only the width changes and X stays put, so the rectangle grows or shrinks from its
			// left edge. For example, (10, 20, 100, 50) with width 40 gives (10, 20, 40, 50).
			return new Rect(rect.X, rect.Y, width, rect.Height);
		}

		/// <summary>
		/// Create new rectangle, with new height value. 
		/// </summary>
		/// <param name="rect">Rectangle.</param>
		/// <param name="height">New height value.</param>
		/// <returns>New rectangle.</returns>
		public static Rect SetHeight(this Rect rect, double height)
		{
			return new Rect(rect.X, rect.Y, rect.Width, height);
		}

		/// <summary>
		/// Create new rectangle, with new width and height values. 
		/// </summary>
		/// <param name="rect">Rectangle.</param>
		/// <param name="width">New width value.</param>
		/// <param name="height">New height value.</param>
		/// <returns>New rectangle.</returns>
		public static Rect SetWidthHeight(this Rect rect, double width, double height)
		{
			// The position is kept, so the top-left corner stays fixed while both sizes change.
			return new Rect(rect.X, rect.Y, width, height);
		}
	}
}
