using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A splitter that resizes the control docked before it; its colors are given directly or as
	/// parts of the color scheme.
	/// </summary>
	[ToolboxItem(true)]
	public class ExpandableSplitter: Splitter
	{
		[DefaultValue(true)]
		public bool Expandable { get; set; } = true;

		[DefaultValue(eSplitterStyle.Office2007)]
		public eSplitterStyle Style { get; set; } = eSplitterStyle.Office2007;

		public Color BackColor2 { get; set; }
		public eColorSchemePart BackColorSchemePart { get; set; }
		public eColorSchemePart BackColor2SchemePart { get; set; }
		public Color ExpandFillColor { get; set; }
		public eColorSchemePart ExpandFillColorSchemePart { get; set; }
		public Color ExpandLineColor { get; set; }
		public eColorSchemePart ExpandLineColorSchemePart { get; set; }
		public Color GripDarkColor { get; set; }
		public eColorSchemePart GripDarkColorSchemePart { get; set; }
		public Color GripLightColor { get; set; }
		public eColorSchemePart GripLightColorSchemePart { get; set; }
		public Color HotBackColor { get; set; }
		public Color HotBackColor2 { get; set; }
		public eColorSchemePart HotBackColorSchemePart { get; set; }
		public eColorSchemePart HotBackColor2SchemePart { get; set; }
		public Color HotExpandFillColor { get; set; }
		public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
		public Color HotExpandLineColor { get; set; }
		public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
		public Color HotGripDarkColor { get; set; }
		public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
		public Color HotGripLightColor { get; set; }
		public eColorSchemePart HotGripLightColorSchemePart { get; set; }
	}
}
