using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Provides what an item needs to paint itself: the graphics and the control that hosts it.
	/// </summary>
	public class ItemPaintArgs
	{
		/// <summary>
		/// The graphics to paint on.
		/// </summary>
		public readonly Graphics Graphics;

		/// <summary>
		/// The control that hosts the item (a Bar or a popup menu).
		/// </summary>
		public readonly Control ContainerControl;

		/// <summary>
		/// The font of the container.
		/// </summary>
		public Font Font;

		/// <summary>
		/// True while the items of a popup menu are painted.
		/// </summary>
		public bool IsOnMenu=false;

		public ItemPaintArgs(Control containerControl, Graphics g)
		{
			this.ContainerControl=containerControl;
			this.Graphics=g;
			this.Font=containerControl!=null ? containerControl.Font : SystemFonts.DefaultFont;
		}
	}
}
