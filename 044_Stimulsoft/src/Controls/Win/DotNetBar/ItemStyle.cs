using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The look of a PanelEx: its colors, border and the layout of its text.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ItemStyle
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorEx BackColor1 { get; } = new ColorEx();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorEx BackColor2 { get; } = new ColorEx();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorEx ForeColor { get; } = new ColorEx();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorEx BorderColor { get; } = new ColorEx();

		[DefaultValue(eBorderType.None)]
		public eBorderType Border { get; set; } = eBorderType.None;

		[DefaultValue(1)]
		public int BorderWidth { get; set; } = 1;

		[DefaultValue(90)]
		public int GradientAngle { get; set; } = 90;

		[DefaultValue(StringAlignment.Near)]
		public StringAlignment Alignment { get; set; } = StringAlignment.Near;

		[DefaultValue(StringAlignment.Center)]
		public StringAlignment LineAlignment { get; set; } = StringAlignment.Center;

		[DefaultValue(false)]
		public bool WordWrap { get; set; }

		[DefaultValue(null)]
		public Font Font { get; set; }
	}
}
