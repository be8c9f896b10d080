using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A panel with a title over its controls.
	/// </summary>
	[ToolboxItem(true)]
	public class GroupPanel: Panel
	{
		public GroupPanel()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			Padding=new Padding(3, 20, 3, 3);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle Style { get; } = new ElementStyle();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle StyleMouseOver { get; } = new ElementStyle();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle StyleMouseDown { get; } = new ElementStyle();

		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2007;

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
			var g=e.Graphics;
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width-1, Height-1);
			if(!string.IsNullOrEmpty(Text))
				TextRenderer.DrawText(g, Text, Font, new Rectangle(4, 2, Width-8, 16), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}
