namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Specifies filter mode.
	/// </summary>
	public enum StiFilterMode
	{
		And,
		Or
	}
}
