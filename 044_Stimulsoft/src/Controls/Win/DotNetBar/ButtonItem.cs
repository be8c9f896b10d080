using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A button on a Bar or a popup menu. With sub items it opens them in a popup menu.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), DefaultEvent("Click")]
	public partial class ButtonItem: BaseItem
	{
		#region Fields
		private bool m_Checked=false;
		private Image m_Image=null;
		private int m_ImageIndex=-1;
		private bool m_ShowArrow=false;
		private MenuPanel m_Popup=null;
		private Font m_BoldFont;
		#endregion

		#region Constructors
		public ButtonItem()
		{
		}

		public ButtonItem(string name): base(name)
		{
		}

		public ButtonItem(string name, string text): base(name, text)
		{
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after Checked has changed.
		/// </summary>
		public event EventHandler CheckedChanged;

		/// <summary>
		/// Occurs before the popup with the sub items opens.
		/// </summary>
		public event DotNetBarManager.PopupOpenEventHandler PopupOpen;

		/// <summary>
		/// Occurs after the popup with the sub items has closed.
		/// </summary>
		public event EventHandler PopupClose;

		/// <summary>
		/// Occurs when the popup of the sub items is about to be shown.
		/// </summary>
		public event EventHandler PopupShowing;
		#endregion

		#region Properties.Static
		/// <summary>
		/// Gets or sets the background of the popup menus; empty takes the system color.
		/// </summary>
		public static Color CustomBackground { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the background of the items of the popup menus; empty takes the system color.
		/// </summary>
		public static Color CustomItemBackground { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the border of the popup menus; empty takes the system color.
		/// </summary>
		public static Color CustomItemBorder { get; set; } = Color.Empty;

		/// <summary>
		/// Gets or sets the color of the separators of the popup menus; empty takes the system color.
		/// </summary>
		public static Color CustomItemSeparator { get; set; } = Color.Empty;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether the button is checked (pressed).
		/// </summary>
		[DefaultValue(false)]
		public bool Checked
		{
			get {return m_Checked;}
			set
			{
				if(m_Checked==value) return;
				m_Checked=value;
				Invalidate();
				OnCheckedChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets whether a click toggles Checked.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoCheckOnClick { get; set; }

		/// <summary>
		/// Gets or sets whether a click on the button opens its sub items.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoExpandOnClick { get; set; }

		/// <summary>
		/// Gets or sets whether the text of the button is bold.
		/// </summary>
		[DefaultValue(false)]
		public bool FontBold { get; set; }

		/// <summary>
		/// Gets or sets whether the text of the button is bold while the mouse is over it.
		/// </summary>
		[DefaultValue(false)]
		public bool HotFontBold { get; set; }

		/// <summary>
		/// Gets the size of the open popup of the sub items; empty while none is open.
		/// </summary>
		[Browsable(false)]
		public Size PopupSize
		{
			get {return m_Popup!=null ? m_Popup.Size : Size.Empty;}
		}

		/// <summary>
		/// Gets or sets whether a click on a sub item closes the popup.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoCollapseOnClick { get; set; } = true;

		/// <summary>
		/// Gets or sets the image of the button.
		/// </summary>
		[DefaultValue(null)]
		public virtual Image Image
		{
			get
			{
				if(m_Image!=null) return m_Image;
				var bar=ContainerControl as Bar;
				if(m_ImageIndex>=0 && bar!=null && bar.Images!=null && m_ImageIndex<bar.Images.Images.Count)
					return bar.Images.Images[m_ImageIndex];
				return null;
			}
			set
			{
				m_Image=value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the index of the image in the image list of the Bar.
		/// </summary>
		[DefaultValue(-1)]
		public int ImageIndex
		{
			get {return m_ImageIndex;}
			set
			{
				m_ImageIndex=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the space on the left and right of the image.
		/// </summary>
		[DefaultValue(8)]
		public int ImagePaddingHorizontal { get; set; } = 8;

		/// <summary>
		/// Gets or sets the space above and below the image.
		/// </summary>
		[DefaultValue(6)]
		public int ImagePaddingVertical { get; set; } = 6;

		/// <summary>
		/// Gets or sets where the image stands relative to the text.
		/// </summary>
		[DefaultValue(eImagePosition.Left)]
		public eImagePosition ImagePosition { get; set; } = eImagePosition.Left;

		/// <summary>
		/// Gets or sets the image shown while the button is pressed or checked; null keeps Image.
		/// </summary>
		[DefaultValue(null)]
		public Image PressedImage { get; set; }

		/// <summary>
		/// Gets the size of the image area.
		/// </summary>
		[Browsable(false)]
		public Size ImageSize
		{
			get
			{
				var image=Image;
				return image!=null ? image.Size : new Size(16, 16);
			}
		}

		/// <summary>
		/// Gets or sets which image list of the container the image is taken from.
		/// </summary>
		[DefaultValue(eButtonImageListSelection.NotSet)]
		public eButtonImageListSelection ImageListSizeSelection { get; set; } = eButtonImageListSelection.NotSet;

		/// <summary>
		/// Gets or sets the width of the part that opens the sub items.
		/// </summary>
		[DefaultValue(12)]
		public int SubItemsExpandWidth { get; set; } = 12;

		/// <summary>
		/// Gets or sets what the button shows.
		/// </summary>
		[DefaultValue(eButtonStyle.Default)]
		public eButtonStyle ButtonStyle { get; set; } = eButtonStyle.Default;

		/// <summary>
		/// Gets or sets the side of the button on which its popup opens.
		/// </summary>
		[DefaultValue(ePopupSide.Default)]
		public ePopupSide PopupSide { get; set; } = ePopupSide.Default;

		/// <summary>
		/// Gets or sets how the sub items are shown when the button opens.
		/// </summary>
		[DefaultValue(ePopupType.Menu)]
		public ePopupType PopupType { get; set; } = ePopupType.Menu;

		/// <summary>
		/// Gets or sets whether a drop-down arrow is shown.
		/// </summary>
		[DefaultValue(false)]
		public virtual bool ShowArrow
		{
			get {return m_ShowArrow;}
			set {m_ShowArrow=value;}
		}

		/// <summary>
		/// Gets whether the button has a part that opens its sub items.
		/// </summary>
		[Browsable(false)]
		public virtual bool HasExpandPart
		{
			get {return ShowArrow || VisibleSubItems>0 && !IsOnMenu;}
		}

		/// <summary>
		/// Gets whether the mouse is over the button.
		/// </summary>
		[Browsable(false)]
		public bool IsMouseOver { get; private set; }

		/// <summary>
		/// Gets whether the left mouse button is down on the button.
		/// </summary>
		[Browsable(false)]
		public bool IsMouseDown { get; private set; }

		/// <summary>
		/// Gets or sets the symbol (a character of the symbol font) shown instead of the image.
		/// </summary>
		[DefaultValue("")]
		public string Symbol { get; set; } = "";

		/// <summary>
		/// Gets or sets the color of the symbol.
		/// </summary>
		public Color SymbolColor { get; set; } = SystemColors.ControlText;

		/// <summary>
		/// Gets or sets the color of the symbol of a disabled button.
		/// </summary>
		public Color SymbolColorDisabled { get; set; } = SystemColors.GrayText;

		/// <summary>
		/// Gets or sets the color of the text of an enabled button.
		/// </summary>
		public Color ForeColor { get; set; } = SystemColors.ControlText;

		/// <summary>
		/// Gets or sets the size of the symbol font; 0 takes the default size.
		/// </summary>
		[DefaultValue(0f)]
		public float SymbolSize { get; set; }

		/// <summary>
		/// Gets or sets how much larger than the image area the symbol is drawn.
		/// </summary>
		public Size SymbolIncrementSize { get; set; } = Size.Empty;

		/// <summary>
		/// Gets or sets the horizontal shift of the drop-down arrow.
		/// </summary>
		[DefaultValue(0)]
		public int DropArrowShift { get; set; }

		/// <summary>
		/// Gets or sets the least width of the image column of a popup menu.
		/// </summary>
		[DefaultValue(0)]
		public int MinimumSideBarWidthOnMenu { get; set; }

		/// <summary>
		/// Gets or sets whether the popup of the button is open.
		/// </summary>
		public override bool Expanded
		{
			get {return m_Popup!=null;}
			set
			{
				if(value==Expanded) return;
				if(value)
				{
					var container=ContainerControl;
					if(container==null) return;
					var bounds=Bounds;
					var point=PopupSide==ePopupSide.Top ? new Point(bounds.Left, bounds.Top) :
						IsOnMenu || PopupSide==ePopupSide.Right ? new Point(bounds.Right, bounds.Top) : new Point(bounds.Left, bounds.Bottom);
					Popup(container.PointToScreen(point));
				}
				else ClosePopup();
			}
		}

		private int VisibleSubItems
		{
			get
			{
				var count=0;
				foreach(BaseItem item in SubItems)
					if(item.Visible) count++;
				return count;
			}
		}
		#endregion

		#region Methods
		protected virtual void OnCheckedChanged(EventArgs e)
		{
			CheckedChanged?.Invoke(this, e);
		}

		protected virtual void OnPopupOpen(PopupOpenEventArgs e)
		{
			PopupOpen?.Invoke(this, e);
		}

		/// <summary>
		/// Opens the sub items in a popup menu at a point of the screen.
		/// </summary>
		public virtual void Popup(Point screenPoint)
		{
			if(m_Popup!=null) return;
			var e=new PopupOpenEventArgs();
			OnPopupOpen(e);
			if(e.Cancel || VisibleSubItems==0) return;

			OnExpandChange(EventArgs.Empty);
			if(VisibleSubItems==0) return;

			m_Popup=new MenuPanel(this);
			if(ContainerControl!=null) m_Popup.Font=ContainerControl.Font;
			PopupShowing?.Invoke(this, EventArgs.Empty);
			m_Popup.Closed+=(s, a) =>
			{
				m_Popup=null;
				Invalidate();
				PopupClose?.Invoke(this, EventArgs.Empty);
				OnExpandChange(EventArgs.Empty);
			};
			if(PopupSide==ePopupSide.Top) screenPoint.Y-=m_Popup.PopupHeight;
			m_Popup.Show(screenPoint);
			Invalidate();
		}

		/// <summary>
		/// Opens the sub items as a popup menu at a point of the screen.
		/// </summary>
		public void PopupMenu(Point screenPoint)
		{
			Popup(screenPoint);
		}

		/// <summary>
		/// Closes the popup of the button.
		/// </summary>
		public void ClosePopup()
		{
			m_Popup?.ClosePopup();
		}

		/// <summary>
		/// Closes every popup menu from this item up to the top one.
		/// </summary>
		internal void CollapseAll()
		{
			BaseItem item=this;
			while(item!=null)
			{
				(item as ButtonItem)?.ClosePopup();
				item=item.Parent;
			}
		}

		protected internal override void RaiseClick(EventArgs e)
		{
			if(!Enabled) return;
			if(AutoCheckOnClick) Checked=!Checked;
			base.RaiseClick(e);
		}

		/// <summary>
		/// Gets the font the button paints its text with.
		/// </summary>
		protected Font GetFont(ItemPaintArgs e, bool useDefault)
		{
			var font=e!=null && e.Font!=null && !useDefault ? e.Font : GetFont();
			if(!FontBold && !(HotFontBold && IsMouseOver) || font.Bold) return font;
			if(m_BoldFont==null || m_BoldFont.Name!=font.Name || m_BoldFont.Size!=font.Size)
				m_BoldFont=new Font(font, font.Style | FontStyle.Bold);
			return m_BoldFont;
		}

		public override void RecalcSize()
		{
			var text=ButtonStyle==eButtonStyle.Default && Image!=null && IsOnBar ? "" : Text;
			var textSize=string.IsNullOrEmpty(text) ? Size.Empty : TextRenderer.MeasureText(text, GetFont(null, true));
			var imageSize=Image!=null || !string.IsNullOrEmpty(Symbol) || IsOnMenu ? ImageSize : Size.Empty;
			var top=ImagePosition==eImagePosition.Top && !IsOnMenu;
			var width=top ? Math.Max(imageSize.Width, textSize.Width)+8 : imageSize.Width+textSize.Width+(imageSize.IsEmpty || textSize.IsEmpty ? 0 : 4)+8;
			if(IsOnMenu) width+=24;
			if(HasExpandPart) width+=SystemInformation.VerticalScrollBarWidth;
			var height=top ? imageSize.Height+textSize.Height+10 : Math.Max(Math.Max(imageSize.Height, textSize.Height)+8, 22);
			Bounds=new Rectangle(Bounds.Location, new Size(FixedSize.Width>0 ? FixedSize.Width : width, FixedSize.Height>0 ? FixedSize.Height : height));
		}

		public override void Paint(ItemPaintArgs e)
		{
			RenderButton(e);
		}

		/// <summary>
		/// Draws the button: its background when hot, checked or open, its image, text and arrow.
		/// </summary>
		protected virtual void RenderButton(ItemPaintArgs e)
		{
			var g=e.Graphics;
			var bounds=Bounds;
			if(Enabled && (IsMouseOver || Checked || Expanded))
			{
				using(var brush=new SolidBrush(IsMouseDown || Expanded ? SystemColors.ControlDark : Checked ? SystemColors.ControlLight : SystemColors.ButtonHighlight))
					g.FillRectangle(brush, bounds);
				g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width-1, bounds.Height-1);
			}

			var image=PressedImage!=null && (IsMouseDown || Checked) ? PressedImage : Image;
			if(ImagePosition==eImagePosition.Top && !IsOnMenu)
			{
				var imageTop=new Rectangle(bounds.X+(bounds.Width-ImageSize.Width)/2, bounds.Y+4, ImageSize.Width, ImageSize.Height);
				if(image!=null) g.DrawImage(image, imageTop);
				TextRenderer.DrawText(g, Text, GetFont(e, false), new Rectangle(bounds.X, imageTop.Bottom+2, bounds.Width, bounds.Bottom-imageTop.Bottom-2),
					Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top);
				return;
			}

			var x=bounds.X+4;
			if(image!=null)
			{
				var rect=new Rectangle(x, bounds.Y+(bounds.Height-ImageSize.Height)/2, ImageSize.Width, ImageSize.Height);
				if(Enabled) g.DrawImage(image, rect);
				else ControlPaint.DrawImageDisabled(g, image, rect.X, rect.Y, Color.Transparent);
				x=rect.Right+4;
			}
			else if(IsOnMenu) x+=ImageSize.Width+4;
			if(IsOnMenu) x+=20;

			var text=ButtonStyle==eButtonStyle.Default && image!=null && IsOnBar ? "" : Text;
			if(!string.IsNullOrEmpty(text))
			{
				var rect=new Rectangle(x, bounds.Y, bounds.Right-x, bounds.Height);
				TextRenderer.DrawText(g, text, GetFont(e, false), rect, Enabled ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}

			if(HasExpandPart || IsOnMenu && VisibleSubItems>0)
			{
				var cx=bounds.Right-9;
				var cy=bounds.Y+bounds.Height/2;
				var points=IsOnMenu ?
					new[] {new Point(cx-2, cy-4), new Point(cx+2, cy), new Point(cx-2, cy+4)} :
					new[] {new Point(cx-4, cy-2), new Point(cx+4, cy-2), new Point(cx, cy+2)};
				g.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, points);
			}
		}

		protected internal override void InternalMouseEnter()
		{
			IsMouseOver=true;
			Invalidate();
			// The mouse on an item of a menu closes the sub menu another item of it has open.
			if(IsOnMenu && Parent!=null)
				foreach(BaseItem item in Parent.SubItems)
					if(item!=this) item.Expanded=false;
			if(IsOnMenu && VisibleSubItems>0 && Enabled) Expanded=true;
		}

		protected internal override void InternalMouseLeave()
		{
			IsMouseOver=false;
			IsMouseDown=false;
			Invalidate();
		}

		protected internal override void InternalMouseDown(MouseEventArgs e)
		{
			base.InternalMouseDown(e);
			if(e.Button!=MouseButtons.Left || !Enabled) return;
			IsMouseDown=true;
			Invalidate();

			if(VisibleSubItems==0 || !ShowSubItems) return;
			var onArrow=e.X>=Bounds.Right-SystemInformation.VerticalScrollBarWidth;
			// A click on an item of a menu opens its sub menu, as the mouse over it does (under Mono the click has just
			// closed the sub menu that the mouse opened: it falls outside that drop-down, which holds the keyboard capture).
			if(IsOnMenu) Expanded=true;
			else if(AutoExpandOnClick || onArrow || ShowArrow)
				Expanded=!Expanded;
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
			var wasDown=IsMouseDown;
			IsMouseDown=false;
			Invalidate();
			if(e.Button!=MouseButtons.Left || !Enabled || !wasDown) return;
			if(VisibleSubItems>0 && ShowSubItems && (IsOnMenu || AutoExpandOnClick || ShowArrow || e.X>=Bounds.Right-SystemInformation.VerticalScrollBarWidth))
				return;

			var parent=Parent as ButtonItem;
			if(IsOnMenu && parent!=null && parent.AutoCollapseOnClick)
				parent.CollapseAll();
			RaiseClick(new Events.EventSourceArgs(eEventSource.Mouse));
		}
		#endregion
	}
}
