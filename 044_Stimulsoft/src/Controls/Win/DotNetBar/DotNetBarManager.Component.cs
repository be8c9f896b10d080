using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Manages the bars of a form or user control: the sites they dock on, the layout of the dock
	/// container bars (saved to and loaded from a file) and the keyboard shortcuts of their items.
	/// </summary>
	[ToolboxItem(true)]
	public partial class DotNetBarManager: Component, IMessageFilter
	{
		#region Fields
		private Control m_ParentUserControl=null;
		private Form m_ParentForm=null;
		private bool m_FilterAdded=false;
		#endregion

		#region Constructors
		public DotNetBarManager()
		{
		}

		public DotNetBarManager(IContainer container): this()
		{
			container?.Add(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the bars the manager holds.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<Bar> Bars { get; } = new List<Bar>();

		/// <summary>
		/// Gets the shortcuts the manager runs on the items even while another control has the focus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ShortcutsCollection AutoDispatchShortcuts { get; } = new ShortcutsCollection();

		public DockSite LeftDockSite { get; set; }

		public DockSite RightDockSite { get; set; }

		public DockSite TopDockSite { get; set; }

		public DockSite BottomDockSite { get; set; }

		public DockSite ToolbarLeftDockSite { get; set; }

		public DockSite ToolbarRightDockSite { get; set; }

		public DockSite ToolbarTopDockSite { get; set; }

		public DockSite ToolbarBottomDockSite { get; set; }

		/// <summary>
		/// Gets or sets whether the left and right dock sites take the whole height of the parent.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableFullSizeDock { get; set; } = true;

		/// <summary>
		/// Gets or sets whether a right click on a bar shows the menu to customize it.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowCustomizeContextMenu { get; set; } = true;

		/// <summary>
		/// Gets or sets the visual style of the bars.
		/// </summary>
		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>
		/// Gets or sets the form the bars stand on.
		/// </summary>
		[DefaultValue(null)]
		public Form ParentForm
		{
			get {return m_ParentForm;}
			set
			{
				m_ParentForm=value;
				UpdateFilter();
			}
		}

		/// <summary>
		/// Gets or sets the user control the bars stand on.
		/// </summary>
		[DefaultValue(null)]
		public Control ParentUserControl
		{
			get {return m_ParentUserControl;}
			set
			{
				m_ParentUserControl=value;
				UpdateFilter();
			}
		}

		private Control Parent
		{
			get {return m_ParentUserControl ?? m_ParentForm;}
		}
		#endregion

		#region Methods.Layout
		/// <summary>
		/// Writes the layout of the bars (shown, size, selected panel and the panels shown) to a file.
		/// </summary>
		public void SaveLayout(string fileName)
		{
			var doc=new XmlDocument();
			var root=doc.CreateElement("dotnetbarlayout");
			doc.AppendChild(root);
			foreach(var bar in Bars)
			{
				var node=doc.CreateElement("bar");
				node.SetAttribute("name", bar.Name);
				node.SetAttribute("visible", bar.IsVisibleInLayout ? "1" : "0");
				node.SetAttribute("width", bar.Width.ToString());
				node.SetAttribute("height", bar.Height.ToString());
				node.SetAttribute("dockside", bar.DockSide.ToString());
				var selected=bar.SelectedDockContainerItem;
				if(selected!=null) node.SetAttribute("selected", selected.Name);
				foreach(BaseItem item in bar.Items)
				{
					var itemNode=doc.CreateElement("item");
					itemNode.SetAttribute("name", item.Name);
					itemNode.SetAttribute("visible", item.Visible ? "1" : "0");
					node.AppendChild(itemNode);
				}
				root.AppendChild(node);
			}
			doc.Save(fileName);
		}

		/// <summary>
		/// Reads a layout written by SaveLayout and applies it to the bars of the same names.
		/// </summary>
		public void LoadLayout(string fileName)
		{
			var doc=new XmlDocument();
			doc.Load(fileName);
			if(doc.DocumentElement==null) return;
			foreach(XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if(node.Name!="bar") continue;
				var bar=Bars.Find(b => b.Name==Attribute(node, "name"));
				if(bar==null) continue;

				foreach(XmlNode itemNode in node.ChildNodes)
				{
					var item=bar.Items[Attribute(itemNode, "name") ?? ""];
					if(item!=null) item.Visible=Attribute(itemNode, "visible")!="0";
				}

				int size;
				if(int.TryParse(Attribute(node, "width"), out size) && size>0) bar.Width=size;
				if(int.TryParse(Attribute(node, "height"), out size) && size>0) bar.Height=size;
				var selected=bar.Items[Attribute(node, "selected") ?? ""] as DockContainerItem;
				if(selected!=null) bar.SelectedDockContainerItem=selected;
				bar.Visible=Attribute(node, "visible")!="0";
				bar.RecalcLayout();
				(bar.Parent as DockSite)?.RecalcLayout();
			}
		}

		private static string Attribute(XmlNode node, string name)
		{
			return node.Attributes?[name]?.Value;
		}
		#endregion

		#region Methods.Shortcuts
		private void UpdateFilter()
		{
			if(Parent!=null && !m_FilterAdded)
			{
				Application.AddMessageFilter(this);
				m_FilterAdded=true;
			}
		}

		/// <summary>
		/// Runs the item of one of the bars of the parent whose shortcut is pressed while the
		/// parent's form is active.
		/// </summary>
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			const int WM_KEYDOWN=0x100;
			const int WM_SYSKEYDOWN=0x104;
			if(m.Msg!=WM_KEYDOWN && m.Msg!=WM_SYSKEYDOWN) return false;

			var parent=Parent;
			if(parent==null || parent.IsDisposed || !parent.Visible) return false;
			var form=parent.FindForm();
			if(form==null || Form.ActiveForm!=form) return false;

			var keys=(Keys)(int)m.WParam & Keys.KeyCode | Control.ModifierKeys;
			var shortcut=(eShortcut)keys;
			if(shortcut==eShortcut.None) return false;

			// Text editing keys stay with a focused text box unless the manager dispatches them always.
			var focused=FindFocused(form);
			if(focused is TextBoxBase && !AutoDispatchShortcuts.Contains(shortcut)) return false;

			var item=FindItem(parent, shortcut);
			if(item==null) return false;
			item.RaiseClick(new Events.EventSourceArgs(eEventSource.Keyboard, shortcut));
			return true;
		}

		private static Control FindFocused(Control control)
		{
			var container=control as ContainerControl;
			while(container!=null && container.ActiveControl!=null)
			{
				control=container.ActiveControl;
				container=control as ContainerControl;
			}
			return control;
		}

		private BaseItem FindItem(Control parent, eShortcut shortcut)
		{
			foreach(var bar in Bars)
			{
				var item=FindItem(bar.Items, shortcut);
				if(item!=null) return item;
			}
			return FindItemInControls(parent, shortcut);
		}

		private static BaseItem FindItemInControls(Control control, eShortcut shortcut)
		{
			foreach(Control child in control.Controls)
			{
				var bar=child as Bar;
				if(bar!=null && (bar.Visible || bar is ContextMenuBar))
				{
					var item=FindItem(bar.Items, shortcut);
					if(item!=null) return item;
				}
				if(child.Visible)
				{
					var found=FindItemInControls(child, shortcut);
					if(found!=null) return found;
				}
			}
			return null;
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

		protected override void Dispose(bool disposing)
		{
			if(m_FilterAdded)
			{
				Application.RemoveMessageFilter(this);
				m_FilterAdded=false;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
