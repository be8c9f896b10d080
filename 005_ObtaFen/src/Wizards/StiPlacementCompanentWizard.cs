/*
 * Two placement targets: DataBand and Table.
 */
namespace ObtaFen.Wizards {
    public enum StiPlacementCompanentWizard
    {
        DataBand,

        Table
    }
}
