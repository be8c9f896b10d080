/*
 * Pen alignment choices with fixed values 0 to 4. Center is 0, so it is the default.
 */
namespace Stimulsoft.Report.Painters
{
	public enum StiPenAlignment
	{
		Center = 0,
		Inset = 1,
		Outset = 2,
		Left = 3,
		Right = 4
	}
}
