using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A label with an element style.
	/// </summary>
	[ToolboxItem(true)]
	public class LabelX: Label
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		[DefaultValue(false)]
		public bool WordWrap { get; set; }

		/// <summary>
		/// Draws the borders of the background style over the label.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var style=BackgroundStyle;
			var color=style.BorderColor.IsEmpty ? SystemColors.ControlDark : style.BorderColor;
			var leftColor=style.BorderLeftColor.IsEmpty ? color : style.BorderLeftColor;
			using(var brush=new SolidBrush(color))
			using(var leftBrush=new SolidBrush(leftColor))
			{
				if(style.BorderLeft!=eStyleBorderType.None) e.Graphics.FillRectangle(leftBrush, 0, 0, style.BorderLeftWidth, Height);
				if(style.BorderTop!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, 0, 0, Width, style.BorderTopWidth);
				if(style.BorderRight!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, Width-style.BorderRightWidth, 0, style.BorderRightWidth, Height);
				if(style.BorderBottom!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, 0, Height-style.BorderBottomWidth, Width, style.BorderBottomWidth);
			}
		}
	}
}
