/*
 * Form item list with the same parenting, child-event and cloning behaviour as
 * StiItemListComponent, but exposed publicly only as IReadOnlyList<T>. Insertion and removal by
 * index are internal methods, so only code in this assembly can change its contents. The clone
 * starts with no owner and no subscribers until SetOwnerDuringCloning is called.
 */
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Base.Services;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Stimulsoft.Form.Components
{
	/// <summary>
	/// This component must NOT be inherited so cast to this type is a valid reason to access item list directly for performance
	/// </summary>
	internal sealed class StiItemReadOnlyListComponent<T> : StiListComponentBase<T>, IReadOnlyList<T>, IStiComponentWithChildren where T : StiFormItem
	{
		#region IStiCloneable
		public override object Clone()
		{
			var clone = (StiItemReadOnlyListComponent<T>)base.Clone();
			clone.owner = null;
			clone.ChildAddedInternal = null;
			clone.ChildRemovedInternal = null;

			// The copies are added directly to the list rather than through InsertInternal, so no
			// events fire and no change is reported while cloning.
			clone.children.AddRange(children.Select(item => (T)item.Clone()));
			return clone;
		}
		#endregion IStiCloneable

		#region IReadOnlyList<T>
		public int Count => children.Count;
		/// <summary>
		/// The indexer has no setter, so this type offers no replace path; items change only
		/// through Insert and RemoveAt.
		/// </summary>
		public T this[int index] => children[index];
		#endregion IReadOnlyList<T>

		#region Child management
		// The only reservation is that currently ItemListComponent also implements this class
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
		/// The new owner is stored for later additions and also pushed onto each existing child's
		/// StiParentComponent.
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

		/// <summary>
		/// Both methods route through the base primitives, so each call raises ItemAdded or
		/// ItemRemoved, updates the item's parent and reports one change.
		/// </summary>
		internal void Insert(int index, T newItem) => InsertInternal(index, newItem);
		internal void RemoveAt(int index) => RemoveAtInternal(index);

		public StiItemReadOnlyListComponent(StiFormItem owner, string collectionName) :
			base(collectionName) =>
			this.owner = owner;
	}
}
