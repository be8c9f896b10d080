using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A group of ribbon tabs shown together under one caption (the contextual tabs of a selection).
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class RibbonTabItemGroup: Component
	{
		/// <summary>
		/// Gets or sets the caption of the group.
		/// </summary>
		[DefaultValue("")]
		public string GroupTitle { get; set; } = "";

		/// <summary>
		/// Gets or sets the name of the group.
		/// </summary>
		[DefaultValue("")]
		public string Name { get; set; } = "";

		/// <summary>
		/// Gets or sets the color of the group.
		/// </summary>
		[DefaultValue(eRibbonTabGroupColor.Default)]
		public eRibbonTabGroupColor Color { get; set; } = eRibbonTabGroupColor.Default;

		/// <summary>
		/// Gets or sets whether the group is shown.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible { get; set; } = true;

		/// <summary>
		/// Gets the style of the group's caption.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle Style { get; } = new ElementStyle();
	}
}
