using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The box of a SuperTabControl with its menu and close buttons.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class SuperTabControlBox: BaseItem
	{
		public SuperTabControlBox()
		{
			SubItems.Add(MenuBox);
			SubItems.Add(CloseBox);
		}

		/// <summary>
		/// Gets the button that lists the tabs.
		/// </summary>
		public ButtonItem MenuBox { get; } = new ButtonItem();

		/// <summary>
		/// Gets the button that closes the selected tab.
		/// </summary>
		public ButtonItem CloseBox { get; } = new ButtonItem();
	}
}
