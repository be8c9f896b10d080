using System.Collections.ObjectModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The sub items of an item; adding an item makes the owner its parent and takes it out of the
	/// collection that held it before.
	/// </summary>
	public class SubItemsCollection: Collection<BaseItem>
	{
		private readonly BaseItem m_Owner;

		public SubItemsCollection(BaseItem owner)
		{
			m_Owner=owner;
		}

		public void AddRange(BaseItem[] items)
		{
			foreach(var item in items) Add(item);
		}

		/// <summary>
		/// Adds the item at the given place (0 puts it first).
		/// </summary>
		public void Add(BaseItem item, int index)
		{
			Insert(index, item);
		}

		public bool Contains(string name)
		{
			return this[name]!=null;
		}

		public BaseItem this[string name]
		{
			get
			{
				foreach(var item in this)
					if(item.Name==name) return item;
				return null;
			}
		}

		protected override void InsertItem(int index, BaseItem item)
		{
			var former=item.Parent?.SubItems;
			var at=former?.IndexOf(item) ?? -1;
			if(at>=0)
			{
				former.RemoveAt(at);
				if(former==this && at<index) index--;
			}
			base.InsertItem(index, item);
			item.Parent=m_Owner;
			item.OnContainerChanged();
			m_Owner.OnItemAdded(item);
			m_Owner.Refresh();
		}

		protected override void RemoveItem(int index)
		{
			var item=this[index];
			base.RemoveItem(index);
			item.Parent=null;
			item.OnContainerChanged();
			m_Owner.OnAfterItemRemoved(item);
			m_Owner.Refresh();
		}

		protected override void ClearItems()
		{
			var items=new BaseItem[Count];
			CopyTo(items, 0);
			base.ClearItems();
			foreach(var item in items)
			{
				item.Parent=null;
				item.OnContainerChanged();
				m_Owner.OnAfterItemRemoved(item);
			}
			m_Owner.Refresh();
		}
	}
}
