/*
 * Whether an action creates a component or sizes it; CreateComponent is 0, so it is the default.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiCreateAction
	{
		CreateComponent,
		SizeComponent
	}
}
