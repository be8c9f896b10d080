namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Specifies orientation of page.
	/// </summary>
	public enum StiPageOrientation
	{
		Portrait,
		Landscape
	}
}
