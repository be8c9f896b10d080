using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A tab control whose tabs are items (SuperTabItems, labels, buttons) in a strip at one side;
	/// the selected SuperTabItem shows its panel in the rest of the control.
	/// </summary>
	[ToolboxItem(true)]
	public class SuperTabControl: Control, ISupportInitialize
	{
		#region Fields
		private readonly StripItems m_Tabs;
		private BaseItem m_Selected=null;
		private BaseItem m_MouseOverItem=null;
		private BaseItem m_MouseDownItem=null;
		private int m_StripSize=0;
		#endregion

		public SuperTabControl()
		{
			m_Tabs=new StripItems(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Events
		/// <summary>
		/// Occurs after the selected tab has changed.
		/// </summary>
		public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the tabs and other items of the strip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SubItemsCollection Tabs
		{
			get {return m_Tabs.SubItems;}
		}

		/// <summary>
		/// Gets the box with the menu and close buttons.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementPadding ItemPadding { get; } = new ElementPadding();

		[DefaultValue(true)]
		public bool ReorderTabsEnabled { get; set; } = true;

		[DefaultValue(eTabStripAlignment.Top)]
		public eTabStripAlignment TabAlignment { get; set; } = eTabStripAlignment.Top;

		[DefaultValue(0)]
		public int TabHorizontalSpacing { get; set; }

		[DefaultValue(0)]
		public int TabVerticalSpacing { get; set; }

		[DefaultValue(eSuperTabStyle.Office2007)]
		public eSuperTabStyle TabStyle { get; set; } = eSuperTabStyle.Office2007;

		/// <summary>
		/// Gets or sets the selected tab.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public BaseItem SelectedTab
		{
			get {return m_Selected;}
			set
			{
				if(m_Selected==value) return;
				var old=m_Selected;
				m_Selected=value;
				RecalcLayout();
				SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(old, value));
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected tab among the Tabs.
		/// </summary>
		[DefaultValue(-1)]
		public int SelectedTabIndex
		{
			get {return m_Selected!=null ? Tabs.IndexOf(m_Selected) : -1;}
			set {SelectedTab=value>=0 && value<Tabs.Count ? Tabs[value] : null;}
		}

		private bool IsVertical
		{
			get {return TabAlignment==eTabStripAlignment.Left || TabAlignment==eTabStripAlignment.Right;}
		}
		#endregion

		#region Methods
		public void BeginInit()
		{
		}

		/// <summary>
		/// Lays the tabs out once the designer code has set them up.
		/// </summary>
		public void EndInit()
		{
			RecalcLayout();
		}

		/// <summary>
		/// Lays the tabs out and shows the panel of the selected tab.
		/// </summary>
		public void RecalcLayout()
		{
			var pos=IsVertical ? ItemPadding.Top+TabVerticalSpacing : ItemPadding.Left+TabHorizontalSpacing;
			var extent=0;
			foreach(BaseItem item in Tabs)
			{
				if(!item.Visible) continue;
				item.RecalcSize();
				extent=Math.Max(extent, IsVertical ? item.Bounds.Width : item.Bounds.Height);
			}
			extent+=IsVertical ? ItemPadding.Left+ItemPadding.Right : ItemPadding.Top+ItemPadding.Bottom;
			m_StripSize=extent;
			foreach(BaseItem item in Tabs)
			{
				if(!item.Visible) continue;
				var size=item.Bounds.Size;
				item.Bounds=IsVertical ?
					new Rectangle(ItemPadding.Left, pos, extent-ItemPadding.Left-ItemPadding.Right, size.Height) :
					new Rectangle(pos, ItemPadding.Top, size.Width, extent-ItemPadding.Top-ItemPadding.Bottom);
				pos+=(IsVertical ? size.Height+TabVerticalSpacing : size.Width+TabHorizontalSpacing);
			}

			var area=ClientRectangle;
			switch(TabAlignment)
			{
				case eTabStripAlignment.Left: area.X+=extent; area.Width-=extent; break;
				case eTabStripAlignment.Right: area.Width-=extent; break;
				case eTabStripAlignment.Top: area.Y+=extent; area.Height-=extent; break;
				default: area.Height-=extent; break;
			}
			var attached=(m_Selected as SuperTabItem)?.AttachedControl;
			foreach(Control control in Controls)
			{
				if(control==attached)
				{
					control.Dock=DockStyle.None;
					control.Bounds=area;
					control.Visible=true;
				}
				else control.Visible=false;
			}
			Invalidate();
		}

		private BaseItem GetItemAt(Point p)
		{
			foreach(BaseItem item in Tabs)
			{
				var found=item.HitTest(p);
				if(found!=null) return found;
			}
			return null;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			RecalcLayout();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			var args=new ItemPaintArgs(this, e.Graphics);
			foreach(BaseItem item in Tabs)
				if(item.Visible) item.Paint(args);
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
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_MouseOverItem?.InternalMouseLeave();
			m_MouseOverItem=null;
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
		#endregion

		#region class StripItems
		private class StripItems: BaseItem
		{
			private readonly SuperTabControl m_Control;

			public StripItems(SuperTabControl control)
			{
				m_Control=control;
				ContainerControl=control;
			}

			protected internal override bool ShowsSubItemsInPopup
			{
				get {return false;}
			}

			public override void Refresh()
			{
				m_Control.RecalcLayout();
			}
		}
		#endregion
	}
}
