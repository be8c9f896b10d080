namespace Stimulsoft.Report.Win.Controls
{
	/// <summary>
	/// The direction in which the drop-down arrow of a viewer button points.
	/// </summary>
	public enum StiArrowOrientation
	{
		Up,
		Down,
		Right
	}
}
