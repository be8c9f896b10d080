/*
 * Handler signature for events raised before a component's placement state changes.
 */
namespace Stimulsoft.Report.SLDesign.Wizards
{
    public delegate void StiPreChangePlacementComponentStateEventHandler(object sender, StiPreChangePlacementComponentStateEventArgs e);
}
