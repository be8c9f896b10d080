using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A color given either directly or as a part of the color scheme.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ColorEx
	{
		public Color Color { get; set; } = Color.Empty;

		[DefaultValue(eColorSchemePart.None)]
		public eColorSchemePart ColorSchemePart { get; set; } = eColorSchemePart.None;

		[DefaultValue(255)]
		public int Alpha { get; set; } = 255;
	}
}
