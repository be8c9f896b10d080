using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar.ScrollBar
{
	/// <summary>
	/// A vertical scroll bar.
	/// </summary>
	[ToolboxItem(true)]
	public class VScrollBarAdv: System.Windows.Forms.VScrollBar
	{
		/// <summary>
		/// The colors the owner gives the bar (the system draws this bar and keeps its own).
		/// </summary>
		public ScrollBarCore ScrollBar { get; } = new ScrollBarCore();

		/// <summary>
		/// Repaints the scroll bar, after its colors changed.
		/// </summary>
		public void InvalidateCore()
		{
			Invalidate();
		}
	}
}
