using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Describes the look of an element (the background or title of an item container, the back
	/// of a progress bar): its style class and its corners.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ElementStyle
	{
		/// <summary>
		/// Gets or sets the name of the style class the element takes its colors from.
		/// </summary>
		[DefaultValue("")]
		public string Class { get; set; } = "";

		/// <summary>
		/// Gets or sets the corners of the element.
		/// </summary>
		[DefaultValue(eCornerType.Inherit)]
		public eCornerType CornerType { get; set; } = eCornerType.Inherit;
	}
}
