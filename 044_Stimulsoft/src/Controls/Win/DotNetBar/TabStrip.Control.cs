using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.UI.ContentManager;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Represents a TabStrip control to implement tabbed user interfaces.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("SelectedTabChanged")]
	public partial class TabStrip: System.Windows.Forms.Control
	{
		#region Delegates
		/// <summary>
		/// Represents the method that handles the SelectedTabChanged event.
		/// </summary>
		public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);

		/// <summary>
		/// Represents the method that handles the SelectedTabChanging event.
		/// </summary>
		public delegate void SelectedTabChangingEventHandler(object sender, TabStripTabChangingEventArgs e);

		/// <summary>
		/// Represents the method that handles the user actions: NavigateBack, NavigateForward and TabItemClose.
		/// </summary>
		public delegate void UserActionEventHandler(object sender, TabStripActionEventArgs e);
		#endregion

		#region Fields
		private TabsCollection m_Tabs;
		private TabItem m_SelectedTab=null;
		private Font m_SelectedTabFont=null;
		private eTabStripStyle m_Style=eTabStripStyle.Office2007Document;
		private eTabStripAlignment m_Alignment=eTabStripAlignment.Top;
		private eTabLayoutType m_TabLayoutType=eTabLayoutType.SingleLineFit;
		private Size m_FixedTabSize=Size.Empty;
		private bool m_CloseButtonOnTabs=false;
		private bool m_CloseButtonVisible=false;
		private eTabCloseButtonPosition m_CloseButtonPosition=eTabCloseButtonPosition.Right;
		private Size m_CloseButtonSize=new Size(11,11);
		private int m_ScrollOffset=0;
		private Rectangle m_TabItemsBounds=Rectangle.Empty;
		private TabSystemBox m_TabSystemBox=new TabSystemBox();
		private bool m_NeedRecalcSize=true;
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the selected tab has changed.
		/// </summary>
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		/// <summary>
		/// Occurs before the selected tab changes; the change can be cancelled.
		/// </summary>
		public event SelectedTabChangingEventHandler SelectedTabChanging;

		/// <summary>
		/// Occurs when the user clicks the navigate back button of the system box.
		/// </summary>
		public event UserActionEventHandler NavigateBack;

		/// <summary>
		/// Occurs when the user clicks the navigate forward button of the system box.
		/// </summary>
		public event UserActionEventHandler NavigateForward;

		/// <summary>
		/// Occurs when the user clicks a close button; the sender is the tab to close.
		/// Unless the event is cancelled the tab is then removed.
		/// </summary>
		public event UserActionEventHandler TabItemClose;

		/// <summary>
		/// Occurs after a tab has been removed from the Tabs; the sender is the tab.
		/// </summary>
		public event EventHandler TabRemoved;

		/// <summary>
		/// Occurs after the tabs were laid out anew.
		/// </summary>
		public event EventHandler SizeRecalculated;
		#endregion

		#region Constructors
		public TabStrip()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_Tabs=new TabsCollection(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the tabs of the strip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabsCollection Tabs
		{
			get {return m_Tabs;}
		}

		/// <summary>
		/// Gets or sets the selected tab.
		/// </summary>
		[Browsable(false)]
		public TabItem SelectedTab
		{
			get {return m_SelectedTab;}
			set {SelectTab(value,eEventSource.Code);}
		}

		/// <summary>
		/// Gets or sets the index of the selected tab, -1 when none is selected.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedTabIndex
		{
			get {return m_SelectedTab==null?-1:m_Tabs.IndexOf(m_SelectedTab);}
			set {SelectTab(value>=0 && value<m_Tabs.Count?m_Tabs[value]:null,eEventSource.Code);}
		}

		/// <summary>
		/// Gets or sets the font of the selected tab; null uses the font of the strip.
		/// </summary>
		[DefaultValue(null)]
		public Font SelectedTabFont
		{
			get {return m_SelectedTabFont;}
			set
			{
				m_SelectedTabFont=value;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets the drawing style of the tabs.
		/// </summary>
		[DefaultValue(eTabStripStyle.Office2007Document)]
		public eTabStripStyle Style
		{
			get {return m_Style;}
			set
			{
				m_Style=value;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets the side of the content on which the tabs stand.
		/// </summary>
		[DefaultValue(eTabStripAlignment.Top)]
		public eTabStripAlignment TabAlignment
		{
			get {return m_Alignment;}
			set
			{
				m_Alignment=value;
				m_ScrollOffset=0;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets how the tabs are laid out.
		/// </summary>
		[DefaultValue(eTabLayoutType.SingleLineFit)]
		public eTabLayoutType TabLayoutType
		{
			get {return m_TabLayoutType;}
			set
			{
				m_TabLayoutType=value;
				m_ScrollOffset=0;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets a size that all tabs take; a zero width or height keeps the measured one.
		/// </summary>
		public Size FixedTabSize
		{
			get {return m_FixedTabSize;}
			set
			{
				m_FixedTabSize=value;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets whether the system box hides itself while all tabs fit.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoHideSystemBox { get; set; }=true;

		/// <summary>
		/// Gets or sets whether selecting a tab shows the control attached to it.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoSelectAttachedControl { get; set; }=true;

		/// <summary>
		/// Gets or sets whether the user can drag the tabs to another order.
		/// </summary>
		[DefaultValue(false)]
		public bool CanReorderTabs { get; set; }

		/// <summary>
		/// Gets or sets whether every tab shows a close button.
		/// </summary>
		[DefaultValue(false)]
		public bool CloseButtonOnTabsVisible
		{
			get {return m_CloseButtonOnTabs;}
			set
			{
				m_CloseButtonOnTabs=value;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets whether the system box shows a close button for the selected tab.
		/// </summary>
		[DefaultValue(false)]
		public bool CloseButtonVisible
		{
			get {return m_CloseButtonVisible;}
			set
			{
				m_CloseButtonVisible=value;
				NeedRecalcSize=true;
			}
		}

		/// <summary>
		/// Gets or sets the side of a tab on which its close button stands.
		/// </summary>
		[DefaultValue(eTabCloseButtonPosition.Right)]
		public eTabCloseButtonPosition CloseButtonPosition
		{
			get {return m_CloseButtonPosition;}
			set
			{
				m_CloseButtonPosition=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the tabs must be laid out again before they are painted or hit.
		/// </summary>
		internal bool NeedRecalcSize
		{
			get {return m_NeedRecalcSize;}
			set
			{
				m_NeedRecalcSize=value;
				if(value)
					Invalidate();
			}
		}

		/// <summary>
		/// Gets whether the tabs follow each other downwards (strip aligned Left or Right).
		/// </summary>
		internal bool IsVertical
		{
			get {return m_Alignment==eTabStripAlignment.Left || m_Alignment==eTabStripAlignment.Right;}
		}

		private bool IsRightToLeft
		{
			get {return this.RightToLeft==RightToLeft.Yes;}
		}

		/// <summary>
		/// Gets whether the tabs are drawn by the system theme. This strip paints its tabs itself in every style.
		/// </summary>
		private bool IsThemed
		{
			get {return false;}
		}

		/// <summary>
		/// Gets whether the layout type shows the navigate back and forward buttons.
		/// </summary>
		private bool HasNavigationBox
		{
			get
			{
				return m_TabLayoutType==eTabLayoutType.FixedWithNavigationBox ||
					m_TabLayoutType==eTabLayoutType.MultilineWithNavigationBox;
			}
		}

		private bool HorizontalTextOnVertical
		{
			get {return IsContentManagedStyle && m_Style==eTabStripStyle.SimulatedTheme;}
		}

		protected override Size DefaultSize
		{
			get {return new Size(200,26);}
		}
		#endregion

		#region Methods.Layout
		/// <summary>
		/// Lays the tabs out now and repaints the strip.
		/// </summary>
		public void RecalcLayout()
		{
			m_NeedRecalcSize=true;
			EnsureRecalcSize();
			Invalidate();
		}

		private void EnsureRecalcSize()
		{
			if(!m_NeedRecalcSize)
				return;
			if(this.IsHandleCreated)
			{
				using(Graphics g=this.CreateGraphics())
					RecalcSize(g,this.ClientRectangle);
			}
			else
			{
				using(Bitmap bitmap=new Bitmap(1,1))
				using(Graphics g=Graphics.FromImage(bitmap))
					RecalcSize(g,this.ClientRectangle);
			}
		}

		internal Font GetTabFont(TabItem tab)
		{
			if(tab==m_SelectedTab && m_SelectedTabFont!=null)
				return m_SelectedTabFont;
			return this.Font;
		}

		/// <summary>
		/// Lays the tabs out in one line for the styles that do not use the content manager: each tab takes
		/// the full thickness of the strip; SingleLineFit and FixedText shrink an overlong line to fit.
		/// </summary>
		private void RecalcSizeLegacy(Graphics g, Rectangle dispRect)
		{
			TabItemLayoutManager tc=new TabItemLayoutManager(this);
			tc.FixedTabSize=this.m_FixedTabSize;
			tc.CloseButtonOnTabs=this.m_CloseButtonOnTabs;
			tc.CloseButtonSize=this.m_CloseButtonSize;
			tc.Graphics=g;

			bool vertical=IsVertical;
			List<TabItem> tabs=new List<TabItem>();
			int total=0;
			foreach(TabItem tab in m_Tabs)
			{
				if(!tab.Visible)
					continue;
				tc.Layout(tab,dispRect.Size);
				tabs.Add(tab);
				total+=vertical?tab.DisplayRectangle.Height:tab.DisplayRectangle.Width;
			}

			int length=vertical?dispRect.Height:dispRect.Width;
			bool fit=(m_TabLayoutType==eTabLayoutType.SingleLineFit || m_TabLayoutType==eTabLayoutType.FixedText) && total>length;
			int pos=(vertical?dispRect.Y:dispRect.X)-m_ScrollOffset;
			Rectangle bounds=Rectangle.Empty;
			for(int i=0;i<tabs.Count;i++)
			{
				Rectangle r=tabs[i].DisplayRectangle;
				int size=vertical?r.Height:r.Width;
				if(fit)
					size=(int)((long)size*length/total);
				if(vertical)
					r=new Rectangle(dispRect.X,pos,dispRect.Width,size);
				else
				{
					r=new Rectangle(pos,dispRect.Y,size,dispRect.Height);
					if(IsRightToLeft)
						r.X=dispRect.Left+dispRect.Right-r.Right;
				}
				pos+=size;
				((IBlock)tabs[i]).Bounds=r;
				bounds=i==0?r:Rectangle.Union(bounds,r);
			}
			m_TabItemsBounds=bounds;
			this.RecalcSizeTabSystemBox(dispRect,m_TabItemsBounds);
		}

		/// <summary>
		/// Places the system box at the end of the display rectangle, as thick as the tabs.
		/// </summary>
		private void RecalcSizeTabSystemBox(Rectangle dispRect, Rectangle tabsBounds)
		{
			m_TabSystemBox.NavigationVisible=HasNavigationBox;
			m_TabSystemBox.CloseVisible=m_CloseButtonVisible;
			m_TabSystemBox.Vertical=IsVertical;
			m_TabSystemBox.Visible=HasNavigationBox || m_CloseButtonVisible;
			if(!m_TabSystemBox.Visible)
			{
				m_TabSystemBox.Bounds=Rectangle.Empty;
				return;
			}

			int length=m_TabSystemBox.DefaultWidth;
			if(IsVertical)
			{
				int x=tabsBounds.IsEmpty?dispRect.X:tabsBounds.X;
				int width=tabsBounds.IsEmpty?dispRect.Width:tabsBounds.Width;
				m_TabSystemBox.Bounds=new Rectangle(x,dispRect.Bottom-length,width,length);
			}
			else
			{
				int y=tabsBounds.IsEmpty?dispRect.Y:tabsBounds.Y;
				int height=tabsBounds.IsEmpty?dispRect.Height:tabsBounds.Height;
				int x=IsRightToLeft?dispRect.X:dispRect.Right-length;
				m_TabSystemBox.Bounds=new Rectangle(x,y,length,height);
			}
		}

		private void InvokeSizeRecalculated()
		{
			if(SizeRecalculated!=null)
				SizeRecalculated(this,EventArgs.Empty);
		}

		/// <summary>
		/// Returns the visible tab at the point, or null.
		/// </summary>
		public TabItem HitTest(int x, int y)
		{
			EnsureRecalcSize();
			if(m_TabSystemBox.Visible && m_TabSystemBox.Bounds.Contains(x,y))
				return null;
			// The selected tab is painted on top, so it is hit first.
			if(m_SelectedTab!=null && m_SelectedTab.Visible && m_SelectedTab.DisplayRectangle.Contains(x,y))
				return m_SelectedTab;
			foreach(TabItem tab in m_Tabs)
			{
				if(tab.Visible && tab.DisplayRectangle.Contains(x,y))
					return tab;
			}
			return null;
		}

		/// <summary>
		/// Returns the bounds of the close button on a tab.
		/// </summary>
		private Rectangle GetTabCloseButtonBounds(TabItem tab)
		{
			Rectangle r=tab.DisplayRectangle;
			Size size=m_CloseButtonSize;
			bool atStart=m_CloseButtonPosition==eTabCloseButtonPosition.Left;
			if(IsVertical && !HorizontalTextOnVertical)
			{
				int x=r.X+(r.Width-size.Height)/2;
				int y=atStart?r.Y+TabItemLayoutManager.TextMargin:r.Bottom-TabItemLayoutManager.TextMargin-size.Width;
				return new Rectangle(x,y,size.Height,size.Width);
			}
			else
			{
				int y=r.Y+(r.Height-size.Height)/2;
				int x=atStart?r.X+TabItemLayoutManager.TextMargin:r.Right-TabItemLayoutManager.TextMargin-size.Width;
				return new Rectangle(x,y,size.Width,size.Height);
			}
		}
		#endregion

		#region Methods.Selection
		private void SelectTab(TabItem tab, eEventSource source)
		{
			if(tab==m_SelectedTab)
				return;
			if(tab!=null && !m_Tabs.Contains(tab))
				return;

			TabStripTabChangingEventArgs changing=new TabStripTabChangingEventArgs(m_SelectedTab,tab,source);
			OnSelectedTabChanging(changing);
			if(changing.Cancel)
				return;
			ChangeSelectedTab(tab,source);
		}

		private void ChangeSelectedTab(TabItem tab, eEventSource source)
		{
			TabItem oldTab=m_SelectedTab;
			m_SelectedTab=tab;
			NeedRecalcSize=true;
			OnSelectedTabChanged(new TabStripTabChangedEventArgs(oldTab,tab,source));
		}

		protected virtual void OnSelectedTabChanging(TabStripTabChangingEventArgs e)
		{
			if(SelectedTabChanging!=null)
				SelectedTabChanging(this,e);
		}

		protected virtual void OnSelectedTabChanged(TabStripTabChangedEventArgs e)
		{
			if(SelectedTabChanged!=null)
				SelectedTabChanged(this,e);
		}

		internal void OnTabAdded(TabItem tab)
		{
			tab.SetParent(this);
			NeedRecalcSize=true;
			if(m_SelectedTab==null && tab.Visible)
				SelectTab(tab,eEventSource.Code);
		}

		internal void OnTabRemoved(TabItem tab, int index)
		{
			tab.SetParent(null);
			NeedRecalcSize=true;
			TabRemoved?.Invoke(tab,EventArgs.Empty);
			if(tab!=m_SelectedTab)
				return;
			// A removed tab cannot stay selected: the tab now at its place, or the last one, takes over.
			TabItem next=null;
			if(m_Tabs.Count>0)
				next=m_Tabs[Math.Min(index,m_Tabs.Count-1)];
			OnSelectedTabChanging(new TabStripTabChangingEventArgs(m_SelectedTab,next,eEventSource.Code));
			ChangeSelectedTab(next,eEventSource.Code);
		}

		internal void OnTabsCleared()
		{
			m_ScrollOffset=0;
			NeedRecalcSize=true;
			if(m_SelectedTab!=null)
				ChangeSelectedTab(null,eEventSource.Code);
		}
		#endregion

		#region Methods.Actions
		private void CloseTab(TabItem tab, eEventSource source)
		{
			TabStripActionEventArgs e=new TabStripActionEventArgs(source);
			if(TabItemClose!=null)
				TabItemClose(tab,e);
			if(!e.Cancel && m_Tabs.Contains(tab))
				m_Tabs.Remove(tab);
		}

		/// <summary>
		/// Scrolls the tabs by one tab back or forward.
		/// </summary>
		private void Navigate(bool forward)
		{
			TabStripActionEventArgs e=new TabStripActionEventArgs(eEventSource.Mouse);
			UserActionEventHandler handler=forward?NavigateForward:NavigateBack;
			if(handler!=null)
				handler(this,e);
			if(e.Cancel)
				return;

			EnsureRecalcSize();
			bool vertical=IsVertical;
			Rectangle disp=this.ClientRectangle;
			int start=vertical?disp.Y:disp.X;
			int visibleLength=(vertical?disp.Height:disp.Width)-(m_TabSystemBox.Visible?m_TabSystemBox.DefaultWidth:0);

			// Tab starts measured from the unscrolled start of the strip.
			List<int> starts=new List<int>();
			int end=0;
			foreach(TabItem tab in m_Tabs)
			{
				if(!tab.Visible)
					continue;
				Rectangle r=tab.DisplayRectangle;
				int s=(vertical?r.Y:r.X)+m_ScrollOffset-start;
				starts.Add(s);
				end=Math.Max(end,s+(vertical?r.Height:r.Width));
			}
			starts.Sort();

			int offset=m_ScrollOffset;
			if(forward)
			{
				if(end-offset>visibleLength)
				{
					foreach(int s in starts)
					{
						if(s>offset)
						{
							offset=s;
							break;
						}
					}
				}
			}
			else
			{
				int previous=0;
				foreach(int s in starts)
				{
					if(s<offset)
						previous=s;
				}
				offset=previous;
			}
			if(offset!=m_ScrollOffset)
			{
				m_ScrollOffset=offset;
				NeedRecalcSize=true;
			}
		}
		#endregion

		#region Methods.Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			if(m_NeedRecalcSize)
				RecalcSize(e.Graphics,this.ClientRectangle);

			Graphics g=e.Graphics;
			using(SolidBrush back=new SolidBrush(this.BackColor))
				g.FillRectangle(back,this.ClientRectangle);

			// The line between the tabs and the content they select.
			Rectangle client=this.ClientRectangle;
			using(Pen border=new Pen(SystemColors.ControlDark))
			{
				if(m_Alignment==eTabStripAlignment.Top)
					g.DrawLine(border,client.Left,client.Bottom-1,client.Right,client.Bottom-1);
				else if(m_Alignment==eTabStripAlignment.Bottom)
					g.DrawLine(border,client.Left,client.Top,client.Right,client.Top);
				else if(m_Alignment==eTabStripAlignment.Left)
					g.DrawLine(border,client.Right-1,client.Top,client.Right-1,client.Bottom);
				else
					g.DrawLine(border,client.Left,client.Top,client.Left,client.Bottom);
			}

			foreach(TabItem tab in m_Tabs)
			{
				if(tab.Visible && tab!=m_SelectedTab)
					PaintTab(g,tab);
			}
			if(m_SelectedTab!=null && m_SelectedTab.Visible)
				PaintTab(g,m_SelectedTab);

			m_TabSystemBox.Paint(g,this.BackColor,this.ForeColor);
			base.OnPaint(e);
		}

		private void PaintTab(Graphics g, TabItem tab)
		{
			Rectangle r=tab.DisplayRectangle;
			if(r.Width<=0 || r.Height<=0)
				return;
			bool selected=tab==m_SelectedTab;

			Color fill=selected?SystemColors.Window:this.BackColor;
			using(SolidBrush brush=new SolidBrush(fill))
				g.FillRectangle(brush,r);

			// The tab is open on the side of the content; flat tabs show a border only when selected.
			if(selected || m_Style!=eTabStripStyle.Flat2013)
			{
				using(Pen pen=new Pen(SystemColors.ControlDark))
				{
					int right=r.Right-1;
					int bottom=r.Bottom-1;
					if(m_Alignment!=eTabStripAlignment.Bottom)
						g.DrawLine(pen,r.Left,r.Top,right,r.Top);
					if(m_Alignment!=eTabStripAlignment.Top)
						g.DrawLine(pen,r.Left,bottom,right,bottom);
					if(m_Alignment!=eTabStripAlignment.Right)
						g.DrawLine(pen,r.Left,r.Top,r.Left,bottom);
					if(m_Alignment!=eTabStripAlignment.Left)
						g.DrawLine(pen,right,r.Top,right,bottom);
				}
			}

			bool verticalText=IsVertical && !HorizontalTextOnVertical;
			Rectangle textBounds=r;
			if(m_CloseButtonOnTabs)
			{
				Rectangle close=GetTabCloseButtonBounds(tab);
				using(Pen pen=new Pen(this.ForeColor,1.5f))
					TabSystemBox.PaintCross(g,pen,close);
				int room=(verticalText?close.Height:close.Width)+TabItemLayoutManager.CloseButtonSpacing;
				if(verticalText)
				{
					textBounds.Height-=room;
					if(m_CloseButtonPosition==eTabCloseButtonPosition.Left)
						textBounds.Y+=room;
				}
				else
				{
					textBounds.Width-=room;
					if(m_CloseButtonPosition==eTabCloseButtonPosition.Left)
						textBounds.X+=room;
				}
			}

			using(StringFormat format=new StringFormat(StringFormatFlags.NoWrap))
			using(SolidBrush textBrush=new SolidBrush(this.ForeColor))
			{
				format.Alignment=StringAlignment.Center;
				format.LineAlignment=StringAlignment.Center;
				format.Trimming=StringTrimming.EllipsisCharacter;
				if(verticalText)
					format.FormatFlags|=StringFormatFlags.DirectionVertical;
				if(IsRightToLeft)
					format.FormatFlags|=StringFormatFlags.DirectionRightToLeft;
				g.DrawString(tab.Text,GetTabFont(tab),textBrush,textBounds,format);
			}
		}
		#endregion

		#region Methods.Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button!=MouseButtons.Left)
				return;
			EnsureRecalcSize();

			if(m_TabSystemBox.Visible && m_TabSystemBox.Bounds.Contains(e.X,e.Y))
			{
				if(m_TabSystemBox.BackButtonBounds.Contains(e.X,e.Y))
					Navigate(false);
				else if(m_TabSystemBox.ForwardButtonBounds.Contains(e.X,e.Y))
					Navigate(true);
				else if(m_TabSystemBox.CloseButtonBounds.Contains(e.X,e.Y) && m_SelectedTab!=null)
					CloseTab(m_SelectedTab,eEventSource.Mouse);
				return;
			}

			TabItem tab=HitTest(e.X,e.Y);
			if(tab==null)
				return;
			if(m_CloseButtonOnTabs && GetTabCloseButtonBounds(tab).Contains(e.X,e.Y))
			{
				CloseTab(tab,eEventSource.Mouse);
				return;
			}
			SelectTab(tab,eEventSource.Mouse);
		}
		#endregion

		#region Methods.Override
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			NeedRecalcSize=true;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			NeedRecalcSize=true;
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			NeedRecalcSize=true;
		}
		#endregion
	}
}
