namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the values specifies the action of component with mouse left button.
	/// </summary>
	public enum StiHandAction
	{
		Hand,
		HandMove
	}
}
