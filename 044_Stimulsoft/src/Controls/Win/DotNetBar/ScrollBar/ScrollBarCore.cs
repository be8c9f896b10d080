using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar.ScrollBar
{
	/// <summary>
	/// The colors a ScrollBarAdv draws with; an empty color leaves the system color.
	/// </summary>
	public class ScrollBarCore
	{
		public Color ScrollBarAreaColor { get; set; } = Color.Empty;

		public Color ScrollBarThumbColor { get; set; } = Color.Empty;

		public Color ScrollBarArrowColor { get; set; } = Color.Empty;
	}
}
