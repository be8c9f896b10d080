using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar.ScrollBar
{
	/// <summary>
	/// A horizontal scroll bar.
	/// </summary>
	[ToolboxItem(true)]
	public class HScrollBarAdv: System.Windows.Forms.HScrollBar
	{
	}
}
