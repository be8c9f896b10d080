using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A line in the fore color across the middle of the control: horizontal when the control is wider than
	/// high, vertical otherwise (the report checker parts its rows with it).
	/// </summary>
	[ToolboxItem(true)]
	public class Line : Control
	{
		private DashStyle dashStyle = DashStyle.Solid;
		/// <summary>
		/// Gets or sets the dash style of the line.
		/// </summary>
		[DefaultValue(DashStyle.Solid)]
		public DashStyle DashStyle
		{
			get
			{
				return dashStyle;
			}
			set
			{
				dashStyle = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			using (var pen = new Pen(ForeColor) { DashStyle = dashStyle })
			{
				if (Width >= Height)
					e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
				else
					e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
			}
		}

		public Line()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = Color.Transparent;
		}
	}
}
