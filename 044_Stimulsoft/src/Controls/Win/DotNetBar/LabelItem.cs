using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A text (or an empty spacer) on a Bar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public partial class LabelItem: BaseItem
	{
		#region Constructors
		public LabelItem()
		{
		}

		public LabelItem(string name): base(name)
		{
		}

		public LabelItem(string name, string text): base(name, text)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the horizontal alignment of the text.
		/// </summary>
		[DefaultValue(StringAlignment.Near)]
		public StringAlignment TextAlignment { get; set; } = StringAlignment.Near;

		/// <summary>
		/// Gets or sets the fixed width of the label; 0 takes the width of the text.
		/// </summary>
		[DefaultValue(0)]
		public int Width { get; set; }

		/// <summary>
		/// Gets or sets the fixed height of the label; 0 takes the height of the text.
		/// </summary>
		[DefaultValue(0)]
		public virtual int Height { get; set; }
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			var size=string.IsNullOrEmpty(Text) ? new Size(4, 16) : TextRenderer.MeasureText(Text, Font ?? GetFont());
			Bounds=new Rectangle(Bounds.Location, new Size(Width>0 ? Width : size.Width+4, Height>0 ? Height : Math.Max(size.Height+4, 22)));
		}

		public override void Paint(ItemPaintArgs e)
		{
			if(!BackColor.IsEmpty)
			{
				using(var brush=new SolidBrush(BackColor))
					e.Graphics.FillRectangle(brush, Bounds);
			}
			PaintBorder(e.Graphics);
			if(string.IsNullOrEmpty(Text)) return;
			var flags=TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
				(TextAlignment==StringAlignment.Center ? TextFormatFlags.HorizontalCenter :
				TextAlignment==StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
			TextRenderer.DrawText(e.Graphics, Text, Font ?? e.Font ?? GetFont(), Bounds, !Enabled ? SystemColors.GrayText : ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor, flags);
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
		}
		#endregion
	}
}
