namespace Stimulsoft.Report.Design.Components
{
	/// <summary>
	/// Represents the method that will handle the CheckStatus event.
	/// </summary>
	/// <param name="sender"> Source of the event. This is the StiCheckLink object that fires the event.</param>
	/// <param name="e">StiCheckStatusEventArgs - Provides data for the event.</param>
	public delegate void StiCheckStatusEventHandler(object sender, StiCheckStatusEventArgs e);
}
