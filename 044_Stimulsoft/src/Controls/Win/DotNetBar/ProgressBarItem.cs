using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A progress bar on a Bar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ProgressBarItem: BaseItem
	{
		#region Fields
		private int m_Value=0;
		#endregion

		#region Properties
		[DefaultValue(0)]
		public int Minimum { get; set; }

		[DefaultValue(100)]
		public int Maximum { get; set; } = 100;

		/// <summary>
		/// Gets or sets the progress; it is kept between Minimum and Maximum.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get {return m_Value;}
			set
			{
				m_Value=Math.Max(Minimum, Math.Min(Maximum, value));
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the width of the bar.
		/// </summary>
		[DefaultValue(96)]
		public int Width { get; set; } = 96;

		/// <summary>
		/// Gets the style of the back of the bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackStyle { get; } = new ElementStyle();

		/// <summary>
		/// Gets or sets the angle of the gradient of the filled part.
		/// </summary>
		[DefaultValue(0f)]
		public float ChunkGradientAngle { get; set; }

		/// <summary>
		/// Gets or sets when the item is shown on a menu.
		/// </summary>
		[DefaultValue(eMenuVisibility.VisibleAlways)]
		public eMenuVisibility MenuVisibility { get; set; } = eMenuVisibility.VisibleAlways;

		/// <summary>
		/// Gets or sets whether the item counts as recently used on a menu.
		/// </summary>
		[DefaultValue(false)]
		public bool RecentlyUsed { get; set; }
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			Bounds=new Rectangle(Bounds.Location, new Size(Width, 22));
		}

		public override void Paint(ItemPaintArgs e)
		{
			var b=Bounds;
			var rect=new Rectangle(b.X+1, b.Y+5, b.Width-2, b.Height-10);
			e.Graphics.FillRectangle(SystemBrushes.Window, rect);
			var range=Math.Max(Maximum-Minimum, 1);
			var width=(int)((long)(m_Value-Minimum)*rect.Width/range);
			e.Graphics.FillRectangle(SystemBrushes.Highlight, rect.X, rect.Y, width, rect.Height);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
		}
		#endregion
	}
}
