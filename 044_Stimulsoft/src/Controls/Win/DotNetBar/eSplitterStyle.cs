namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the visual style of a splitter.
	/// </summary>
	public enum eSplitterStyle
	{
		Default,
		Office2007,
		Office2010,
		Metro,
		Office2003
	}
}
