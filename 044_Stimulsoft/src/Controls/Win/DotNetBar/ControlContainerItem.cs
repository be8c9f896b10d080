using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// An item that hosts a control (a text box, a user control) on a Bar or a popup menu.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ControlContainerItem: BaseItem
	{
		#region Fields
		private Control m_Control=null;
		#endregion

		#region Constructors
		public ControlContainerItem()
		{
		}

		public ControlContainerItem(string name): base(name)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the hosted control.
		/// </summary>
		[DefaultValue(null)]
		public virtual Control Control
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
		/// Gets or sets whether the item takes the size of its control.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowItemResize { get; set; } = true;

		/// <summary>
		/// Gets or sets whether a line is drawn between the item and the item before it on a menu.
		/// </summary>
		[DefaultValue(true)]
		public bool DrawDelimiter { get; set; } = true;

		/// <summary>
		/// Gets or sets when the item is shown on a menu.
		/// </summary>
		[DefaultValue(eMenuVisibility.VisibleAlways)]
		public eMenuVisibility MenuVisibility { get; set; } = eMenuVisibility.VisibleAlways;

		public override bool Visible
		{
			get {return base.Visible;}
			set
			{
				base.Visible=value;
				if(m_Control!=null && m_Control.Parent!=null) m_Control.Visible=value;
			}
		}
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			var size=m_Control!=null ? m_Control.Size : new Size(16, 16);
			Bounds=new Rectangle(Bounds.Location, new Size(size.Width+2, size.Height+2));
		}

		protected override void OnBoundsChanged()
		{
			if(m_Control==null) return;
			var container=ContainerControl;
			if(container==null) return;
			if(m_Control.Parent!=container)
			{
				m_Control.Parent?.Controls.Remove(m_Control);
				container.Controls.Add(m_Control);
			}
			var bounds=Bounds;
			m_Control.Location=new Point(bounds.X+1, bounds.Y+(bounds.Height-m_Control.Height)/2);
			m_Control.Visible=Visible;
		}

		protected internal override void OnContainerChanged()
		{
			if(m_Control!=null && ContainerControl==null && m_Control.Parent!=null)
				m_Control.Parent.Controls.Remove(m_Control);
		}

		/// <summary>
		/// Gets the color the item fills its bounds with behind the control.
		/// </summary>
		protected virtual Color GetItemBackground()
		{
			return Color.Transparent;
		}

		public override void Paint(ItemPaintArgs e)
		{
			var color=GetItemBackground();
			if(color.A==0) return;
			using(var brush=new SolidBrush(color))
				e.Graphics.FillRectangle(brush, Bounds);
		}

		protected internal override void InternalMouseUp(MouseEventArgs e)
		{
		}
		#endregion
	}
}
