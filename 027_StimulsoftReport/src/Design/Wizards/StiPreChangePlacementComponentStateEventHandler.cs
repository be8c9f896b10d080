namespace Stimulsoft.Report.Design.Wizards
{
	/// <summary>
	/// Represents the method that will handle the PreChangePlacementComponentState event.
	/// </summary>
	/// <param name="sender">
	/// Source of the event. This is the StiPlacementComponentWizard object that fires the event.
	/// </param>
	/// <param name="e">StiPreChangePlacementComponentStateEventArgs - Provides data for the event.</param>
	public delegate void StiPreChangePlacementComponentStateEventHandler(object sender, StiPreChangePlacementComponentStateEventArgs e);
}
