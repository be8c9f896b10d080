using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
	[ToolboxItem(false)]
	public class StiDotSeparatorVertical : Control
	{
		#region Fields
		private System.ComponentModel.IContainer components;
		#endregion

		#region Methods.Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Controls 6 pixels tall or shorter draw nothing, matching the width rule of the
			// horizontal separator.
			if (Height > 6)
			{
				Graphics g = e.Graphics;
				
				using (Pen pen = new Pen(StiUX.Separator))
				{
                    // Dotted one-on, two-off in the light theme only; the dark theme draws a solid
                    // line.
                    if (!StiUX.IsDark) pen.DashPattern = new float[] { 1, 2 };
                    g.DrawLine(pen, 0, 0, 0, Height);
				}
			}
		}
		#endregion

		
		#region Constructors
		public StiDotSeparatorVertical()
		{
			// Width is pinned at 5 pixels, and the line is drawn at x = 0, the left edge.
			this.MinimumSize = new Size(5, 0);
			this.MaximumSize = new Size(5, 0);
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

	}
}
