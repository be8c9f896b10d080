using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
	[ToolboxItem(false)]
	public class StiDotSeparator : Control
	{
		#region Fields
		private System.ComponentModel.IContainer components;
		#endregion

		#region Methods.Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Controls 6 pixels wide or narrower draw nothing, so a collapsed separator leaves no
			// stray dot.
			if (Width > 6)
			{
				Graphics g = e.Graphics;
				
				using (Pen pen = new Pen(StiUX.Separator))
				{
                    // Light theme gets a one-on, two-off dotted line; dark theme keeps the solid
                    // pen.
                    if (!StiUX.IsDark) pen.DashPattern = new float[] { 1, 2 };
                    g.DrawLine(pen, 0, Height / 2, Width, Height / 2);
				}
			}
		}
		#endregion

		
		#region Constructors
		public StiDotSeparator()
		{
			// Equal minimum and maximum heights pin the control at 5 pixels tall, so the line at
			// Height / 2 sits at y = 2.
			this.MinimumSize = new Size(0, 5);
			this.MaximumSize = new Size(0, 5);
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
