using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// One panel of a dock container Bar: the bar shows the control of its selected item and a
	/// tab for each item.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class DockContainerItem: BaseItem
	{
		#region Fields
		private Control m_Control=null;
		private bool m_Selected=false;
		#endregion

		#region Constructors
		public DockContainerItem()
		{
		}

		public DockContainerItem(string name): base(name)
		{
		}

		public DockContainerItem(string name, string text): base(name, text)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the control the item shows in its bar.
		/// </summary>
		[DefaultValue(null)]
		public Control Control
		{
			get {return m_Control;}
			set
			{
				if(m_Control==value) return;
				if(m_Control!=null && m_Control.Parent!=null) m_Control.Parent.Controls.Remove(m_Control);
				m_Control=value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets whether the item is the one its bar shows.
		/// </summary>
		[Browsable(false), DefaultValue(false)]
		public bool Selected
		{
			get
			{
				var bar=ContainerControl as Bar;
				return bar!=null ? bar.SelectedDockContainerItem==this : m_Selected;
			}
			set
			{
				m_Selected=value;
				var bar=ContainerControl as Bar;
				if(value && bar!=null) bar.SelectedDockContainerItem=this;
			}
		}

		/// <summary>
		/// Gets or sets the size the item takes when it floats.
		/// </summary>
		public Size DefaultFloatingSize { get; set; } = new Size(256, 196);

		/// <summary>
		/// Gets or sets the width the item asks of its bar.
		/// </summary>
		[DefaultValue(0)]
		public int Width { get; set; }

		/// <summary>
		/// Gets or sets the height the item asks of its bar.
		/// </summary>
		[DefaultValue(0)]
		public int Height { get; set; }

		/// <summary>
		/// Gets or sets the image of the tab of the item.
		/// </summary>
		[DefaultValue(null)]
		public Image Image { get; set; }

		public override bool Visible
		{
			get {return base.Visible;}
			set
			{
				base.Visible=value;
				if(!value && m_Control!=null) m_Control.Visible=false;
			}
		}

		protected internal override bool ShowsSubItemsInPopup
		{
			get {return false;}
		}
		#endregion

		#region Methods
		public override void Refresh()
		{
			var bar=ContainerControl as Bar;
			if(bar!=null) bar.RecalcLayout();
		}

		protected internal override void OnContainerChanged()
		{
			if(m_Control!=null && ContainerControl==null && m_Control.Parent!=null)
				m_Control.Parent.Controls.Remove(m_Control);
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
		}
		#endregion
	}
}
