namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the border of an element style.
	/// </summary>
	public enum eStyleBorderType
	{
		None,
		Solid,
		Dash,
		Dot,
		Double,
		Etched
	}
}
