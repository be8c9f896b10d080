using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The colors a bar is drawn with (the forms set the border of its panel and of items at design time).
	/// </summary>
	public class ColorScheme
	{
		/// <summary>
		/// Gets or sets the border of the items drawn at design time.
		/// </summary>
		public Color ItemDesignTimeBorder { get; set; } = Color.Black;

		/// <summary>
		/// Gets or sets the border of the bar's panel.
		/// </summary>
		public Color PanelBorder { get; set; } = Color.Empty;
	}
}
