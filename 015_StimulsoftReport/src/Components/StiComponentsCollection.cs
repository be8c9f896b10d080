using System;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A collection of report components. A collection that has an owner container makes the
    /// container the parent of each component added to it.
    /// </summary>
    public class StiComponentsCollection : CollectionBase, IEnumerable<StiComponent>, ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Returns a collection with the same components (the components are not cloned).
        /// </summary>
        public object Clone()
        {
            var comps = new StiComponentsCollection(null);
            foreach (StiComponent comp in List)
                comps.InnerList.Add(comp);
            return comps;
        }
        #endregion

        #region IEnumerable<StiComponent>
        public new IEnumerator<StiComponent> GetEnumerator()
        {
            foreach (StiComponent comp in InnerList)
                yield return comp;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            if (owner != null && value is StiComponent comp)
                comp.Parent = owner;
        }

        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is StiComponent))
                throw new ArgumentException("Only components can be added to the collection.");
        }

        public void Add(StiComponent component)
        {
            List.Add(component);
        }

        public void AddRange(StiComponent[] components)
        {
            foreach (var component in components)
                Add(component);
        }

        public void AddRange(StiComponentsCollection components)
        {
            foreach (StiComponent component in components)
                Add(component);
        }

        public void AddRange(IEnumerable<StiComponent> components)
        {
            foreach (var component in components)
                Add(component);
        }

        public bool Contains(StiComponent component)
        {
            return List.Contains(component);
        }

        public int IndexOf(StiComponent component)
        {
            return List.IndexOf(component);
        }

        public int IndexOf(string name)
        {
            for (var index = 0; index < Count; index++)
            {
                if (this[index].Name == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiComponent component)
        {
            List.Insert(index, component);
        }

        public void Remove(StiComponent component)
        {
            if (List.Contains(component))
                List.Remove(component);
        }

        public void CopyTo(StiComponent[] array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        public StiComponent[] ToArray()
        {
            return (StiComponent[])InnerList.ToArray(typeof(StiComponent));
        }

        public List<StiComponent> ToList()
        {
            var list = new List<StiComponent>();
            foreach (StiComponent comp in InnerList)
                list.Add(comp);
            return list;
        }

        public StiComponent this[int index]
        {
            get
            {
                return (StiComponent)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Gets the component with the given name (the comparison ignores the case) or null.
        /// </summary>
        public StiComponent this[string name]
        {
            get
            {
                if (name == null) return null;

                foreach (StiComponent comp in InnerList)
                {
                    if (string.Equals(comp.Name, name, StringComparison.InvariantCultureIgnoreCase))
                        return comp;
                }
                return null;
            }
            set
            {
                for (var index = 0; index < Count; index++)
                {
                    if (string.Equals(this[index].Name, name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this[index] = value;
                        return;
                    }
                }
                Add(value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the given container the parent of all components of the collection.
        /// </summary>
        public void SetParent(StiContainer parent)
        {
            foreach (StiComponent comp in InnerList)
                comp.Parent = parent;
        }

        /// <summary>
        /// Sorts the components by the moment they were selected: the earliest selected first.
        /// </summary>
        public void SortBySelectionTick()
        {
            SortBy((x, y) => x.SelectionTick.CompareTo(y.SelectionTick));
        }

        /// <summary>
        /// Sorts the components by their priority; components with equal priority keep their order.
        /// </summary>
        public void SortByPriority()
        {
            SortBy((x, y) => x.Priority.CompareTo(y.Priority));
        }

        /// <summary>
        /// Sorts the components by their top position; components at the same height keep their order.
        /// </summary>
        public void SortBandsByTopPosition()
        {
            SortBy((x, y) => x.Top.CompareTo(y.Top));
        }

        /// <summary>
        /// Sorts the components by their left position; components at the same place keep their order.
        /// </summary>
        public void SortBandsByLeftPosition()
        {
            SortBy((x, y) => x.Left.CompareTo(y.Left));
        }

        /// <summary>
        /// A stable sort of the components by the comparison.
        /// </summary>
        private void SortBy(Comparison<StiComponent> comparison)
        {
            var list = ToList();
            var indexed = new List<KeyValuePair<int, StiComponent>>();
            for (var index = 0; index < list.Count; index++)
                indexed.Add(new KeyValuePair<int, StiComponent>(index, list[index]));

            indexed.Sort((x, y) =>
            {
                var result = comparison(x.Value, y.Value);
                return result != 0 ? result : x.Key.CompareTo(y.Key);
            });

            InnerList.Clear();
            foreach (var pair in indexed)
                InnerList.Add(pair.Value);
        }
        #endregion

        #region Fields
        private StiContainer owner;

        /// <summary>
        /// Gets or sets the container which becomes the parent of the added components.
        /// </summary>
        internal StiContainer Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        /// <summary>
        /// The object that locks the collection while it is walked (the collection's own SyncRoot).
        /// </summary>
        public object SyncRoot => ((ICollection)this).SyncRoot;
        #endregion

        #region Constructors
        public StiComponentsCollection() : this(null)
        {
        }

        public StiComponentsCollection(StiContainer owner)
        {
            this.owner = owner;
        }
        #endregion
    }
}
