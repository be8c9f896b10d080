/*
 * Where a wizard places components: on a data band or in a table.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiPlacementComponentWizard
	{
		DataBand,
		Table
	}
}
