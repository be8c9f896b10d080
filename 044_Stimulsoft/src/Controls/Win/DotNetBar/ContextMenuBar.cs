using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Holds the context menus of other controls: each of its items is a button whose sub items
	/// open as a popup menu where the user right-clicks a control it is set on. The bar itself
	/// is not shown at run time.
	/// </summary>
	[ToolboxItem(true)]
	public class ContextMenuBar: Bar
	{
		#region Fields
		private readonly Dictionary<Control, BaseItem> m_ContextMenus=new Dictionary<Control, BaseItem>();
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether the menus smooth their text; they draw with the system's text
		/// renderer, which smooths text as the system is set to.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool AntiAlias { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Sets the item whose sub items open as the context menu of the control.
		/// </summary>
		public void SetContextMenuEx(Control control, BaseItem item)
		{
			if(m_ContextMenus.ContainsKey(control)) control.MouseUp-=Control_MouseUp;
			if(item==null)
			{
				m_ContextMenus.Remove(control);
				return;
			}
			m_ContextMenus[control]=item;
			control.MouseUp+=Control_MouseUp;
		}

		/// <summary>
		/// Gets the item set as the context menu of the control.
		/// </summary>
		public BaseItem GetContextMenuEx(Control control)
		{
			BaseItem item;
			return m_ContextMenus.TryGetValue(control, out item) ? item : null;
		}

		private void Control_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.Right) return;
			var control=(Control)sender;
			var item=GetContextMenuEx(control) as ButtonItem;
			if(item!=null) item.Popup(control.PointToScreen(e.Location));
		}

		public ContextMenuBar()
		{
			base.SetVisibleCore(false);
		}

		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value && DesignMode);
		}
		#endregion
	}
}
