using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar.Metro.ColorTables
{
	/// <summary>
	/// The two colors from which the Metro style makes its colors: the canvas and the base color.
	/// </summary>
	public struct MetroColorGeneratorParameters
	{
		public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
		{
			CanvasColor=canvasColor;
			BaseColor=baseColor;
		}

		/// <summary>
		/// White canvas with a dark blue base color.
		/// </summary>
		public static MetroColorGeneratorParameters DarkBlue
		{
			get {return new MetroColorGeneratorParameters(Color.White, Color.FromArgb(43, 87, 154));}
		}

		/// <summary>
		/// Gets or sets the color of the background.
		/// </summary>
		public Color CanvasColor { get; set; }

		/// <summary>
		/// Gets or sets the color the accents are made from.
		/// </summary>
		public Color BaseColor { get; set; }
	}
}
