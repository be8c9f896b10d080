using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A slider on a Bar: a track with a thumb that the user drags or clicks to set a value
	/// between Minimum and Maximum.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), DefaultEvent("ValueChanged")]
	public class SliderItem: BaseItem
	{
		#region Fields
		private int m_Minimum=0;
		private int m_Maximum=100;
		private int m_Value=0;
		private bool m_Dragging=false;
		#endregion

		#region Events
		/// <summary>
		/// Occurs after Value has changed.
		/// </summary>
		public event EventHandler ValueChanged;
		#endregion

		#region Properties
		[DefaultValue(0)]
		public int Minimum
		{
			get {return m_Minimum;}
			set
			{
				m_Minimum=value;
				if(m_Value<value) Value=value;
				Invalidate();
			}
		}

		[DefaultValue(100)]
		public int Maximum
		{
			get {return m_Maximum;}
			set
			{
				m_Maximum=value;
				if(m_Value>value) Value=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the value; it is kept between Minimum and Maximum.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get {return m_Value;}
			set
			{
				value=Math.Max(m_Minimum, Math.Min(m_Maximum, value));
				if(m_Value==value) return;
				m_Value=value;
				Invalidate();
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets how much a click on the + or - end changes the value.
		/// </summary>
		[DefaultValue(1)]
		public int Step { get; set; } = 1;

		/// <summary>
		/// Gets or sets the width of the slider with its label.
		/// </summary>
		[DefaultValue(136)]
		public int Width { get; set; } = 136;

		/// <summary>
		/// Gets or sets whether the text is shown beside the track.
		/// </summary>
		[DefaultValue(true)]
		public bool LabelVisible { get; set; } = true;

		/// <summary>
		/// Gets or sets the width of the text beside the track.
		/// </summary>
		[DefaultValue(38)]
		public int LabelWidth { get; set; } = 38;

		/// <summary>
		/// Gets or sets the interval in milliseconds at which a held click repeats.
		/// </summary>
		[DefaultValue(200)]
		public int ClickRepeatInterval { get; set; } = 200;

		private Rectangle TrackBounds
		{
			get
			{
				var b=Bounds;
				var label=LabelVisible ? LabelWidth : 0;
				return new Rectangle(b.X+label+12, b.Y, Math.Max(b.Width-label-24, 10), b.Height);
			}
		}
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			Bounds=new Rectangle(Bounds.Location, new Size(Width, 22));
		}

		public override void Paint(ItemPaintArgs e)
		{
			var g=e.Graphics;
			var b=Bounds;
			if(LabelVisible && !string.IsNullOrEmpty(Text))
				TextRenderer.DrawText(g, Text, e.Font ?? GetFont(), new Rectangle(b.X, b.Y, LabelWidth, b.Height), SystemColors.ControlText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Right);

			var track=TrackBounds;
			var cy=track.Y+track.Height/2;
			g.DrawLine(SystemPens.ControlDark, track.X, cy, track.Right, cy);
			TextRenderer.DrawText(g, "-", e.Font ?? GetFont(), new Rectangle(track.X-12, b.Y, 12, b.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
			TextRenderer.DrawText(g, "+", e.Font ?? GetFont(), new Rectangle(track.Right, b.Y, 12, b.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);

			var range=Math.Max(m_Maximum-m_Minimum, 1);
			var x=track.X+(int)((long)(m_Value-m_Minimum)*track.Width/range);
			var thumb=new Rectangle(x-3, cy-6, 6, 12);
			g.FillRectangle(Enabled ? SystemBrushes.ControlDarkDark : SystemBrushes.ControlDark, thumb);
		}

		private void SetValueAt(int x)
		{
			var track=TrackBounds;
			var range=m_Maximum-m_Minimum;
			Value=m_Minimum+(int)Math.Round((double)(x-track.X)*range/Math.Max(track.Width, 1));
		}

		protected internal override void InternalMouseDown(MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.Left || !Enabled) return;
			var track=TrackBounds;
			if(e.X<track.X) Value-=Step;
			else if(e.X>track.Right) Value+=Step;
			else
			{
				m_Dragging=true;
				SetValueAt(e.X);
			}
		}

		protected internal override void InternalMouseMove(MouseEventArgs e)
		{
			if(m_Dragging && e.Button==MouseButtons.Left) SetValueAt(e.X);
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
			m_Dragging=false;
		}

		protected internal override void InternalMouseLeave()
		{
			m_Dragging=false;
		}
		#endregion
	}
}
