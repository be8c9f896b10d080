using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A panel that paints its text with the layout of its Style.
	/// </summary>
	[ToolboxItem(true)]
	public class PanelEx: Panel
	{
		public PanelEx()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ItemStyle Style { get; } = new ItemStyle();

		[DefaultValue(true)]
		public bool AntiAlias { get; set; } = true;

		public Color CanvasColor { get; set; } = SystemColors.Control;

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get {return base.Text;}
			set
			{
				base.Text=value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var color=Style.ForeColor.Color.IsEmpty ? ForeColor : Style.ForeColor.Color;
			var flags=TextFormatFlags.Left | (Style.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.EndEllipsis) |
				(Style.LineAlignment==StringAlignment.Near ? TextFormatFlags.Top : Style.LineAlignment==StringAlignment.Far ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter);
			TextRenderer.DrawText(e.Graphics, Text, Style.Font ?? Font, ClientRectangle, color, flags);
			if(Style.Border!=eBorderType.None)
				e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width-1, Height-1);
		}
	}
}
