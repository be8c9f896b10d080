using System.Collections;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Represents the tabs of a TabStrip.
	/// </summary>
	public class TabsCollection: CollectionBase
	{
		#region Fields
		private TabStrip m_Owner;
		#endregion

		#region Constructors
		public TabsCollection(TabStrip owner)
		{
			m_Owner=owner;
		}
		#endregion

		#region Properties
		public TabItem this[int index]
		{
			get {return (TabItem)List[index];}
		}
		#endregion

		#region Methods
		public int Add(TabItem tab)
		{
			return List.Add(tab);
		}

		public void Insert(int index, TabItem tab)
		{
			List.Insert(index,tab);
		}

		public void Remove(TabItem tab)
		{
			List.Remove(tab);
		}

		public int IndexOf(TabItem tab)
		{
			return List.IndexOf(tab);
		}

		public bool Contains(TabItem tab)
		{
			return List.Contains(tab);
		}

		public void CopyTo(TabItem[] array, int index)
		{
			List.CopyTo(array,index);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index,value);
			m_Owner.OnTabAdded((TabItem)value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index,value);
			m_Owner.OnTabRemoved((TabItem)value,index);
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			m_Owner.OnTabsCleared();
		}

		protected override void OnClear()
		{
			foreach(TabItem tab in List)
				tab.SetParent(null);
			base.OnClear();
		}
		#endregion
	}
}
