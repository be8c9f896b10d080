using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The box at the end of a TabStrip that holds its navigate back and forward buttons and its close button.
	/// </summary>
	internal class TabSystemBox
	{
		#region Fields
		private const int ButtonLength=15;

		private bool m_Visible=false;
		private bool m_NavigationVisible=false;
		private bool m_CloseVisible=false;
		private bool m_Vertical=false;
		private Rectangle m_Bounds=Rectangle.Empty;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether the box is shown.
		/// </summary>
		public bool Visible
		{
			get {return m_Visible;}
			set {m_Visible=value;}
		}

		/// <summary>
		/// Gets or sets whether the navigate back and forward buttons are shown.
		/// </summary>
		public bool NavigationVisible
		{
			get {return m_NavigationVisible;}
			set {m_NavigationVisible=value;}
		}

		/// <summary>
		/// Gets or sets whether the close button is shown.
		/// </summary>
		public bool CloseVisible
		{
			get {return m_CloseVisible;}
			set {m_CloseVisible=value;}
		}

		/// <summary>
		/// Gets or sets whether the buttons follow each other downwards (strip aligned Left or Right).
		/// </summary>
		public bool Vertical
		{
			get {return m_Vertical;}
			set {m_Vertical=value;}
		}

		/// <summary>
		/// Gets or sets the bounds of the box inside the strip.
		/// </summary>
		public Rectangle Bounds
		{
			get {return m_Bounds;}
			set {m_Bounds=value;}
		}

		/// <summary>
		/// Gets the length that the box takes along the tabs.
		/// </summary>
		public int DefaultWidth
		{
			get {return ((m_NavigationVisible?2:0)+(m_CloseVisible?1:0))*ButtonLength+2;}
		}

		public Rectangle BackButtonBounds
		{
			get {return m_NavigationVisible?GetButtonBounds(0):Rectangle.Empty;}
		}

		public Rectangle ForwardButtonBounds
		{
			get {return m_NavigationVisible?GetButtonBounds(1):Rectangle.Empty;}
		}

		public Rectangle CloseButtonBounds
		{
			get {return m_CloseVisible?GetButtonBounds(m_NavigationVisible?2:0):Rectangle.Empty;}
		}
		#endregion

		#region Methods
		private Rectangle GetButtonBounds(int index)
		{
			if(m_Vertical)
				return new Rectangle(m_Bounds.X,m_Bounds.Y+1+index*ButtonLength,m_Bounds.Width,ButtonLength);
			return new Rectangle(m_Bounds.X+1+index*ButtonLength,m_Bounds.Y,ButtonLength,m_Bounds.Height);
		}

		/// <summary>
		/// Paints the box with its buttons.
		/// </summary>
		public void Paint(Graphics g, Color backColor, Color foreColor)
		{
			if(!m_Visible || m_Bounds.IsEmpty)
				return;
			using(SolidBrush back=new SolidBrush(backColor))
				g.FillRectangle(back,m_Bounds);

			SmoothingMode mode=g.SmoothingMode;
			g.SmoothingMode=SmoothingMode.AntiAlias;
			using(SolidBrush brush=new SolidBrush(foreColor))
			using(Pen pen=new Pen(foreColor,1.5f))
			{
				if(m_NavigationVisible)
				{
					PaintArrow(g,brush,BackButtonBounds,false);
					PaintArrow(g,brush,ForwardButtonBounds,true);
				}
				if(m_CloseVisible)
					PaintCross(g,pen,CloseButtonBounds);
			}
			g.SmoothingMode=mode;
		}

		private void PaintArrow(Graphics g, Brush brush, Rectangle r, bool forward)
		{
			Point c=new Point(r.X+r.Width/2,r.Y+r.Height/2);
			Point[] points;
			if(m_Vertical)
				points=forward?
					new Point[]{new Point(c.X-3,c.Y-2),new Point(c.X+4,c.Y-2),new Point(c.X,c.Y+2)}:
					new Point[]{new Point(c.X-3,c.Y+2),new Point(c.X+4,c.Y+2),new Point(c.X,c.Y-2)};
			else
				points=forward?
					new Point[]{new Point(c.X-2,c.Y-4),new Point(c.X-2,c.Y+4),new Point(c.X+2,c.Y)}:
					new Point[]{new Point(c.X+2,c.Y-4),new Point(c.X+2,c.Y+4),new Point(c.X-2,c.Y)};
			g.FillPolygon(brush,points);
		}

		/// <summary>
		/// Paints the cross of a close button centred in the rectangle.
		/// </summary>
		internal static void PaintCross(Graphics g, Pen pen, Rectangle r)
		{
			int size=System.Math.Min(7,System.Math.Min(r.Width,r.Height)-2);
			if(size<=0)
				return;
			int x=r.X+(r.Width-size)/2;
			int y=r.Y+(r.Height-size)/2;
			g.DrawLine(pen,x,y,x+size,y+size);
			g.DrawLine(pen,x+size,y,x,y+size);
		}
		#endregion
	}
}
