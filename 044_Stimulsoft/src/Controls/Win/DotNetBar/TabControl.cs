using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A tab control whose tab strip takes a style (the style helper of the windows sets it).
	/// </summary>
	public class TabControl: System.Windows.Forms.TabControl
	{
		/// <summary>
		/// Gets or sets the style of the tab strip.
		/// </summary>
		public eTabStripStyle Style { get; set; } = eTabStripStyle.Flat2013;
	}
}
