using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Runs the item whose shortcut is pressed anywhere in the window of its bar or ribbon, also where no
	/// DotNetBarManager stands on that window: bars and ribbons register here while they have a handle.
	/// The items nearest to the focused control are asked first (a viewer in the designer's preview takes
	/// its own shortcuts), a bar in a user control only while the focus is in it; text editing keys stay with a
	/// focused text box.
	/// </summary>
	internal static class ShortcutDispatcher
	{
		#region Fields
		private static readonly Dictionary<Control, Func<IEnumerable<SubItemsCollection>>> s_Controls=new Dictionary<Control, Func<IEnumerable<SubItemsCollection>>>();
		private static Filter s_Filter=null;
		#endregion

		#region Methods
		public static void Register(Control control, Func<IEnumerable<SubItemsCollection>> items)
		{
			s_Controls[control]=items;
			if(s_Filter==null)
			{
				s_Filter=new Filter();
				Application.AddMessageFilter(s_Filter);
			}
		}

		public static void Unregister(Control control)
		{
			s_Controls.Remove(control);
		}

		/// <summary>
		/// Runs the item of the shortcut in the form of the control that has the keyboard (the active form where
		/// none is given); false where no item takes it.
		/// </summary>
		public static bool ProcessShortcut(Control target, Keys keyData)
		{
			var shortcut=(eShortcut)keyData;
			if(shortcut==eShortcut.None) return false;

			// The window that has the focus (where the key's window is not a control, as under Mono): a form of the
			// bars and ribbons that holds the focused control, else the active form.
			var form=target?.FindForm();
			foreach(var control in s_Controls.Keys)
			{
				if(form!=null) break;
				var controlForm=control.FindForm();
				if(controlForm!=null && !controlForm.IsDisposed && controlForm.Visible && controlForm.ContainsFocus) form=controlForm;
			}
			if(form==null) form=Form.ActiveForm;
			if(form==null) return false;

			var focused=target ?? FindFocused(form);
			if((focused is TextBoxBase || focused is ComboBox) && IsTextEditingKey(keyData)) return false;

			var candidates=new List<KeyValuePair<Control, Func<IEnumerable<SubItemsCollection>>>>();
			foreach(var pair in s_Controls)
			{
				var control=pair.Key;
				if(control.IsDisposed || control.FindForm()!=form || !IsShown(control) || !HasFocus(control, focused, form)) continue;
				candidates.Add(pair);
			}

			for(var ancestor=focused; ancestor!=null; ancestor=ancestor.Parent)
			{
				foreach(var pair in candidates)
				{
					if(ancestor!=pair.Key && !ancestor.Contains(pair.Key)) continue;
					foreach(var items in pair.Value())
					{
						var item=FindItem(items, shortcut);
						if(item==null) continue;
						item.RaiseClick(new Events.EventSourceArgs(eEventSource.Keyboard, shortcut));
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A bar or ribbon inside a user control (a viewer beside the browser's tree) takes shortcuts while the focus
		/// is in the outermost user control that holds it, or where no control of the window has the focus.
		/// </summary>
		private static bool HasFocus(Control control, Control focused, Form form)
		{
			if(focused==form) return true;
			UserControl host=null;
			for(var parent=control.Parent; parent!=null && parent!=form; parent=parent.Parent)
				if(parent is UserControl) host=(UserControl)parent;
			return host==null || host.ContainsFocus;
		}

		private static bool IsShown(Control control)
		{
			if(control is ContextMenuBar) return control.Parent==null || control.Parent.Visible;
			return control.Visible;
		}

		/// <summary>
		/// Keys that edit or move in a text: plain keys and Shift with them, and Ctrl with the clipboard,
		/// undo, select-all and moving keys.
		/// </summary>
		private static bool IsTextEditingKey(Keys keyData)
		{
			var key=keyData & Keys.KeyCode;
			var modifiers=keyData & Keys.Modifiers;
			if((modifiers & (Keys.Control | Keys.Alt))==0) return key<Keys.F1 || key>Keys.F24;
			if(modifiers!=Keys.Control && modifiers!=(Keys.Control | Keys.Shift)) return false;
			switch(key)
			{
				case Keys.A: case Keys.C: case Keys.V: case Keys.X: case Keys.Z: case Keys.Y:
				case Keys.Insert: case Keys.Delete: case Keys.Back:
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Home: case Keys.End:
					return true;
			}
			return false;
		}

		private static Control FindFocused(Control control)
		{
			foreach(Control child in control.Controls)
			{
				if(child.Focused) return child;
				if(child.ContainsFocus) return FindFocused(child);
			}
			return control;
		}

		private static BaseItem FindItem(SubItemsCollection items, eShortcut shortcut)
		{
			foreach(BaseItem item in items)
			{
				if(item.Visible && item.Enabled && item.Shortcuts.Contains(shortcut)) return item;
				var found=FindItem(item.SubItems, shortcut);
				if(found!=null) return found;
			}
			return null;
		}
		#endregion

		#region class Filter
		private class Filter: IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				const int WM_KEYDOWN=0x100;
				const int WM_SYSKEYDOWN=0x104;
				if(m.Msg!=WM_KEYDOWN && m.Msg!=WM_SYSKEYDOWN) return false;
				return ProcessShortcut(Control.FromChildHandle(m.HWnd), (Keys)(int)m.WParam & Keys.KeyCode | Control.ModifierKeys);
			}
		}
		#endregion
	}
}
