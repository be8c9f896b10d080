using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The panel that holds the controls of a DockContainerItem.
	/// </summary>
	[ToolboxItem(false)]
	public class PanelDockContainer: Panel
	{
		/// <summary>
		/// Gets or sets the style of the panel's colors.
		/// </summary>
		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>
		/// Gets the style of the panel's background.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle Style { get; } = new ElementStyle();

		/// <summary>
		/// Gets or sets the dock item that shows the panel.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public DockContainerItem DockContainerItem { get; set; }

		public PanelDockContainer()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
	}
}
