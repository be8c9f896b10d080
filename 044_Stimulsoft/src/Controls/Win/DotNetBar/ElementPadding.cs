using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The space around an element, each side settable on its own.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ElementPadding
	{
		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
		public int Bottom { get; set; }
	}
}
