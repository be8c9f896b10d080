using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The panel of a ribbon tab: holds the RibbonBars of the tab, side by side.
	/// </summary>
	[ToolboxItem(false)]
	public class RibbonPanel: Panel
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
		/// Gets the style of the background while the mouse is over the panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle StyleMouseOver { get; } = new ElementStyle();

		/// <summary>
		/// Gets the style of the background while the mouse is down on the panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle StyleMouseDown { get; } = new ElementStyle();

		/// <summary>
		/// Gets the tab that shows the panel.
		/// </summary>
		[Browsable(false)]
		public RibbonTabItem RibbonTabItem { get; internal set; }

		public RibbonPanel()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Lays the bars of the panel out anew.
		/// </summary>
		public void LayoutRibbons()
		{
			foreach(Control control in Controls)
				(control as Bar)?.RecalcLayout();
			PerformLayout();
		}
	}
}
