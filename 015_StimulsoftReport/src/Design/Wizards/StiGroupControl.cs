/*
 * Draws a caption with a gradient rule under it. The text is drawn 10 pixels in from the left and
 * centred vertically. A one-pixel line on the bottom row fades from light blue to the control's
 * back colour, and its width is capped at 300 pixels.
 */
#region using
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiGroupControl : System.Windows.Forms.Control
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
            using (var sf = new StringFormat())
			{
				sf.LineAlignment = StringAlignment.Center;

				e.Graphics.DrawString(Text,
					Font,
					Brushes.Black,
					new Rectangle(ClientRectangle.X + 10,ClientRectangle.Y,ClientRectangle.Width,ClientRectangle.Height),
					sf);
			}
			Rectangle lineRect = ClientRectangle;
			lineRect.Y = lineRect.Height - 1;
			lineRect.Height = 1;
			// For example, a control 450 wide still gets a line only 300 wide.
			lineRect.Width = Math.Min(300, lineRect.Width);
			using (var rf = new LinearGradientBrush(lineRect,
				Color.FromArgb(166,202,240),
				this.BackColor,
				0.0f))
			{
				e.Graphics.FillRectangle(rf,lineRect);
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Invalidate forces a repaint, so a new caption appears at once.
				Invalidate();
			}
		}

		public StiGroupControl()
		{
			// ResizeRedraw repaints the whole control on resize, which keeps the centred text and
			// the line in place.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, false);
		}
	}
}
