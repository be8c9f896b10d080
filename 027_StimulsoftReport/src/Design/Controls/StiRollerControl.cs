/*
 * Paints a solid selection-colored rectangle with a one-pixel border, and redraws fully on resize
 * so the border tracks the edges.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
	internal class StiRollerControl : System.Windows.Forms.Control
	{
		#region Drawing
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			
			g.FillRectangle(Stimulsoft.Base.Drawing.StiBrushes.Selected, e.ClipRectangle);

			Rectangle rect = this.ClientRectangle;
			// DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the right
			// and bottom border lines inside the client area.
			rect.Width--;
			rect.Height--;

			g.DrawRectangle(Stimulsoft.Base.Drawing.StiPens.SelectedText, rect.X, rect.Y, rect.Width, rect.Height);
		}
		#endregion


		#region Methods
		public StiRollerControl()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, false);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}
		#endregion
	}
}
