/*
 * Two wizard placement choices, DataBand or Table; DataBand is the default value.
 */
namespace Stimulsoft.Report.WpfDesign.Wizards
{
    public enum StiPlacementCompanentWizard
    {
        DataBand,
        Table
    }
}
