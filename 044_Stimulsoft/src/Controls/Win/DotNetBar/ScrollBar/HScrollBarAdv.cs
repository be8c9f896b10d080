using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar.ScrollBar
{
	/// <summary>
	/// A horizontal scroll bar.
	/// </summary>
	[ToolboxItem(true)]
	public class HScrollBarAdv: System.Windows.Forms.HScrollBar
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
