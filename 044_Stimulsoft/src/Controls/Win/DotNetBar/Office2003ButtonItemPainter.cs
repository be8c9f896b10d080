using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The button painter of the bars' look, which also draws the background of a checked button.
	/// </summary>
	public class Office2003ButtonItemPainter: ButtonItemPainter
	{
		/// <summary>
		/// The background of a checked button, as the button draws it.
		/// </summary>
		public virtual void PaintButtonCheckBackground(ButtonItem button, ItemPaintArgs e, Rectangle r)
		{
			e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width-1, r.Height-1);
		}
	}
}
