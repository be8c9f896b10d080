using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The panel that a tab of a SuperTabControl shows.
	/// </summary>
	[ToolboxItem(false)]
	public class SuperTabControlPanel: Panel
	{
		/// <summary>
		/// Gets or sets the tab that shows the panel.
		/// </summary>
		[DefaultValue(null)]
		public SuperTabItem TabItem { get; set; }

		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2007;
	}
}
