using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Controls.Win.AdvTree;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The colors, borders and text layout of an element style.
	/// </summary>
	public partial class ElementStyle
	{
		public Color BackColor { get; set; } = Color.Empty;

		public Color BackColor2 { get; set; } = Color.Empty;

		[DefaultValue(eColorSchemePart.None)]
		public eColorSchemePart BackColorSchemePart { get; set; } = eColorSchemePart.None;

		[DefaultValue(eColorSchemePart.None)]
		public eColorSchemePart BackColor2SchemePart { get; set; } = eColorSchemePart.None;

		[DefaultValue(90)]
		public int BackColorGradientAngle { get; set; } = 90;

		public Color TextColor { get; set; } = Color.Empty;

		[DefaultValue(eColorSchemePart.None)]
		public eColorSchemePart TextColorSchemePart { get; set; } = eColorSchemePart.None;

		[DefaultValue(eStyleTextAlignment.Near)]
		public eStyleTextAlignment TextAlignment { get; set; } = eStyleTextAlignment.Near;

		[DefaultValue(eStyleTextAlignment.Center)]
		public eStyleTextAlignment TextLineAlignment { get; set; } = eStyleTextAlignment.Center;

		public Color BorderColor { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the color of the left border; empty takes BorderColor.
		/// </summary>
		public Color BorderLeftColor { get; set; } = Color.Empty;

		[DefaultValue(eColorSchemePart.None)]
		public eColorSchemePart BorderColorSchemePart { get; set; } = eColorSchemePart.None;

		[DefaultValue(eStyleBorderType.None)]
		public eStyleBorderType BorderLeft { get; set; } = eStyleBorderType.None;

		[DefaultValue(eStyleBorderType.None)]
		public eStyleBorderType BorderRight { get; set; } = eStyleBorderType.None;

		[DefaultValue(eStyleBorderType.None)]
		public eStyleBorderType BorderTop { get; set; } = eStyleBorderType.None;

		[DefaultValue(eStyleBorderType.None)]
		public eStyleBorderType BorderBottom { get; set; } = eStyleBorderType.None;

		[DefaultValue(0)]
		public int BorderLeftWidth { get; set; }

		[DefaultValue(0)]
		public int BorderRightWidth { get; set; }

		[DefaultValue(0)]
		public int BorderTopWidth { get; set; }

		[DefaultValue(0)]
		public int BorderBottomWidth { get; set; }

		[DefaultValue(0)]
		public int CornerDiameter { get; set; }

		/// <summary>
		/// Gets or sets the border of all four sides at once; reads the top border.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public eStyleBorderType Border
		{
			get {return BorderTop;}
			set {BorderLeft=BorderRight=BorderTop=BorderBottom=value;}
		}

		/// <summary>
		/// Gets or sets the border width of all four sides at once; reads the top width.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BorderWidth
		{
			get {return BorderTopWidth;}
			set {BorderLeftWidth=BorderRightWidth=BorderTopWidth=BorderBottomWidth=value;}
		}
	}
}
