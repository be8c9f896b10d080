/*
 * Chooses whether the wizard places components into a data band or a table.
 */
namespace Stimulsoft.Report.SLDesign.Wizards
{
	public enum StiPlacementCompanentWizard
	{
		DataBand,
		Table
	}
}
