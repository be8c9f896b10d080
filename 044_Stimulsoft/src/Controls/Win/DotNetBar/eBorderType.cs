namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the border of a panel.
	/// </summary>
	public enum eBorderType
	{
		None,
		SingleLine,
		Etched,
		Raised,
		Sunken
	}
}
