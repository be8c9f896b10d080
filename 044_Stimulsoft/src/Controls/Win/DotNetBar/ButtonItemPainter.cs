using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Paints the parts of a button that items drawing themselves take from the bars: the area the
	/// mouse lights up and its hot background.
	/// </summary>
	public class ButtonItemPainter
	{
		/// <summary>
		/// The area of the button that is lit under the mouse: its bounds (an image, when given,
		/// changes nothing).
		/// </summary>
		public virtual Rectangle GetMouseOverRectangle(ButtonItem button, ItemPaintArgs e, Image image)
		{
			return button.Bounds;
		}

		/// <summary>
		/// The hot background of an enabled button, as the button draws it: darker while pressed.
		/// </summary>
		public virtual void PaintButtonMouseOver(ButtonItem button, ItemPaintArgs e, Image image, Rectangle r)
		{
			if(!button.Enabled) return;
			using(var brush=new SolidBrush(button.IsMouseDown ? SystemColors.ControlDark : SystemColors.ButtonHighlight))
				e.Graphics.FillRectangle(brush, r);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width-1, r.Height-1);
		}
	}
}
