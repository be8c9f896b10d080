using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The start button of an Office 2007 style ribbon.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class Office2007StartButton: ApplicationButton
	{
		public Office2007StartButton()
		{
			Office2007StartButton=true;
		}
	}
}
