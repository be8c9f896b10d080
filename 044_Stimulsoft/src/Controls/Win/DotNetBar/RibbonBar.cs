using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A group of large buttons (image above the text) on a ribbon, with its title.
	/// </summary>
	[ToolboxItem(true)]
	public class RibbonBar: Bar
	{
		/// <summary>
		/// Gets or sets whether items that do not fit go into an overflow popup.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoOverflowEnabled { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the bar takes the focus of the menus.
		/// </summary>
		[DefaultValue(true)]
		public bool MenuFocus { get; set; } = true;
	}
}
