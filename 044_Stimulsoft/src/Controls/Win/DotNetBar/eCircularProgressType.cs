namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how a circular progress control draws its progress.
	/// </summary>
	public enum eCircularProgressType
	{
		Line,
		Dot,
		Donut,
		Spoke,
		Pie,
		Wheel
	}
}
