using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The space around the text of a label.
	/// </summary>
	public partial class LabelItem
	{
		[DefaultValue(0)]
		public virtual int PaddingTop { get; set; }

		[DefaultValue(0)]
		public virtual int PaddingBottom { get; set; }

		[DefaultValue(0)]
		public virtual int PaddingLeft { get; set; }

		[DefaultValue(0)]
		public virtual int PaddingRight { get; set; }

		/// <summary>
		/// Gets or sets the color of the text; an empty color takes the color of the system.
		/// </summary>
		public Color ForeColor { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the color the label is filled with; empty leaves it unfilled.
		/// </summary>
		public Color BackColor { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the color of a single-line border; empty takes the system's dark color.
		/// </summary>
		public Color SingleLineColor { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the font of the text; null takes the font of the container.
		/// </summary>
		[DefaultValue(null)]
		public Font Font { get; set; }

		/// <summary>
		/// Gets or sets the side of the label on which its border is drawn.
		/// </summary>
		[DefaultValue(eBorderSide.None)]
		public eBorderSide BorderSide { get; set; } = eBorderSide.None;

		/// <summary>
		/// Gets or sets how the border of the label is drawn.
		/// </summary>
		[DefaultValue(eBorderType.None)]
		public eBorderType BorderType { get; set; } = eBorderType.None;

		private void PaintBorder(Graphics g)
		{
			if(BorderType==eBorderType.None || BorderSide==eBorderSide.None) return;
			var r=Bounds;
			var color=BorderType==eBorderType.SingleLine ? (SingleLineColor.IsEmpty ? SystemColors.ControlDark : SingleLineColor) : SystemColors.ControlLight;
			using(var pen=new Pen(color))
			{
				if(BorderSide==eBorderSide.Left || BorderSide==eBorderSide.All) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom-1);
				if(BorderSide==eBorderSide.Right || BorderSide==eBorderSide.All) g.DrawLine(pen, r.Right-1, r.Top, r.Right-1, r.Bottom-1);
				if(BorderSide==eBorderSide.Top || BorderSide==eBorderSide.All) g.DrawLine(pen, r.Left, r.Top, r.Right-1, r.Top);
				if(BorderSide==eBorderSide.Bottom || BorderSide==eBorderSide.All) g.DrawLine(pen, r.Left, r.Bottom-1, r.Right-1, r.Bottom-1);
			}
		}
	}
}
