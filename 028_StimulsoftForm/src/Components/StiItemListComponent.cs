/*
 * Ordered, editable list of form items, exposed as IList<T> and also as a component with children.
 * Every edit goes through the change-reporting primitives of StiListComponentBase. The OnItemAdd
 * and OnItemRemove overrides set each item's StiParentComponent to this list's owner, or to null
 * on removal, and then raise the child events. Cloning deep-clones every item, but the clone
 * starts with no owner and no child-event subscribers.
 */
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Base.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Components
{
	/// <summary>
	/// This component must NOT be inherited so cast to this type is a valid reason to access item list directly for performance
	/// </summary>
	internal sealed class StiItemListComponent<T> : StiListComponentBase<T>, IList<T>, IStiComponentWithChildren where T : StiFormItem
	{
		#region IStiCloneable
		public override object Clone()
		{
			var clone = (StiItemListComponent<T>)base.Clone();
			// The clone must not point at the source's owner; SetOwnerDuringCloning supplies the
			// new one, and any item inserted before that gets a null parent.
			clone.owner = null;
			clone.ChildAddedInternal = null;
			clone.ChildRemovedInternal = null;

			// AddRange writes the copies straight into the list and bypasses InsertInternal, so
			// cloning raises no ItemAdded event and reports no change.
			clone.children.AddRange(children.Select(item => (T)item.Clone()));

			return clone;
		}
		#endregion IStiCloneable

		#region IList<T>
		bool ICollection<T>.IsReadOnly => false;
		public int Count => children.Count;
		/// <summary>
		/// Assigning by index goes through ReplaceAtInternal, which detaches the old item's parent
		/// before attaching the new item.
		/// </summary>
		public T this[int index] { get => children[index]; set => this.ReplaceAtInternal(index, value); }

		/// <summary>
		/// Appending means inserting at index Count, so Add and Insert share one event and
		/// reporting path.
		/// </summary>
		public void Add(T item) => InsertInternal(Count, item);
		public void Clear() => ClearInternal();
		public bool Contains(T item) => children.Contains(item);
		public void CopyTo(T[] array, int arrayIndex) => children.CopyTo(array, arrayIndex);
		public int IndexOf(T item) => children.IndexOf(item);
		public void Insert(int index, T item) => InsertInternal(index, item);
		public bool Remove(T item) => RemoveInternal(item);
		public void RemoveAt(int index) => this.RemoveAtInternal(index);
		#endregion IList<T>

		public int FindIndex(Predicate<T> match) => children.FindIndex(match);

		#region Child management
		// The only reservation is that currently ItemReadOnlyListComponent also implements this class
		event Action<StiFormItem> IStiComponentWithChildren.ChildAdded
		{
			add => ChildAddedInternal += value;
			remove => ChildAddedInternal -= value;
		}
		event Action<StiFormItem> IStiComponentWithChildren.ChildRemoved
		{
			add => ChildRemovedInternal += value;
			remove => ChildRemovedInternal -= value;
		}
		private event Action<StiFormItem> ChildAddedInternal;
		private event Action<StiFormItem> ChildRemovedInternal;

		private protected override void OnItemAdd(T addedItem)
		{
			addedItem.Component<StiParentComponent>().Parent = owner;
			ChildAddedInternal?.Invoke(addedItem);
		}

		private protected override void OnItemRemove(T removedItem)
		{
			removedItem.Component<StiParentComponent>().Parent = null;
			ChildRemovedInternal?.Invoke(removedItem);
		}

		IReadOnlyCollection<StiFormItem> IStiComponentWithChildren.Children => children.AsReadOnly();
		/// <summary>
		/// Sets the owner field and also rewrites the parent of every current child, so items added
		/// later and items already present agree on the same owner.
		/// </summary>
		void IStiComponentWithChildren.SetOwnerDuringCloning(StiFormItem newOwner)
		{
			this.owner = newOwner;
			foreach (var child in children)
			{
				child.Component<StiParentComponent>().Parent = newOwner;
			}
		}
		private StiFormItem owner;
		#endregion Child management

		public StiItemListComponent(StiFormItem owner, string collectionName) :
			base(collectionName) =>
			this.owner = owner;
	}
}
