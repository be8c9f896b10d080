using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A group of items on a ribbon panel, with its title under the items and an optional dialog
	/// launcher button beside the title.
	/// </summary>
	[ToolboxItem(false)]
	public class RibbonBar: Bar
	{
		#region Fields
		private bool m_InLayout=false;
		#endregion

		#region Constructors
		public RibbonBar()
		{
			LayoutOrientation=eOrientation.Horizontal;
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the dialog launcher button is clicked.
		/// </summary>
		public event EventHandler LaunchDialog;

		/// <summary>
		/// Occurs when the user starts to drag an item of the bar and HotDragDrop is on.
		/// </summary>
		public event EventHandler StartDragDrop;
		#endregion

		#region Properties
		[DefaultValue(true)]
		public bool AutoOverflowEnabled { get; set; } = true;

		/// <summary>
		/// Gets or sets the place of the bar among the bars of its panel when they are shown collapsed.
		/// </summary>
		[DefaultValue(0)]
		public int OrderPosition { get; set; }

		[DefaultValue(true)]
		public bool AutoSizeItems { get; set; } = true;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle TitleStyle { get; } = new ElementStyle();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();

		/// <summary>
		/// Gets or sets whether the title of the bar is shown under its items.
		/// </summary>
		[DefaultValue(true)]
		public bool TitleVisible { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the dialog launcher button is shown beside the title.
		/// </summary>
		[DefaultValue(false)]
		public bool DialogLauncherVisible { get; set; }

		[DefaultValue("")]
		public string DialogLauncherKeyTip { get; set; } = "";

		/// <summary>
		/// Gets or sets whether the bar passes dialog keys on to its container.
		/// </summary>
		[DefaultValue(false)]
		public bool ContainerControlProcessDialogKey { get; set; }

		/// <summary>
		/// Gets or sets whether dragging an item of the bar raises StartDragDrop.
		/// </summary>
		[DefaultValue(false)]
		public bool HotDragDrop { get; set; }

		/// <summary>
		/// Gets or sets whether the bar takes the keyboard focus for its menus.
		/// </summary>
		[DefaultValue(true)]
		public bool MenuFocus { get; set; } = true;

		/// <summary>
		/// Gets or sets the vertical alignment of the items.
		/// </summary>
		[DefaultValue(eVerticalItemsAlignment.Top)]
		public eVerticalItemsAlignment VerticalItemAlignment { get; set; } = eVerticalItemsAlignment.Top;

		private int TitleHeight
		{
			get {return TitleVisible ? Font.Height+4 : 0;}
		}

		private Rectangle LauncherBounds
		{
			get
			{
				var h=TitleHeight;
				return DialogLauncherVisible && h>0 ? new Rectangle(Width-h, Height-h, h, h) : Rectangle.Empty;
			}
		}

		protected override bool AutoSizeHeight
		{
			get {return false;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets the ribbon the bar stands on.
		/// </summary>
		public RibbonControl GetRibbonControl()
		{
			var parent=Parent;
			while(parent!=null && !(parent is RibbonControl)) parent=parent.Parent;
			return (RibbonControl)parent;
		}

		/// <summary>
		/// Forgets the measured size of the items so that the next layout measures them anew.
		/// </summary>
		public void ResetCachedContentSize()
		{
			RecalcLayout();
		}

		/// <summary>
		/// Raises StartDragDrop for the item being dragged.
		/// </summary>
		public void InvokeStartDragDrop(object sender)
		{
			StartDragDrop?.Invoke(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Lays the items out above the title and takes the width they need.
		/// </summary>
		public override void RecalcLayout()
		{
			if(m_InLayout) return;
			m_InLayout=true;
			try
			{
				var titleWidth=TitleVisible ? TextRenderer.MeasureText(Text ?? "", Font).Width+8+(DialogLauncherVisible ? TitleHeight : 0) : 0;
				var width=Math.Max(LayoutColumns(ClientSize.Height-TitleHeight), titleWidth);
				if(Width!=width) Width=width;
			}
			finally
			{
				m_InLayout=false;
			}
			Invalidate();
		}

		/// <summary>
		/// Places the items in columns from the left: an item stands under the one before while the column has
		/// room for it (so small buttons stand in rows, as on a ribbon), and a column lower than the tallest item
		/// is centred on it. Returns the width the items take.
		/// </summary>
		private int LayoutColumns(int height)
		{
			var items=new List<BaseItem>();
			var tallest=0;
			foreach(BaseItem item in DisplayedItems)
			{
				if(!item.Visible) continue;
				item.Orientation=LayoutOrientation;
				item.RecalcSize();
				items.Add(item);
				tallest=Math.Max(tallest, item.Bounds.Height);
			}
			var left=PaddingLeft;
			for(var first=0; first<items.Count; )
			{
				if(items[first].BeginGroup) left+=6;
				var last=first;
				var used=items[first].Bounds.Height;
				while(last+1<items.Count && !items[last+1].BeginGroup && PaddingTop+used+items[last+1].Bounds.Height<=height-PaddingBottom)
					used+=items[++last].Bounds.Height;
				var y=PaddingTop+Math.Max(0, tallest-used)/2;
				var width=0;
				for(var index=first; index<=last; index++)
				{
					var bounds=items[index].Bounds;
					items[index].Bounds=new Rectangle(left, y, bounds.Width, bounds.Height);
					y+=bounds.Height;
					width=Math.Max(width, bounds.Width);
				}
				left+=width;
				first=last+1;
			}
			return left+PaddingRight;
		}

		protected override void PaintBackground(Graphics g)
		{
			g.Clear(BackColor);
			var h=TitleHeight;
			if(h>0)
			{
				var rect=new Rectangle(0, Height-h, Width, h);
				TextRenderer.DrawText(g, Text, Font, rect, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				var launcher=LauncherBounds;
				if(!launcher.IsEmpty)
				{
					g.DrawRectangle(SystemPens.ControlDark, launcher.X+3, launcher.Y+3, launcher.Width-7, launcher.Height-7);
				}
			}
			g.DrawLine(SystemPens.ControlLight, Width-1, 2, Width-1, Height-3);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left && LauncherBounds.Contains(e.Location))
			{
				LaunchDialog?.Invoke(this, EventArgs.Empty);
				return;
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(HotDragDrop && e.Button==MouseButtons.Left)
			{
				var item=GetItemAt(e.Location);
				if(item!=null) StartDragDrop?.Invoke(item, EventArgs.Empty);
			}
		}
		#endregion
	}
}
