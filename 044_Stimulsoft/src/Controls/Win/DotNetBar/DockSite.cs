using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A side of a form or user control where bars dock: toolbars in a row, or dock container
	/// bars (panels) one after another. The site takes the size of its visible bars and, for
	/// panels, can be resized by dragging its inner edge.
	/// </summary>
	[ToolboxItem(false)]
	public class DockSite: Control
	{
		#region Fields
		private const int SplitterSize=4;
		private DocumentDockUIManager m_Manager=null;
		private bool m_InLayout=false;
		private int m_DragStart=-1;
		private int m_DragSize=0;
		#endregion

		#region Constructors
		public DockSite()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the container that describes the dock container bars of the site; null for
		/// a site of toolbars.
		/// </summary>
		[DefaultValue(null)]
		public DocumentDockContainer DocumentDockContainer { get; set; }

		private bool IsVertical
		{
			get {return Dock==DockStyle.Left || Dock==DockStyle.Right;}
		}

		private bool IsPanelSite
		{
			get {return DocumentDockContainer!=null;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets the manager that docks bars on this site.
		/// </summary>
		public DocumentDockUIManager GetDocumentUIManager()
		{
			if(m_Manager==null) m_Manager=new DocumentDockUIManager(this);
			return m_Manager;
		}

		internal void AddBar(Bar bar)
		{
			if(bar.Parent!=this)
			{
				bar.Parent?.Controls.Remove(bar);
				Controls.Add(bar);
			}
			switch(Dock)
			{
				case DockStyle.Left: bar.DockSide=eDockSide.Left; break;
				case DockStyle.Right: bar.DockSide=eDockSide.Right; break;
				case DockStyle.Top: bar.DockSide=eDockSide.Top; break;
				case DockStyle.Bottom: bar.DockSide=eDockSide.Bottom; break;
			}
			if(DocumentDockContainer!=null && !DocumentDockContainer.Documents.Contains(bar))
				DocumentDockContainer.Documents.Add(bar);
			RecalcLayout();
		}

		internal void RemoveBar(Bar bar)
		{
			if(bar.Parent==this) Controls.Remove(bar);
			DocumentDockContainer?.Documents.Remove(bar);
			RecalcLayout();
		}

		/// <summary>
		/// Sizes the site to its visible bars and places them.
		/// </summary>
		public void RecalcLayout()
		{
			if(m_InLayout) return;
			m_InLayout=true;
			try
			{
				var bars=new System.Collections.Generic.List<Control>();
				foreach(Control control in Controls)
					if(control is Bar ? ((Bar)control).IsVisibleInLayout : control.Visible) bars.Add(control);
				// Controls holds the bars in reverse order of adding; the first added stands first.
				bars.Reverse();

				var extent=0;
				if(bars.Count>0)
				{
					if(IsPanelSite)
						extent=IsVertical ? bars[0].Width : bars[0].Height;
					else
						foreach(var bar in bars) extent+=IsVertical ? bar.Width : bar.Height;
					if(IsPanelSite) extent+=SplitterSize;
				}

				if(IsVertical && Width!=extent) Width=extent;
				else if(!IsVertical && Height!=extent) Height=extent;

				var client=ClientRectangle;
				var inner=client;
				if(IsPanelSite && bars.Count>0)
				{
					switch(Dock)
					{
						case DockStyle.Left: inner.Width-=SplitterSize; break;
						case DockStyle.Right: inner.X+=SplitterSize; inner.Width-=SplitterSize; break;
						case DockStyle.Top: inner.Height-=SplitterSize; break;
						case DockStyle.Bottom: inner.Y+=SplitterSize; inner.Height-=SplitterSize; break;
					}
				}

				if(IsPanelSite)
				{
					// Panels share the length of the site.
					var count=bars.Count;
					var pos=IsVertical ? inner.Y : inner.X;
					for(var index=0; index<count; index++)
					{
						var length=(IsVertical ? inner.Height : inner.Width)/count;
						if(index==count-1) length=(IsVertical ? inner.Bottom : inner.Right)-pos;
						bars[index].Bounds=IsVertical ?
							new Rectangle(inner.X, pos, inner.Width, length) :
							new Rectangle(pos, inner.Y, length, inner.Height);
						pos+=length;
					}
				}
				else
				{
					var pos=0;
					foreach(var bar in bars)
					{
						if(IsVertical)
						{
							bar.Bounds=new Rectangle(pos, 0, bar.Width, client.Height);
							pos+=bar.Width;
						}
						else
						{
							bar.Bounds=new Rectangle(0, pos, client.Width, bar.Height);
							pos+=bar.Height;
						}
					}
				}
			}
			finally
			{
				m_InLayout=false;
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			RecalcLayout();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.VisibleChanged+=Bar_VisibleChanged;
			e.Control.SizeChanged+=Bar_SizeChanged;
			RecalcLayout();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			e.Control.VisibleChanged-=Bar_VisibleChanged;
			e.Control.SizeChanged-=Bar_SizeChanged;
			RecalcLayout();
		}

		private void Bar_VisibleChanged(object sender, EventArgs e)
		{
			RecalcLayout();
		}

		private void Bar_SizeChanged(object sender, EventArgs e)
		{
			if(!IsPanelSite) RecalcLayout();
		}

		private Rectangle SplitterBounds
		{
			get
			{
				var r=ClientRectangle;
				switch(Dock)
				{
					case DockStyle.Left: return new Rectangle(r.Right-SplitterSize, 0, SplitterSize, r.Height);
					case DockStyle.Right: return new Rectangle(0, 0, SplitterSize, r.Height);
					case DockStyle.Top: return new Rectangle(0, r.Bottom-SplitterSize, r.Width, SplitterSize);
					case DockStyle.Bottom: return new Rectangle(0, 0, r.Width, SplitterSize);
				}
				return Rectangle.Empty;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(!IsPanelSite) return;
			if(m_DragStart>=0)
			{
				// Measured on the screen, so the edge of a right or bottom site may move while dragged.
				var delta=(IsVertical ? Cursor.Position.X : Cursor.Position.Y)-m_DragStart;
				if(Dock==DockStyle.Right || Dock==DockStyle.Bottom) delta=-delta;
				var size=Math.Max(40, m_DragSize+delta);
				foreach(Control bar in Controls)
				{
					if(IsVertical) bar.Width=size;
					else bar.Height=size;
				}
				RecalcLayout();
				return;
			}
			Cursor=SplitterBounds.Contains(e.Location) ? (IsVertical ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(!IsPanelSite || e.Button!=MouseButtons.Left || !SplitterBounds.Contains(e.Location) || Controls.Count==0) return;
			m_DragStart=IsVertical ? Cursor.Position.X : Cursor.Position.Y;
			m_DragSize=IsVertical ? Controls[0].Width : Controls[0].Height;
			Capture=true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_DragStart=-1;
			Capture=false;
		}
		#endregion
	}
}
