/*
 * Two states: creating a component, or setting the size of one.
 */
namespace Stimulsoft.Report.SLDesign
{
	public enum StiCreateAction
	{
		CreateComponent,
		SizeComponent
	}
}
