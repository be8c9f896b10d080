#region Using derictives

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
#endregion

namespace Stimulsoft.Report.Render
{
	/// <summary>
	/// Describes the page view modes.
	/// </summary>
	public enum StiPageViewMode
	{
		/// <summary>
		/// Draws a single page.
		/// </summary>
		SinglePage = 0,
		/// <summary>
		/// Draws all pages of the document continuously, arranged vertically relative to the width of the picture boxes.
		/// </summary>
		Continuous = 1,			
		/// <summary>
		/// Draws the specified amount of pages in a row.
		/// </summary>
		MultiplePages = 2
	}
}
