/*
 * Change-reporting list of T that the item and value list components build on. Every edit funnels
 * through InsertInternal, RemoveAtInternal, ReplaceAtInternal or ClearInternal. Each of these
 * opens one change transaction, runs the item events and the OnItemAdd and OnItemRemove hooks, and
 * reports under the collection name given to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;

namespace Stimulsoft.Form.Components
{
	internal abstract class StiListComponentBase<T> : StiChangeReportingComponent, IEnumerable<T>
	{
		private protected List<T> children = new List<T>();
		private readonly string collectionName;

		#region IStiCloneable
		public override object Clone()
		{
			var clone = (StiListComponentBase<T>)base.Clone();

			clone.ItemAdded = null;
			clone.ItemReplaced = null;
			clone.ItemRemoved = null;

			// The clone gets a fresh, empty List and no event subscribers; derived Clone overrides
			// fill it, so the clone never shares the source's List instance.
			clone.children = new List<T>();
			return clone;
		}
		#endregion IStiCloneable

		#region IEnumerable<T>
		public IEnumerator<T> GetEnumerator() => children.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => children.GetEnumerator();
		#endregion IEnumerable<T>

		internal event Action<T, int> ItemAdded;
		internal event Action<int> ItemReplaced;
		internal event Action<T, int> ItemRemoved;

		private protected virtual void OnItemAdd(T addedItem) { }
		private protected virtual void OnItemRemove(T removedItem) { }
		private protected void InsertInternal(int index, T newItem)
		{
			// The item is inserted before the transaction opens, so an out-of-range index throws
			// with no event raised and no change reported.
			children.Insert(index, newItem);
			using (var transaction = GetChangeTransaction())
			{
				ItemAdded?.Invoke(newItem, index);
				OnItemAdd(newItem);
				transaction.Report(this, collectionName);
			}
		}

		private protected bool RemoveInternal(T item)
		{
			int index = children.IndexOf(item);
			if (index < 0)
				return false;

			RemoveAtInternal(index);
			return true;
		}

		private protected void RemoveAtInternal(int index)
		{
			var itemToRemove = children[index];
			// The item is read before the transaction, so a bad index throws before any
			// transaction is created; inside, the removal comes first, so handlers already see the
			// shortened list.
			using (var transaction = GetChangeTransaction())
			{
				children.RemoveAt(index);
				ItemRemoved?.Invoke(itemToRemove, index);
				OnItemRemove(itemToRemove);
				transaction.Report(this, collectionName);
			}
		}

		private protected void ReplaceAtInternal(int index, T newItem)
		{
			// A replace raises only ItemReplaced, not ItemAdded or ItemRemoved, although both
			// hooks still run on the old and the new item.
			var oldItem = children[index];
			using (var transaction = GetChangeTransaction())
			{
				children.RemoveAt(index);
				OnItemRemove(oldItem);
				children.Insert(index, newItem);
				OnItemAdd(newItem);
				ItemReplaced?.Invoke(index);
				transaction.Report(this, collectionName);
			}
		}

		private protected void ClearInternal()
		{
			// Empty call is a no-op, return before creating a change transaction
			if (children.Count < 1)
				return;

			using (var transaction = GetChangeTransaction())
			{
				// The loop walks from the end so each RemoveAt index stays valid; with three
				// items, events fire for indices 2, 1 and 0, all inside one transaction that
				// reports once.
				for (int i = children.Count - 1; i > -1; i--)
				{
					var item = children[i];
					children.RemoveAt(i);
					ItemRemoved?.Invoke(item, i);
					OnItemRemove(item);
				}

				transaction.Report(this, collectionName);
			}
		}

		private protected StiListComponentBase(string collectionName)
		{
			this.collectionName = collectionName;
		}
	}
}
