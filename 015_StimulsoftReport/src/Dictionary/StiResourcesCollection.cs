#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents the strong typed collection of resources of a dictionary.
    /// </summary>
    public class StiResourcesCollection : CollectionBase, ICloneable, IStiCollectionNameExists
    {
        #region IStiCollectionNameExists
        public bool ExistsName(string name)
        {
            return Contains(name);
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the collection with copies of its items.
        /// </summary>
        public object Clone()
        {
            var collection = new StiResourcesCollection();
            foreach (StiResource item in this)
                collection.Add((StiResource)item.Clone());

            return collection;
        }

        /// <summary>
        /// Returns copies of the resources in a list.
        /// </summary>
        public System.Collections.Generic.List<StiResource> CloneAsList()
        {
            var list = new System.Collections.Generic.List<StiResource>();
            foreach (StiResource resource in this)
                list.Add((StiResource)resource.Clone());
            return list;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiResource);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiResource);
        }

        private void SetOwner(StiResource item)
        {
            if (item != null && Dictionary != null)
                item.Dictionary = Dictionary;
        }
        #endregion

        #region Methods
        public void Add(StiResource item)
        {
            List.Add(item);
        }

        public void AddRange(StiResource[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(StiResourcesCollection items)
        {
            foreach (StiResource item in items)
                Add(item);
        }

        public bool Contains(StiResource item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiResource item)
        {
            return List.IndexOf(item);
        }

        /// <summary>
        /// Returns the index of the item with the specified name (case-insensitive), or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            if (name == null) return -1;

            name = name.ToLower(CultureInfo.InvariantCulture);
            for (var index = 0; index < List.Count; index++)
            {
                var itemName = ((StiResource)List[index]).Name;
                if (itemName != null && itemName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiResource item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiResource item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<StiResource> ToList()
        {
            return InnerList.Cast<StiResource>().ToList();
        }
        #endregion

        #region Properties
        public StiResource this[int index]
        {
            get
            {
                return (StiResource)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiResource this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiResource)List[index];
            }
            set
            {
                var index = IndexOf(name);
                if (index == -1)
                    Add(value);
                else
                    List[index] = value;
            }
        }

        public StiResource[] Items => (StiResource[])InnerList.ToArray(typeof(StiResource));

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public StiDictionary Dictionary { get; }
        #endregion

        #region Constructors
        public StiResourcesCollection() : this(null)
        {
        }

        public StiResourcesCollection(StiDictionary dictionary)
        {
            this.Dictionary = dictionary;
        }
        #endregion
    }
}
