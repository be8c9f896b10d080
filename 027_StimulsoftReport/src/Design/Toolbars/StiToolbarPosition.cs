/*
 * Numbers toolbars starting at 1, so default(StiToolbarPosition), which is 0, matches no member.
 */
namespace Stimulsoft.Report.Design.Toolbars
{
	public enum StiToolbarPosition
	{
		Standard = 1,

		Borders,

		Style,

		Formatting,

		Layout,

		DockStyle,

		/// <summary>
		/// Set to 6, the same value DockStyle gets implicitly, so the two compare equal.
		/// </summary>
		TextFormat = 6,

		/// <summary>
		/// Skips 7; StatusBar and Toolbox follow implicitly as 9 and 10.
		/// </summary>
		Tools = 8,

		StatusBar,

		Toolbox
	}
}
