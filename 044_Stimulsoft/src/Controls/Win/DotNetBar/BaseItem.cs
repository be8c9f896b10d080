using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The base of all items that a Bar or a popup menu hosts. An item has bounds inside its
	/// container control, paints itself there and gets the mouse from it.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public partial class BaseItem: Component
	{
		#region Fields
		private string m_Name="";
		private string m_Text="";
		private bool m_Visible=true;
		private bool m_Enabled=true;
		private bool m_BeginGroup=false;
		private Rectangle m_Bounds=Rectangle.Empty;
		private Control m_ContainerControl=null;
		private SubItemsCollection m_SubItems;
		private ShortcutsCollection m_Shortcuts=new ShortcutsCollection();
		#endregion

		#region Constructors
		public BaseItem()
		{
			m_SubItems=new SubItemsCollection(this);
		}

		public BaseItem(string name): this()
		{
			this.Name=name;
		}

		public BaseItem(string name, string text): this(name)
		{
			this.Text=text;
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the item is clicked.
		/// </summary>
		public event EventHandler Click;

		/// <summary>
		/// Occurs when the popup of the item opens (before its sub items are shown, so that a handler may fill
		/// them) and when it closes.
		/// </summary>
		public event EventHandler ExpandChange;

		protected virtual void OnExpandChange(EventArgs e)
		{
			ExpandChange?.Invoke(this, e);
		}

		/// <summary>
		/// Called after an item was added to the sub items.
		/// </summary>
		protected internal virtual void OnItemAdded(BaseItem item)
		{
		}

		/// <summary>
		/// Called after an item was removed from the sub items.
		/// </summary>
		protected internal virtual void OnAfterItemRemoved(BaseItem item)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the name of the item.
		/// </summary>
		[DefaultValue("")]
		public string Name
		{
			get {return m_Name;}
			set {m_Name=value ?? "";}
		}

		/// <summary>
		/// Gets or sets the text of the item.
		/// </summary>
		[DefaultValue("")]
		public virtual string Text
		{
			get {return m_Text;}
			set
			{
				if(m_Text==value) return;
				m_Text=value ?? "";
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets whether the item is shown.
		/// </summary>
		[DefaultValue(true)]
		public virtual bool Visible
		{
			get {return m_Visible;}
			set
			{
				if(m_Visible==value) return;
				m_Visible=value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets whether the item takes the mouse and the keyboard.
		/// </summary>
		[DefaultValue(true)]
		public virtual bool Enabled
		{
			get {return m_Enabled;}
			set
			{
				if(m_Enabled==value) return;
				m_Enabled=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether a separator stands before the item.
		/// </summary>
		[DefaultValue(false)]
		public bool BeginGroup
		{
			get {return m_BeginGroup;}
			set
			{
				if(m_BeginGroup==value) return;
				m_BeginGroup=value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets whether the item stands at the near or far end of its container.
		/// </summary>
		[DefaultValue(eItemAlignment.Near)]
		public eItemAlignment ItemAlignment { get; set; } = eItemAlignment.Near;

		/// <summary>
		/// Gets or sets the visual style of the item.
		/// </summary>
		[DefaultValue(eDotNetBarStyle.Office2007)]
		public virtual eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>
		/// Gets or sets whether the item paints itself with the colors of the theme of its container.
		/// </summary>
		[DefaultValue(false)]
		public bool ThemeAware { get; set; }

		/// <summary>
		/// Gets or sets whether changes of the item are made to the items of the same name on other bars.
		/// </summary>
		[DefaultValue(true)]
		public bool GlobalItem { get; set; } = true;

		/// <summary>
		/// Gets or sets user data of the item.
		/// </summary>
		[DefaultValue(null)]
		public object Tag { get; set; }

		/// <summary>
		/// Gets or sets the tooltip text of the item.
		/// </summary>
		[DefaultValue("")]
		public string Tooltip { get; set; } = "";

		/// <summary>
		/// Gets the super tooltip component that holds the super tooltip of the item, shown instead of Tooltip.
		/// </summary>
		internal SuperTooltip SuperTooltip { get; set; }

		/// <summary>
		/// Gets the keyboard shortcuts that run the item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ShortcutsCollection Shortcuts
		{
			get {return m_Shortcuts;}
		}

		/// <summary>
		/// Gets the sub items: the items of the popup of a button, or the items that a container lays out.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SubItemsCollection SubItems
		{
			get {return m_SubItems;}
		}

		/// <summary>
		/// Gets the item that holds this item as its sub item.
		/// </summary>
		[Browsable(false)]
		public BaseItem Parent { get; internal set; }

		/// <summary>
		/// Gets the control that hosts the item: its own or the one of its parent.
		/// </summary>
		[Browsable(false)]
		public Control ContainerControl
		{
			get
			{
				if(m_ContainerControl!=null) return m_ContainerControl;
				return Parent!=null && !Parent.ShowsSubItemsInPopup ? Parent.ContainerControl : null;
			}
			internal set {m_ContainerControl=value;}
		}

		/// <summary>
		/// Gets or sets the bounds of the item in its container control.
		/// </summary>
		[Browsable(false)]
		public Rectangle Bounds
		{
			get {return m_Bounds;}
			set
			{
				m_Bounds=value;
				OnBoundsChanged();
			}
		}

		/// <summary>
		/// Gets or sets the orientation of the container the item stands in.
		/// </summary>
		[Browsable(false)]
		public eOrientation Orientation { get; set; } = eOrientation.Horizontal;

		/// <summary>
		/// Gets whether the item stands on a popup menu.
		/// </summary>
		[Browsable(false)]
		public bool IsOnMenu
		{
			get {return ContainerControl is MenuPanel;}
		}

		/// <summary>
		/// Gets whether the item stands on a Bar.
		/// </summary>
		[Browsable(false)]
		public bool IsOnBar
		{
			get {return ContainerControl is Bar && !(ContainerControl is MenuPanel);}
		}

		/// <summary>
		/// Gets whether the item has the keyboard focus.
		/// </summary>
		[Browsable(false)]
		public bool Focused { get; internal set; }

		/// <summary>
		/// Gets whether the item is shown now on a visible container.
		/// </summary>
		[Browsable(false)]
		public bool Displayed
		{
			get {return Visible && ContainerControl!=null && ContainerControl.Visible;}
		}

		/// <summary>
		/// Gets or sets whether the popup of the item is open.
		/// </summary>
		[Browsable(false), DefaultValue(false)]
		public virtual bool Expanded { get; set; }

		/// <summary>
		/// Gets whether the sub items are shown in a popup (a button) rather than laid out inside
		/// the item (a container).
		/// </summary>
		protected internal virtual bool ShowsSubItemsInPopup
		{
			get {return true;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Runs the click of the item as if the user clicked it.
		/// </summary>
		public void RaiseClick()
		{
			RaiseClick(new Events.EventSourceArgs(eEventSource.Code));
		}

		/// <summary>
		/// Runs the click of the item with the arguments that tell what made it run.
		/// </summary>
		protected internal virtual void RaiseClick(EventArgs e)
		{
			if(!Enabled) return;
			OnClick(e);
		}

		protected virtual void OnClick(EventArgs e)
		{
			Click?.Invoke(this, e);
		}

		/// <summary>
		/// Paints the item on e.Graphics in its Bounds.
		/// </summary>
		public virtual void Paint(ItemPaintArgs e)
		{
		}

		/// <summary>
		/// Computes the size of the item (the width and height of Bounds) from its content.
		/// </summary>
		public virtual void RecalcSize()
		{
			var size=TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, GetFont());
			Bounds=new Rectangle(Bounds.Location, new Size(size.Width+8, Math.Max(size.Height+6, 22)));
		}

		/// <summary>
		/// Repaints the item.
		/// </summary>
		protected internal virtual void Invalidate()
		{
			var container=ContainerControl;
			if(container!=null && !m_Bounds.IsEmpty) container.Invalidate(m_Bounds);
		}

		/// <summary>
		/// Lays out the container of the item anew and repaints it.
		/// </summary>
		public virtual void Refresh()
		{
			var bar=ContainerControl as Bar;
			if(bar!=null) bar.RecalcLayout();
			else if(m_ContainerControl==null && Parent!=null && !Parent.ShowsSubItemsInPopup) Parent.Refresh();
			else ContainerControl?.Invalidate();
		}

		/// <summary>
		/// Gets the font the item paints its text with.
		/// </summary>
		protected Font GetFont()
		{
			return ContainerControl!=null ? ContainerControl.Font : SystemFonts.DefaultFont;
		}

		/// <summary>
		/// Called after the bounds have changed; containers lay out their sub items here.
		/// </summary>
		protected virtual void OnBoundsChanged()
		{
		}

		/// <summary>
		/// Finds the item at a point of the container: this item, or one of the sub items that it lays out.
		/// </summary>
		internal virtual BaseItem HitTest(Point p)
		{
			return Visible && m_Bounds.Contains(p) ? this : null;
		}

		protected internal virtual void InternalMouseEnter()
		{
		}

		protected internal virtual void InternalMouseLeave()
		{
		}

		protected internal virtual void InternalMouseDown(MouseEventArgs e)
		{
			MouseDown?.Invoke(this, e);
		}

		protected internal virtual void InternalMouseMove(MouseEventArgs e)
		{
			MouseMove?.Invoke(this, e);
		}

		protected internal virtual void InternalMouseUp(MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left && Enabled) RaiseClick(new Events.EventSourceArgs(eEventSource.Mouse));
		}

		/// <summary>
		/// Called when the item is put on a container control or taken from it.
		/// </summary>
		protected internal virtual void OnContainerChanged()
		{
			foreach(BaseItem item in SubItems)
				if(!ShowsSubItemsInPopup) item.OnContainerChanged();
		}
		#endregion
	}
}
