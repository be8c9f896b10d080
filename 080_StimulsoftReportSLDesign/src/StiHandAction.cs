/*
 * Two hand-tool states: the plain hand, and the hand while moving.
 */
namespace Stimulsoft.Report.SLDesign
{
	public enum StiHandAction
	{
		Hand,
		HandMove
	}
}
