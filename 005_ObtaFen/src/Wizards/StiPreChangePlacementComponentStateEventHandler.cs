/*
 * Delegate type that passes a sender and a StiPlacementComponentDockStyle value.
 */
namespace ObtaFen.Wizards {
    public delegate void StiPreChangePlacementComponentStateEventHandler(object sender, StiPlacementComponentDockStyle e);
}
