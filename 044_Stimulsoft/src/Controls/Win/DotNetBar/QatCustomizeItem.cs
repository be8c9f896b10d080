using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The small arrow at the end of the quick access toolbar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class QatCustomizeItem: BaseItem
	{
		public override void RecalcSize()
		{
			Bounds=new Rectangle(Bounds.Location, new Size(14, 22));
		}

		public override void Paint(ItemPaintArgs e)
		{
			var b=Bounds;
			var cx=b.X+b.Width/2;
			var cy=b.Y+b.Height/2;
			e.Graphics.FillPolygon(SystemBrushes.ControlText, new[] {new Point(cx-3, cy-1), new Point(cx+3, cy-1), new Point(cx, cy+2)});
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
		}
	}
}
