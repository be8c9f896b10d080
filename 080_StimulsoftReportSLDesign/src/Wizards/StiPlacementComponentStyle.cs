/*
 * Placement options: none, or moving into the free space on the left or right.
 */
namespace Stimulsoft.Report.SLDesign.Wizards
{
	public enum StiPlacementComponentStyle
	{
		None,
		MoveLeftFreeSpace,
		MoveRightFreeSpace
	}
}
