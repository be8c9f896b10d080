using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A scroll bar drawn by the control itself, horizontal or vertical: a track with a thumb whose
	/// size shows LargeChange against the range; dragging the thumb or clicking the track moves Value.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("ValueChanged")]
	public class ScrollBarAdv: Control
	{
		#region Fields
		private int m_Minimum=0;
		private int m_Maximum=100;
		private int m_Value=0;
		private int m_DragOffset=-1;
		#endregion

		public ScrollBarAdv()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
			Size=new Size(SystemInformation.VerticalScrollBarWidth, 80);
		}

		#region Events
		public event EventHandler ValueChanged;

		public event ScrollEventHandler Scroll;
		#endregion

		#region Properties
		[DefaultValue(eOrientation.Vertical)]
		public eOrientation Orientation { get; set; } = eOrientation.Vertical;

		[DefaultValue(0)]
		public int Minimum
		{
			get {return m_Minimum;}
			set
			{
				m_Minimum=value;
				if(m_Maximum<value) m_Maximum=value;
				Value=m_Value;
				Invalidate();
			}
		}

		[DefaultValue(100)]
		public int Maximum
		{
			get {return m_Maximum;}
			set
			{
				m_Maximum=Math.Max(value, m_Minimum);
				Value=m_Value;
				Invalidate();
			}
		}

		[DefaultValue(1)]
		public int SmallChange { get; set; } = 1;

		[DefaultValue(10)]
		public int LargeChange { get; set; } = 10;

		/// <summary>
		/// Gets or sets the position, from Minimum to Maximum - LargeChange + 1.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get {return m_Value;}
			set
			{
				var max=Math.Max(m_Minimum, m_Maximum-LargeChange+1);
				value=Math.Max(m_Minimum, Math.Min(max, value));
				if(m_Value==value) return;
				m_Value=value;
				Invalidate();
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the colors the scroll bar draws with.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ScrollBarCore ScrollBar { get; } = new ScrollBarCore();

		private bool IsVertical
		{
			get {return Orientation==eOrientation.Vertical;}
		}

		private int TrackLength
		{
			get {return IsVertical ? ClientSize.Height : ClientSize.Width;}
		}

		private int ThumbLength
		{
			get
			{
				var range=m_Maximum-m_Minimum+1;
				if(range<=0) return TrackLength;
				return Math.Max(12, Math.Min(TrackLength, TrackLength*LargeChange/range));
			}
		}

		private Rectangle ThumbBounds
		{
			get
			{
				var scrollRange=Math.Max(1, m_Maximum-LargeChange+1-m_Minimum);
				var pos=(TrackLength-ThumbLength)*(m_Value-m_Minimum)/scrollRange;
				return IsVertical ? new Rectangle(1, pos, ClientSize.Width-2, ThumbLength) : new Rectangle(pos, 1, ThumbLength, ClientSize.Height-2);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Repaints the scroll bar, after its colors changed.
		/// </summary>
		public void InvalidateCore()
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var area=ScrollBar.ScrollBarAreaColor.IsEmpty ? SystemColors.ControlLight : ScrollBar.ScrollBarAreaColor;
			var thumb=ScrollBar.ScrollBarThumbColor.IsEmpty ? SystemColors.ControlDark : ScrollBar.ScrollBarThumbColor;
			e.Graphics.Clear(area);
			using(var brush=new SolidBrush(thumb))
				e.Graphics.FillRectangle(brush, ThumbBounds);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button!=MouseButtons.Left) return;
			var thumb=ThumbBounds;
			var pos=IsVertical ? e.Y : e.X;
			var thumbStart=IsVertical ? thumb.Top : thumb.Left;
			if(thumb.Contains(e.Location))
			{
				m_DragOffset=pos-thumbStart;
				Capture=true;
				return;
			}
			SetValue(m_Value+(pos<thumbStart ? -LargeChange : LargeChange), pos<thumbStart ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(m_DragOffset<0) return;
			var free=Math.Max(1, TrackLength-ThumbLength);
			var pos=(IsVertical ? e.Y : e.X)-m_DragOffset;
			var scrollRange=Math.Max(0, m_Maximum-LargeChange+1-m_Minimum);
			SetValue(m_Minimum+(int)((long)scrollRange*pos/free), ScrollEventType.ThumbTrack);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(m_DragOffset<0) return;
			m_DragOffset=-1;
			Capture=false;
			Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.EndScroll, m_Value));
		}

		private void SetValue(int value, ScrollEventType type)
		{
			var old=m_Value;
			Value=value;
			Scroll?.Invoke(this, new ScrollEventArgs(type, old, m_Value));
		}
		#endregion
	}
}
