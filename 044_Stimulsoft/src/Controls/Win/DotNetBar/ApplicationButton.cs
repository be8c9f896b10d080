using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The application (File) button of a ribbon: a button whose sub items form the application menu.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ApplicationButton: ButtonItem
	{
		public ApplicationButton()
		{
			AutoExpandOnClick=true;
		}

		/// <summary>
		/// Gets or sets whether the button is drawn as the round Office 2007 start button.
		/// </summary>
		[DefaultValue(false)]
		public bool Office2007StartButton { get; set; }

		/// <summary>
		/// Gets or sets whether the sub items open in the back stage of the ribbon.
		/// </summary>
		[DefaultValue(false)]
		public bool BackstageTabEnabled { get; set; }
	}
}
