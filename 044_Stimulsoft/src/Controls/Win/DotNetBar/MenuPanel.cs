using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The popup menu of a button: shows the sub items of the button in a column, in a drop-down
	/// window that closes when the user clicks elsewhere.
	/// </summary>
	[ToolboxItem(false)]
	public class MenuPanel: Bar
	{
		#region Fields
		private readonly ButtonItem m_Owner;
		private ToolStripDropDown m_DropDown;
		#endregion

		#region Constructors
		public MenuPanel(ButtonItem owner)
		{
			m_Owner=owner;
			LayoutOrientation=eOrientation.Vertical;
			BackColor=SystemColors.Window;
			PaddingTop=2;
			PaddingBottom=2;
			foreach(BaseItem item in owner.SubItems)
				item.ContainerControl=this;
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the popup has closed.
		/// </summary>
		public event EventHandler Closed;
		#endregion

		#region Properties
		protected override SubItemsCollection DisplayedItems
		{
			get {return m_Owner.SubItems;}
		}

		protected override bool AutoSizeHeight
		{
			get {return false;}
		}

		/// <summary>
		/// Gets the height the popup takes.
		/// </summary>
		internal int PopupHeight
		{
			get {return LayoutItems(new Rectangle(0, 0, 0, 0)).Height+2;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Shows the popup with its top left corner at a point of the screen.
		/// </summary>
		public void Show(Point screenPoint)
		{
			var size=LayoutItems(new Rectangle(0, 0, 0, 0));
			Size=new Size(Math.Max(size.Width, 120), size.Height);
			RecalcLayout();

			m_DropDown=new ToolStripDropDown();
			m_DropDown.Padding=Padding.Empty;
			m_DropDown.Items.Add(new ToolStripControlHost(this) {Margin=Padding.Empty, Padding=Padding.Empty, AutoSize=false, Size=Size});
			m_DropDown.Closing+=DropDown_Closing;
			m_DropDown.Closed+=DropDown_Closed;
			m_DropDown.Show(screenPoint);
		}

		/// <summary>
		/// Closes the popup.
		/// </summary>
		public void ClosePopup()
		{
			m_DropDown?.Close(ToolStripDropDownCloseReason.CloseCalled);
		}

		private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			// A popup stays open while one of its own sub menus is open and takes the focus.
			if(e.CloseReason==ToolStripDropDownCloseReason.AppFocusChange)
				foreach(BaseItem item in m_Owner.SubItems)
					if(item.Expanded) e.Cancel=true;
		}

		private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			foreach(BaseItem item in m_Owner.SubItems)
			{
				item.Expanded=false;
				item.InternalMouseLeave();
				item.ContainerControl=null;
				item.OnContainerChanged();
			}
			var dropDown=m_DropDown;
			m_DropDown=null;
			ReleaseKeyboard(dropDown);
			// A closed sub menu gives the keyboard back to the open menu it came from: Mono dismisses that one on an
			// outside click or Escape only while it holds the capture, which the sub menu took from it on Show.
			var parent=(m_Owner.ContainerControl as MenuPanel)?.m_DropDown;
			if(parent!=null && parent.Visible)
				foreach(var active in new[] {false, true}) KeyboardActive?.SetValue(parent, active);
			Closed?.Invoke(this, EventArgs.Empty);
			BeginInvokeDispose(dropDown);
		}

		/// <summary>
		/// Lets a closed drop-down go of the keyboard. Mono's ToolStripDropDown takes the keyboard capture when it shows
		/// and gives it back only when Mono itself dismisses it, not on Close: its message loop would then send the next
		/// key or click to the hidden (and, once disposed, throw on the) drop-down.
		/// </summary>
		public static void ReleaseKeyboard(ToolStripDropDown dropDown)
		{
			KeyboardActive?.SetValue(dropDown, false);
		}

		private static readonly PropertyInfo KeyboardActive=typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.Instance|BindingFlags.NonPublic);

		private void BeginInvokeDispose(ToolStripDropDown dropDown)
		{
			if(dropDown==null) return;
			if(IsHandleCreated) BeginInvoke(new MethodInvoker(dropDown.Dispose));
			else dropDown.Dispose();
		}

		protected override void PaintBackground(Graphics g)
		{
			g.Clear(ButtonItem.CustomItemBackground.IsEmpty ? BackColor : ButtonItem.CustomItemBackground);
			using(var brush=new SolidBrush(ButtonItem.CustomBackground.IsEmpty ? SystemColors.Control : ButtonItem.CustomBackground))
				g.FillRectangle(brush, 0, 0, 26, Height);
			using(var pen=new Pen(ButtonItem.CustomItemBorder.IsEmpty ? SystemColors.ControlDark : ButtonItem.CustomItemBorder))
				g.DrawRectangle(pen, 0, 0, Width-1, Height-1);
		}
		#endregion
	}
}
