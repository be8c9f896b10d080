/*
 * Wraps a List<T> behind a read-only list interface. Every change method copies the wrapped list
 * into a new instance, applies the change to that copy and returns it, so the original instance
 * never changes. Indexing, Count, enumeration and IndexOf read the wrapped list directly. Clone
 * builds a new instance from data.CloneList(), which is why T must be ICloneable. Clear hands back
 * the shared Empty instance instead of allocating.
 */
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Form.Properties
{
    public class StiImmutableList<T> : IEnumerable<T>, IReadOnlyList<T>, System.ICloneable
            where T : System.ICloneable
    {
        /// <summary>
        /// No shown method changes this list after construction; mutators copy it first and change
        /// only the copy.
        /// </summary>
        private List<T> data;
        /// <summary>
        /// Shared by every caller and returned by Clear, so all cleared lists are this same
        /// instance.
        /// </summary>
        public static readonly StiImmutableList<T> Empty = new StiImmutableList<T>();

        #region IReadOnlyList<T>
        public IEnumerator<T> GetEnumerator()
        {
            return data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            return new StiImmutableList<T>(data.CloneList());
        }
        #endregion

        public T this[int index] => data[index];
        public int Count => data.Count;

        /// <summary>
        /// Copies all elements, so each call costs O(n). For example, [a, b].Add(c) returns a new
        /// [a, b, c] while the source stays [a, b].
        /// </summary>
        public StiImmutableList<T> Add(T item)
        {
            var result = new StiImmutableList<T>(new List<T>(data));
            result.data.Add(item);
            return result;
        }

        public StiImmutableList<T> AddRange(IEnumerable<T> items)
        {
            var result = new StiImmutableList<T>(new List<T>(data));
            result.data.AddRange(items);
            return result;

        }

        /// <summary>
        /// Returns the shared Empty rather than a new instance.
        /// </summary>
        public StiImmutableList<T> Clear()
        {
            return Empty;
        }

        public int IndexOf(T item)
        {
            return data.IndexOf(item);
        }

        public StiImmutableList<T> Insert(int index, T item)
        {
            var result = new StiImmutableList<T>(new List<T>(data));
            result.data.Insert(index, item);
            return result;
        }

        /// <summary>
        /// Uses List.Remove, so only the first equal item goes. If there is no match, the result is
        /// a new list equal to this one, not this instance.
        /// </summary>
        public StiImmutableList<T> Remove(T item)
        {
            var result = new StiImmutableList<T>(new List<T>(data));
            result.data.Remove(item);
            return result;
        }

        /// <summary>
        /// An out-of-range index throws from List.RemoveAt, after the copy has been made.
        /// </summary>
        public StiImmutableList<T> RemoveAt(int index)
        {
            var result = new StiImmutableList<T>(new List<T>(data));
            result.data.RemoveAt(index);
            return result;

        }

        public StiImmutableList<T> SetItem(int index, T item)
        {
            var result = new StiImmutableList<T>(new List<T>(data));
            result.data[index] = item;
            return result;

        }

        private StiImmutableList()
        {
            data = new List<T>();
        }

        /// <summary>
        /// Takes the given list as-is, without copying; every caller here passes a freshly built
        /// list.
        /// </summary>
        private StiImmutableList(List<T> data)
        {
            this.data = data;
        }
    }
}
