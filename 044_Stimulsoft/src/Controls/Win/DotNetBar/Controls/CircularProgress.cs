using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A round progress indicator: while running it turns, otherwise it shows Value of 100.
	/// </summary>
	[ToolboxItem(true)]
	public class CircularProgress: Control
	{
		#region Fields
		private readonly Timer m_Timer;
		private int m_Angle=0;
		private bool m_IsRunning=false;
		private int m_Value=0;
		#endregion

		public CircularProgress()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			m_Timer=new Timer {Interval=80};
			m_Timer.Tick+=(s, e) =>
			{
				m_Angle=(m_Angle+30)%360;
				Invalidate();
			};
		}

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		[DefaultValue(eCircularProgressType.Line)]
		public eCircularProgressType ProgressBarType { get; set; } = eCircularProgressType.Line;

		public Color ProgressColor { get; set; } = Color.DarkSlateGray;

		/// <summary>
		/// Gets or sets whether the indicator turns.
		/// </summary>
		[DefaultValue(false)]
		public bool IsRunning
		{
			get {return m_IsRunning;}
			set
			{
				if(m_IsRunning==value) return;
				m_IsRunning=value;
				m_Timer.Enabled=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the progress shown while the indicator does not turn, from 0 to 100.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get {return m_Value;}
			set
			{
				m_Value=Math.Max(0, Math.Min(100, value));
				Invalidate();
			}
		}
		#endregion

		#region Methods
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var size=Math.Min(ClientSize.Width, ClientSize.Height)-4;
			if(size<=0) return;
			var rect=new Rectangle((ClientSize.Width-size)/2, (ClientSize.Height-size)/2, size, size);
			e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
			using(var pen=new Pen(ProgressColor, Math.Max(2, size/8)))
			{
				if(m_IsRunning) e.Graphics.DrawArc(pen, rect, m_Angle, 270);
				else if(m_Value>0) e.Graphics.DrawArc(pen, rect, -90, 360f*m_Value/100);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) m_Timer.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
