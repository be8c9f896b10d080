/*
 * Directions an arrow control can point; Up is 0, so it is the default.
 */
namespace Stimulsoft.Report.Design.Controls
{
	public enum StiArrowOrientation
	{
		Up,
		Down,
		Right
	}
}
