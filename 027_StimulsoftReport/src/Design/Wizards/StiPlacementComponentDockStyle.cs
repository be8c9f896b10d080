/*
 * Docking choices for placed components: None, or moving into free space on the left or on the
 * right.
 */
namespace Stimulsoft.Report.Design.Wizards
{
	public enum StiPlacementComponentDockStyle
	{
		None,
		MoveLeftFreeSpace,
		MoveRightFreeSpace
	}
}
