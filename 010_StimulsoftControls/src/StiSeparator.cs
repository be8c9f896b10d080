/*
 * Draws a one-pixel line through the middle of the control in the StiUX.Separator colour,
 * horizontal or vertical according to SeparatorMode.
 */
#region Using

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

#endregion

#pragma warning disable 1591

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiSeparator : Control
	{
		#region Fields

		private StiSeparatorMode separatorMode = StiSeparatorMode.Horizontal;

		private IContainer components = null;

		#endregion

		#region Properties

        [DefaultValue(StiSeparatorMode.Horizontal)]
		[Category("Stimulsoft")]
		public StiSeparatorMode SeparatorMode
		{
			get
			{
				return this.separatorMode;
			}
			set
			{
				// Repaints only on a real change.
				if (this.separatorMode != value)
				{
					this.separatorMode = value;

					Invalidate();
				}
			}
		}

		#endregion

		#region Methods

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.separatorMode == StiSeparatorMode.Horizontal)
			{
				// A control 6 px or narrower along the line draws nothing.
				if (Width > 6)
				{
					Graphics g = e.Graphics;
					using (Pen pen = new Pen(StiUX.Separator))
					{
                        g.DrawLine(pen, 0, Height / 2, Width, Height / 2);						
					}
				}
			}
			else
			{
				// The same 6 px threshold applies to height in vertical mode.
				if (Height > 6)
				{
					Graphics g = e.Graphics;
					using (Pen pen = new Pen(StiUX.Separator))
					{
						g.DrawLine(pen, Width / 2, 0, Width / 2, Height);					
					}
				}				
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}

		#endregion
	}
}

#pragma warning restore 1591
