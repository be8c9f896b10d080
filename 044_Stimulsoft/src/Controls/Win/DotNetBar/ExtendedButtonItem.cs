using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A button of a status bar that the application can show in other looks; it works as a ButtonItem.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ExtendedButtonItem: ButtonItem
	{
		public ExtendedButtonItem()
		{
		}

		public ExtendedButtonItem(string name): base(name)
		{
		}

		public ExtendedButtonItem(string name, string text): base(name, text)
		{
		}
	}
}
