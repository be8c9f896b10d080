using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The parts of a Bar that a menu bar and a dock container bar use: a dock container shows the
	/// control of its selected DockContainerItem under a caption, with a tab for each item.
	/// </summary>
	public partial class Bar
	{
		#region Fields
		private DockContainerItem m_SelectedDockItem=null;
		private bool m_VisibleInLayout=true;
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the selected dock container item has changed.
		/// </summary>
		public event EventHandler DockTabChange;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether the bar is the menu bar of its form.
		/// </summary>
		[DefaultValue(false)]
		public bool MenuBar
		{
			get {return BarType==eBarType.MenuBar;}
			set {BarType=value ? eBarType.MenuBar : eBarType.Toolbar;}
		}

		/// <summary>
		/// Gets or sets the grab handle of the bar; a dock container shows a caption.
		/// </summary>
		[DefaultValue(eGrabHandleStyle.None)]
		public eGrabHandleStyle GrabHandleStyle { get; set; } = eGrabHandleStyle.None;

		/// <summary>
		/// Gets or sets how the bar lays out its items.
		/// </summary>
		[DefaultValue(eLayoutType.Toolbar)]
		public eLayoutType LayoutType { get; set; } = eLayoutType.Toolbar;

		/// <summary>
		/// Gets or sets whether the user can hide the bar.
		/// </summary>
		[DefaultValue(true)]
		public bool CanHide { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the user can customize the bar.
		/// </summary>
		[DefaultValue(true)]
		public bool CanCustomize { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the items of the bar stand in a row or in a column when it is docked.
		/// </summary>
		[DefaultValue(eOrientation.Horizontal)]
		public eOrientation DockOrientation { get; set; } = eOrientation.Horizontal;

		/// <summary>
		/// Gets or sets the space between the items of the bar.
		/// </summary>
		[DefaultValue(0)]
		public int ItemSpacing { get; set; }

		/// <summary>
		/// Gets or sets the line of its dock site on which the toolbar stands.
		/// </summary>
		[DefaultValue(0)]
		public int DockLine { get; set; }

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			GetItemAt(e.Location)?.InternalMouseDoubleClick(e);
		}

		/// <summary>
		/// Gets or sets whether the tab of a single item is shown with a close button.
		/// </summary>
		[DefaultValue(false)]
		public bool CloseSingleTab { get; set; }

		/// <summary>
		/// Gets or sets the time in milliseconds an auto-hidden bar takes to show.
		/// </summary>
		[DefaultValue(100)]
		public int AutoHideAnimationTime { get; set; } = 100;

		/// <summary>
		/// Gets or sets whether the caption of a dock container shows the text of its selected item.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoSyncBarCaption { get; set; }

		/// <summary>
		/// Gets or sets whether the docked bar hides itself when it loses the focus.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoHide { get; set; }

		/// <summary>
		/// Gets or sets the item whose control a dock container shows.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public DockContainerItem SelectedDockContainerItem
		{
			get
			{
				if(m_SelectedDockItem!=null && m_SelectedDockItem.Visible && Items.Contains(m_SelectedDockItem)) return m_SelectedDockItem;
				foreach(BaseItem item in Items)
					if(item is DockContainerItem && item.Visible) return (DockContainerItem)item;
				return null;
			}
			set
			{
				if(m_SelectedDockItem==value) return;
				m_SelectedDockItem=value;
				RecalcLayout();
				DockTabChange?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected dock container item.
		/// </summary>
		[Browsable(false), DefaultValue(-1)]
		public int SelectedDockTab
		{
			get {return Items.IndexOf(SelectedDockContainerItem);}
			set {SelectedDockContainerItem=value>=0 && value<Items.Count ? Items[value] as DockContainerItem : null;}
		}

		/// <summary>
		/// Gets whether the bar counts as shown when its dock site lays it out; unlike Visible it
		/// does not depend on its parents being shown.
		/// </summary>
		[Browsable(false)]
		public bool IsVisibleInLayout
		{
			get {return m_VisibleInLayout;}
		}

		private int CaptionHeight
		{
			get {return GrabHandleStyle==eGrabHandleStyle.Caption ? Math.Max(Font.Height+6, 20) : 0;}
		}

		private int DockTabsHeight
		{
			get
			{
				var count=0;
				foreach(BaseItem item in Items)
					if(item is DockContainerItem && item.Visible) count++;
				return count>1 || count==1 && CloseSingleTab ? Math.Max(Font.Height+8, 22) : 0;
			}
		}

		/// <summary>
		/// Gets or sets the text of the bar, which a dock container shows as its caption; with AutoSyncBarCaption
		/// it is the text of the selected item.
		/// </summary>
		public override string Text
		{
			get
			{
				var selected=AutoSyncBarCaption ? SelectedDockContainerItem : null;
				return selected!=null ? selected.Text : base.Text;
			}
			set {base.Text=value;}
		}
		#endregion

		#region Methods
		protected override void SetVisibleCore(bool value)
		{
			m_VisibleInLayout=value;
			base.SetVisibleCore(value);
		}

		/// <summary>
		/// Shows the control of the selected item in the area under the caption and above the tabs.
		/// </summary>
		private void LayoutDockContainer()
		{
			var selected=SelectedDockContainerItem;
			var area=new Rectangle(0, CaptionHeight, ClientSize.Width, Math.Max(0, ClientSize.Height-CaptionHeight-DockTabsHeight));
			foreach(BaseItem item in Items)
			{
				var dockItem=item as DockContainerItem;
				if(dockItem==null || dockItem.Control==null) continue;
				var control=dockItem.Control;
				if(dockItem==selected)
				{
					if(control.Parent!=this)
					{
						control.Parent?.Controls.Remove(control);
						Controls.Add(control);
					}
					control.Bounds=area;
					control.Visible=true;
				}
				else if(control.Parent==this) control.Visible=false;
			}
			Invalidate();
		}

		private Rectangle[] GetDockTabBounds()
		{
			var items=new System.Collections.Generic.List<BaseItem>();
			foreach(BaseItem item in Items)
				if(item is DockContainerItem && item.Visible) items.Add(item);
			var bounds=new Rectangle[Items.Count];
			var height=DockTabsHeight;
			if(height==0) return bounds;
			var x=2;
			var y=ClientSize.Height-height;
			foreach(var item in items)
			{
				var width=TextRenderer.MeasureText(item.Text ?? "", Font).Width+16;
				bounds[Items.IndexOf(item)]=new Rectangle(x, y, width, height-2);
				x+=width;
			}
			return bounds;
		}

		private void PaintDockContainer(Graphics g)
		{
			g.Clear(BackColor);
			var caption=CaptionHeight;
			if(caption>0)
			{
				var rect=new Rectangle(0, 0, ClientSize.Width, caption);
				g.FillRectangle(SystemBrushes.Control, rect);
				TextRenderer.DrawText(g, Text, Font, new Rectangle(4, 0, rect.Width-8, caption), SystemColors.ControlText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				g.DrawLine(SystemPens.ControlDark, 0, caption-1, rect.Width, caption-1);
			}

			var tabs=GetDockTabBounds();
			var selected=SelectedDockContainerItem;
			for(var index=0; index<Items.Count; index++)
			{
				var rect=tabs[index];
				if(rect.IsEmpty) continue;
				var item=Items[index];
				if(item==selected) g.FillRectangle(SystemBrushes.Window, rect);
				g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width-1, rect.Height-1);
				TextRenderer.DrawText(g, item.Text, Font, rect, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
			}
		}

		private void DockContainerMouseDown(MouseEventArgs e)
		{
			var tabs=GetDockTabBounds();
			for(var index=0; index<Items.Count; index++)
			{
				if(tabs[index].Contains(e.Location))
				{
					SelectedDockContainerItem=Items[index] as DockContainerItem;
					return;
				}
			}
		}
		#endregion
	}
}
