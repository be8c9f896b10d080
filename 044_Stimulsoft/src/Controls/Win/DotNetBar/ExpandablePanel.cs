using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A panel whose colors follow a bar style (the style helper of the windows sets it).
	/// </summary>
	public class ExpandablePanel: Panel
	{
		/// <summary>
		/// Gets or sets the bar style whose colors the panel takes.
		/// </summary>
		public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2010;
	}
}
