/*
 * Editable IList<T> of plain values built on StiListComponentBase. Every add, insert, remove,
 * replace and clear opens a change transaction and raises the base item events. Unlike the item
 * lists, it has no parenting hooks and no child events.
 */
using Stimulsoft.Base.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Components
{
	/// <summary>
	/// This component must NOT be inherited so cast to this type is a valid reason to access item list directly for performance
	/// </summary>
	internal sealed class StiValueListComponent<T> : StiListComponentBase<T>, IList<T>
	{
		#region IStiCloneable
		public override object Clone()
		{
			var clone = (StiValueListComponent<T>)base.Clone();
			// The values are copied into the clone's fresh list as they are, without cloning each
			// element, so reference-type elements are shared with the source.
			clone.children.AddRange(children);
			return clone;
		}
		#endregion IStiCloneable

		#region IList<T>
		bool ICollection<T>.IsReadOnly => false;
		public int Count => children.Count;
		/// <summary>
		/// Setting by index replaces through ReplaceAtInternal, which raises ItemReplaced rather
		/// than a remove and an add.
		/// </summary>
		public T this[int index] { get => children[index]; set => ReplaceAtInternal(index, value); }

		public void Add(T item) => InsertInternal(Count, item);
		public void Clear() => ClearInternal();
		public bool Contains(T item) => children.Contains(item);
		public void CopyTo(T[] array, int arrayIndex) => children.CopyTo(array, arrayIndex);
		public int IndexOf(T item) => children.IndexOf(item);
		public void Insert(int index, T item) => InsertInternal(index, item);
		public bool Remove(T item) => RemoveInternal(item);
		public void RemoveAt(int index) => RemoveAtInternal(index);
		#endregion IList<T>

		public StiValueListComponent(string collectionName) :
			base(collectionName)
		{
		}
	}
}
