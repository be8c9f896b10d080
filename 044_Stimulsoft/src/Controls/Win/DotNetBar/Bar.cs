using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A toolbar, menu bar or status bar: a control that lays out its items in a row (or a column),
	/// paints them and passes the mouse and the keyboard shortcuts on to them.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("ItemClick")]
	public partial class Bar: Control, ISupportInitialize
	{
		#region Fields
		private readonly BarItems m_Items;
		private BaseItem m_MouseOverItem=null;
		private BaseItem m_MouseDownItem=null;
		private bool m_Initializing=false;
		private bool m_InLayout=false;
		private ToolTip m_ToolTip=null;
		#endregion

		#region Constructors
		public Bar()
		{
			m_Items=new BarItems(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
		}

		public Bar(string text): this()
		{
			Text=text;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the items of the bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SubItemsCollection Items
		{
			get {return m_Items.SubItems;}
		}

		/// <summary>
		/// Gets the items that the bar lays out and shows.
		/// </summary>
		protected virtual SubItemsCollection DisplayedItems
		{
			get {return Items;}
		}

		/// <summary>
		/// Gets or sets the kind of the bar.
		/// </summary>
		[DefaultValue(eBarType.Toolbar)]
		public eBarType BarType { get; set; } = eBarType.Toolbar;

		/// <summary>
		/// Gets or sets the side of its container where the bar docks.
		/// </summary>
		[DefaultValue(eDockSide.None)]
		public eDockSide DockSide { get; set; } = eDockSide.None;

		/// <summary>
		/// Gets or sets the height of the tab strip of a docked bar.
		/// </summary>
		[DefaultValue(0)]
		public int DockTabStripHeight { get; set; }

		/// <summary>
		/// Gets or sets whether the bar can hide itself when docked.
		/// </summary>
		[DefaultValue(false)]
		public bool CanAutoHide { get; set; }

		/// <summary>
		/// Gets or sets whether the bar can be undocked.
		/// </summary>
		[DefaultValue(true)]
		public bool CanUndock { get; set; } = true;

		/// <summary>
		/// Gets or sets the space above the items.
		/// </summary>
		[DefaultValue(1)]
		public int PaddingTop { get; set; } = 1;

		/// <summary>
		/// Gets or sets the space below the items.
		/// </summary>
		[DefaultValue(1)]
		public int PaddingBottom { get; set; } = 1;

		/// <summary>
		/// Gets or sets the space before the first item.
		/// </summary>
		[DefaultValue(2)]
		public int PaddingLeft { get; set; } = 2;

		/// <summary>
		/// Gets or sets the space after the last item.
		/// </summary>
		[DefaultValue(2)]
		public int PaddingRight { get; set; } = 2;

		/// <summary>
		/// Gets or sets whether the corners of the bar are rounded.
		/// </summary>
		[DefaultValue(true)]
		public bool RoundCorners { get; set; } = true;

		/// <summary>
		/// Gets the colors the bar is drawn with.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorScheme ColorScheme { get; } = new ColorScheme();

		/// <summary>
		/// Gets or sets the color of the line drawn under a single-line bar (Empty: none).
		/// </summary>
		public System.Drawing.Color SingleLineColor { get; set; } = System.Drawing.Color.Empty;

		/// <summary>
		/// Gets or sets whether the bar takes the whole width of its dock side.
		/// </summary>
		[DefaultValue(false)]
		public bool Stretch { get; set; }

		/// <summary>
		/// Gets or sets the visual style of the bar.
		/// </summary>
		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>
		/// Gets or sets whether the items wrap to a new line when the docked bar is too narrow.
		/// </summary>
		[DefaultValue(false)]
		public bool WrapItemsDock { get; set; }

		/// <summary>
		/// Gets or sets the image list the items take their ImageIndex images from.
		/// </summary>
		[DefaultValue(null)]
		public ImageList Images { get; set; }

		/// <summary>
		/// Gets or sets the orientation in which the items are laid out.
		/// </summary>
		[DefaultValue(eOrientation.Horizontal)]
		public eOrientation LayoutOrientation { get; set; } = eOrientation.Horizontal;
		#endregion

		#region Methods
		public void BeginInit()
		{
			m_Initializing=true;
		}

		public void EndInit()
		{
			m_Initializing=false;
			RecalcLayout();
		}

		/// <summary>
		/// Lays the items out anew and repaints the bar; a bar docked at the top or bottom takes
		/// the height of its items.
		/// </summary>
		public virtual void RecalcLayout()
		{
			if(m_Initializing || m_InLayout) return;
			if(LayoutType==eLayoutType.DockContainer)
			{
				LayoutDockContainer();
				return;
			}
			m_InLayout=true;
			try
			{
				var size=LayoutItems(ClientRectangle);
				if(AutoSizeHeight && size.Height>0 && Height!=size.Height) Height=size.Height;
			}
			finally
			{
				m_InLayout=false;
			}
			Invalidate();
		}

		/// <summary>
		/// Gets whether the bar sets its own height from its items.
		/// </summary>
		protected virtual bool AutoSizeHeight
		{
			get {return Dock==DockStyle.Top || Dock==DockStyle.Bottom;}
		}

		/// <summary>
		/// Places the visible items in the area and returns the size they take.
		/// </summary>
		internal Size LayoutItems(Rectangle area)
		{
			var items=DisplayedItems;
			var vertical=LayoutOrientation==eOrientation.Vertical;
			var height=0;
			var width=0;
			foreach(BaseItem item in items)
			{
				if(!item.Visible) continue;
				item.Orientation=LayoutOrientation;
				item.RecalcSize();
				height=Math.Max(height, item.Bounds.Height);
				width=Math.Max(width, item.Bounds.Width);
			}

			if(vertical)
			{
				var y=area.Y+PaddingTop;
				foreach(BaseItem item in items)
				{
					if(!item.Visible) continue;
					if(item.BeginGroup) y+=5;
					item.Bounds=new Rectangle(area.X+PaddingLeft, y, Math.Max(width, area.Width-PaddingLeft-PaddingRight), item.Bounds.Height);
					y+=item.Bounds.Height;
				}
				return new Size(width+PaddingLeft+PaddingRight, y+PaddingBottom-area.Y);
			}

			var top=area.Y+PaddingTop;
			var left=area.X+PaddingLeft;
			foreach(BaseItem item in items)
			{
				if(!item.Visible || item.ItemAlignment==eItemAlignment.Far) continue;
				if(item.BeginGroup) left+=6;
				item.Bounds=new Rectangle(left, top+(height-item.Bounds.Height)/2, item.Bounds.Width, item.Bounds.Height);
				left+=item.Bounds.Width;
			}
			var right=area.Right-PaddingRight;
			for(var index=items.Count-1; index>=0; index--)
			{
				var item=items[index];
				if(!item.Visible || item.ItemAlignment!=eItemAlignment.Far) continue;
				right-=item.Bounds.Width;
				item.Bounds=new Rectangle(Math.Max(right, left), top+(height-item.Bounds.Height)/2, item.Bounds.Width, item.Bounds.Height);
				if(item.BeginGroup) right-=6;
			}
			return new Size(left+PaddingRight-area.X, height+PaddingTop+PaddingBottom);
		}

		/// <summary>
		/// Finds the item at a point of the bar.
		/// </summary>
		public BaseItem GetItemAt(Point p)
		{
			foreach(BaseItem item in DisplayedItems)
			{
				var found=item.HitTest(p);
				if(found!=null) return found;
			}
			return null;
		}

		/// <summary>
		/// Runs the item whose shortcut is the key combination; returns true when one ran.
		/// </summary>
		public bool ProcessShortcut(Keys keyData)
		{
			var item=FindShortcut(Items, (eShortcut)keyData);
			if(item==null) return false;
			item.RaiseClick(new Events.EventSourceArgs(eEventSource.Keyboard, (eShortcut)keyData));
			return true;
		}

		private static BaseItem FindShortcut(SubItemsCollection items, eShortcut shortcut)
		{
			foreach(BaseItem item in items)
			{
				if(item.Visible && item.Enabled && item.Shortcuts.Contains(shortcut)) return item;
				var found=FindShortcut(item.SubItems, shortcut);
				if(found!=null) return found;
			}
			return null;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			return ProcessShortcut(keyData) || base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			ShortcutDispatcher.Register(this, () => new[] {Items});
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			ShortcutDispatcher.Unregister(this);
			base.OnHandleDestroyed(e);
		}

		protected virtual void PaintBackground(Graphics g)
		{
			g.Clear(BackColor);
		}

		/// <summary>
		/// Draws the border of the bar over its background; the bar itself draws none.
		/// </summary>
		protected virtual void PaintBarBorder(Graphics g)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(LayoutType==eLayoutType.DockContainer)
			{
				PaintDockContainer(e.Graphics);
				return;
			}
			PaintBackground(e.Graphics);
			PaintBarBorder(e.Graphics);
			var args=new ItemPaintArgs(this, e.Graphics);
			args.IsOnMenu=this is MenuPanel;
			foreach(BaseItem item in DisplayedItems)
			{
				if(!item.Visible) continue;
				if(item.BeginGroup)
				{
					var b=item.Bounds;
					if(LayoutOrientation==eOrientation.Vertical)
						e.Graphics.DrawLine(SystemPens.ControlDark, b.X+2, b.Y-3, b.Right-2, b.Y-3);
					else
						e.Graphics.DrawLine(SystemPens.ControlDark, b.X-3, b.Y+2, b.X-3, b.Bottom-2);
				}
				if(item.Bounds.IntersectsWith(e.ClipRectangle)) item.Paint(args);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			RecalcLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			RecalcLayout();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			RecalcLayout();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if(Visible) RecalcLayout();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var item=GetItemAt(e.Location);
			if(item!=m_MouseOverItem)
			{
				m_MouseOverItem?.InternalMouseLeave();
				m_MouseOverItem=item;
				item?.InternalMouseEnter();
				ShowTooltip(item);
			}
			item?.InternalMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_MouseOverItem?.InternalMouseLeave();
			m_MouseOverItem=null;
			ShowTooltip(null);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(LayoutType==eLayoutType.DockContainer)
			{
				DockContainerMouseDown(e);
				return;
			}
			m_MouseDownItem=GetItemAt(e.Location);
			m_MouseDownItem?.InternalMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var item=m_MouseDownItem;
			m_MouseDownItem=null;
			if(item!=null && item.Bounds.Contains(e.Location)) item.InternalMouseUp(e);
			else item?.InternalMouseLeave();
		}

		private void ShowTooltip(BaseItem item)
		{
			SuperTooltip.SetItemTooltip(ref m_ToolTip, this, item);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) m_ToolTip?.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region class BarItems
		/// <summary>
		/// The invisible root item whose sub items are the items of the bar.
		/// </summary>
		private class BarItems: BaseItem
		{
			private readonly Bar m_Bar;

			public BarItems(Bar bar)
			{
				m_Bar=bar;
				ContainerControl=bar;
			}

			protected internal override bool ShowsSubItemsInPopup
			{
				get {return false;}
			}

			public override void Refresh()
			{
				m_Bar.RecalcLayout();
			}
		}
		#endregion
	}
}
