using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar.Rendering;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A ribbon: a strip with the quick access toolbar, the tabs and the other items, and under it
	/// the panel of the selected tab.
	/// </summary>
	[ToolboxItem(true)]
	public class RibbonControl: Control
	{
		#region Fields
		private readonly StripItems m_Items;
		private readonly StripItems m_QatItems;
		private RibbonTabItem m_SelectedTab=null;
		private BaseItem m_MouseOverItem=null;
		private BaseItem m_MouseDownItem=null;
		private bool m_InLayout=false;
		private ToolTip m_ToolTip=null;
		#endregion

		#region Constructors
		public RibbonControl()
		{
			m_Items=new StripItems(this);
			m_QatItems=new StripItems(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the selected tab has changed.
		/// </summary>
		public event EventHandler SelectedRibbonTabChanged;

		/// <summary>
		/// Occurs after RibbonLayoutType has changed.
		/// </summary>
		public event EventHandler RibbonTypeChanged;

		/// <summary>
		/// Occurs after the user has added an item to the quick access toolbar.
		/// </summary>
		public event EventHandler AfterAddItemToQuickAccessToolbar;

		/// <summary>
		/// Occurs after the user has removed an item from the quick access toolbar.
		/// </summary>
		public event EventHandler AfterRemoveItemFromQuickAccessToolbar;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the items of the strip: the tabs and the other items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SubItemsCollection Items
		{
			get {return m_Items.SubItems;}
		}

		/// <summary>
		/// Gets the items of the quick access toolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SubItemsCollection QuickToolbarItems
		{
			get {return m_QatItems.SubItems;}
		}

		/// <summary>
		/// Gets the strip of the ribbon.
		/// </summary>
		[Browsable(false)]
		public RibbonStrip RibbonStrip { get; } = new RibbonStrip();

		/// <summary>
		/// Gets the texts of the ribbon.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonLocalization SystemText { get; } = new RibbonLocalization();

		/// <summary>
		/// Gets the groups of contextual tabs.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<RibbonTabItemGroup> TabGroups { get; } = new List<RibbonTabItemGroup>();

		[DefaultValue(true)]
		public bool TabGroupsVisible { get; set; } = true;

		[DefaultValue(14)]
		public int TabGroupHeight { get; set; } = 14;

		/// <summary>
		/// Gets or sets whether the ribbon shows the caption of its form.
		/// </summary>
		[DefaultValue(false)]
		public bool CaptionVisible { get; set; }

		/// <summary>
		/// Gets or sets whether the user can customize the ribbon.
		/// </summary>
		[DefaultValue(true)]
		public bool CanCustomize { get; set; } = true;

		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		[DefaultValue(eOffice2007ColorScheme.Blue)]
		public eOffice2007ColorScheme Office2007ColorTable { get; set; } = eOffice2007ColorScheme.Blue;

		/// <summary>
		/// Gets or sets the font of the key tips.
		/// </summary>
		[DefaultValue(null)]
		public Font KeyTipsFont { get; set; }

		/// <summary>
		/// Gets or sets the font of the tabs of the strip; null takes the font of the ribbon.
		/// </summary>
		[DefaultValue(null)]
		public Font RibbonStripFont { get; set; }

		/// <summary>
		/// Gets or sets how the ribbon shows its tabs and bars.
		/// </summary>
		[DefaultValue(RibbonLayoutType.RibbonOffice2007)]
		public RibbonLayoutType RibbonLayoutType
		{
			get {return m_LayoutType;}
			set
			{
				if(m_LayoutType==value) return;
				m_LayoutType=value;
				// Laid out once the handlers have put the bars' items for the layout (and resumed the panels' layout).
				RibbonTypeChanged?.Invoke(this, EventArgs.Empty);
				RecalcLayout();
			}
		}
		private RibbonLayoutType m_LayoutType=RibbonLayoutType.RibbonOffice2007;

		/// <summary>
		/// Gets or sets whether the panel of the selected tab is shown.
		/// </summary>
		[DefaultValue(true)]
		public bool Expanded
		{
			get {return m_Expanded;}
			set
			{
				m_Expanded=value;
				RecalcLayout();
			}
		}
		private bool m_Expanded=true;

		/// <summary>
		/// Gets or sets the selected tab.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public RibbonTabItem SelectedRibbonTabItem
		{
			get {return m_SelectedTab;}
			set
			{
				if(m_SelectedTab==value) return;
				var old=m_SelectedTab;
				m_SelectedTab=value;
				if(old!=null) old.Checked=false;
				if(value!=null) value.Checked=true;
				RecalcLayout();
				SelectedRibbonTabChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the layout of the quick access toolbar: the names of its items.
		/// </summary>
		[Browsable(false), DefaultValue("")]
		public string QatLayout
		{
			get
			{
				var names=new List<string>();
				foreach(BaseItem item in QuickToolbarItems)
					if(!string.IsNullOrEmpty(item.Name)) names.Add(item.Name);
				return string.Join(",", names.ToArray());
			}
			set
			{
				var names=new List<string>((value ?? "").Split(','));
				foreach(BaseItem item in QuickToolbarItems)
					if(!string.IsNullOrEmpty(item.Name)) item.Visible=names.Contains(item.Name);
				RecalcLayout();
			}
		}

		private int StripHeight
		{
			get {return Math.Max((RibbonStripFont ?? Font).Height+12, 28);}
		}

		/// <summary>
		/// Gets the area under the strip, where the docked panels stand.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get {return new Rectangle(0, StripHeight, ClientSize.Width, Math.Max(0, ClientSize.Height-StripHeight));}
		}

		private int PanelHeight
		{
			get
			{
				if(!m_Expanded) return 0;
				var height=0;
				foreach(Control control in Controls)
					if(control is RibbonPanel) height=Math.Max(height, control.Height);
				return height;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Adds an item to the quick access toolbar.
		/// </summary>
		public void AddItemToQuickAccessToolbar(BaseItem item)
		{
			QuickToolbarItems.Add(item);
			AfterAddItemToQuickAccessToolbar?.Invoke(item, EventArgs.Empty);
		}

		/// <summary>
		/// Removes an item from the quick access toolbar.
		/// </summary>
		public void RemoveItemFromQuickAccessToolbar(BaseItem item)
		{
			QuickToolbarItems.Remove(item);
			AfterRemoveItemFromQuickAccessToolbar?.Invoke(item, EventArgs.Empty);
		}

		/// <summary>
		/// Sets the height of the ribbon from its strip and its panels.
		/// </summary>
		public void RecalcHeight()
		{
			var height=StripHeight+PanelHeight;
			if(Height!=height) Height=height;
		}

		/// <summary>
		/// Lays the strip out and shows the panel of the selected tab.
		/// </summary>
		public void RecalcLayout()
		{
			if(m_InLayout) return;
			m_InLayout=true;
			try
			{
				if(m_SelectedTab==null || !Items.Contains(m_SelectedTab) || !m_SelectedTab.Visible)
				{
					foreach(BaseItem item in Items)
					{
						var tab=item as RibbonTabItem;
						if(tab!=null && tab.Visible)
						{
							m_SelectedTab=tab;
							tab.Checked=true;
							break;
						}
					}
				}

				RecalcHeight();
				LayoutStrip();

				var panelArea=new Rectangle(0, StripHeight, ClientSize.Width, Math.Max(0, ClientSize.Height-StripHeight));
				foreach(Control control in Controls)
				{
					var panel=control as RibbonPanel;
					if(panel==null) continue;
					var show=m_Expanded && m_SelectedTab!=null && m_SelectedTab.Panel==panel;
					if(show)
					{
						panel.Bounds=panelArea;
						panel.Visible=true;
						panel.BringToFront();
						panel.LayoutRibbons();
					}
					else panel.Visible=false;
				}
			}
			finally
			{
				m_InLayout=false;
			}
			Invalidate();
		}

		private void LayoutStrip()
		{
			var height=StripHeight;
			var left=2;
			foreach(BaseItem item in QuickToolbarItems)
			{
				if(!item.Visible) continue;
				item.RecalcSize();
				item.Bounds=new Rectangle(left, (height-item.Bounds.Height)/2, item.Bounds.Width, item.Bounds.Height);
				left+=item.Bounds.Width;
			}
			if(left>2) left+=RibbonStrip.OffsetCaptionContainer;

			var right=ClientSize.Width-2;
			for(var index=Items.Count-1; index>=0; index--)
			{
				var item=Items[index];
				if(!item.Visible || item is RibbonTabItem || item.ItemAlignment!=eItemAlignment.Far) continue;
				item.RecalcSize();
				right-=item.Bounds.Width;
				item.Bounds=new Rectangle(right, (height-item.Bounds.Height)/2, item.Bounds.Width, item.Bounds.Height);
			}

			foreach(BaseItem item in Items)
			{
				if(!item.Visible || !(item is RibbonTabItem) && item.ItemAlignment==eItemAlignment.Far) continue;
				item.RecalcSize();
				var y=item is RibbonTabItem ? height-item.Bounds.Height : (height-item.Bounds.Height)/2;
				item.Bounds=new Rectangle(left, y, item.Bounds.Width, item.Bounds.Height);
				left+=item.Bounds.Width+2;
			}
		}

		private BaseItem GetItemAt(Point p)
		{
			foreach(BaseItem item in QuickToolbarItems)
			{
				var found=item.HitTest(p);
				if(found!=null) return found;
			}
			foreach(BaseItem item in Items)
			{
				var found=item.HitTest(p);
				if(found!=null) return found;
			}
			return null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var g=e.Graphics;
			g.Clear(BackColor);
			var height=StripHeight;
			g.DrawLine(SystemPens.ControlDark, 0, height-1, Width, height-1);
			var args=new ItemPaintArgs(this, g);
			if(RibbonStripFont!=null) args.Font=RibbonStripFont;
			foreach(BaseItem item in QuickToolbarItems)
				if(item.Visible) item.Paint(args);
			foreach(BaseItem item in Items)
				if(item.Visible) item.Paint(args);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			RecalcLayout();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			RecalcLayout();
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
				SuperTooltip.SetItemTooltip(ref m_ToolTip, this, item);
			}
			item?.InternalMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_MouseOverItem?.InternalMouseLeave();
			m_MouseOverItem=null;
			SuperTooltip.SetItemTooltip(ref m_ToolTip, this, null);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_MouseDownItem=GetItemAt(e.Location);
			m_MouseDownItem?.InternalMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var item=m_MouseDownItem;
			m_MouseDownItem=null;
			if(item!=null && item.Bounds.Contains(e.Location)) item.InternalMouseUp(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			ShortcutDispatcher.Register(this, () => new[] {QuickToolbarItems, Items});
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			ShortcutDispatcher.Unregister(this);
			base.OnHandleDestroyed(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if(GetItemAt(e.Location) is RibbonTabItem) Expanded=!Expanded;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) m_ToolTip?.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region class StripItems
		/// <summary>
		/// The invisible root item whose sub items stand on the strip of the ribbon.
		/// </summary>
		private class StripItems: BaseItem
		{
			private readonly RibbonControl m_Ribbon;

			public StripItems(RibbonControl ribbon)
			{
				m_Ribbon=ribbon;
				ContainerControl=ribbon;
			}

			protected internal override bool ShowsSubItemsInPopup
			{
				get {return false;}
			}

			/// <summary>
			/// The application button given to the quick access toolbar stands first among the items of the strip,
			/// before the tabs (Items[0], so the first tab is Items[1]).
			/// </summary>
			protected internal override void OnItemAdded(BaseItem item)
			{
				if(this==m_Ribbon.m_QatItems && item is ApplicationButton) m_Ribbon.Items.Insert(0, item);
			}

			public override void Refresh()
			{
				m_Ribbon.RecalcLayout();
			}
		}
		#endregion
	}
}
