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
    /// Represents the strong typed collection of data sources of a dictionary.
    /// </summary>
    public class StiDataSourcesCollection : CollectionBase, ICloneable, IStiCollectionNameExists
    {
        /// <summary>
        /// Gets the data sources whose names hold spaces, under their names lowercased without the spaces, which the
        /// parser finds them by while it reads an expression.
        /// </summary>
        public Hashtable CachedDataSources { get; } = new Hashtable();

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
            var collection = new StiDataSourcesCollection();
            foreach (StiDataSource item in this)
                collection.Add((StiDataSource)item.Clone());

            return collection;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiDataSource);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiDataSource);
        }

        private void SetOwner(StiDataSource item)
        {
            if (item != null && Dictionary != null)
                item.Dictionary = Dictionary;
        }
        #endregion

        #region Methods
        public void Add(StiDataSource item)
        {
            List.Add(item);
        }

        public void AddRange(StiDataSource[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(StiDataSourcesCollection items)
        {
            foreach (StiDataSource item in items)
                Add(item);
        }

        public bool Contains(StiDataSource item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiDataSource item)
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
                var itemName = ((StiDataSource)List[index]).Name;
                if (itemName != null && itemName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiDataSource item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiDataSource item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<StiDataSource> ToList()
        {
            return InnerList.Cast<StiDataSource>().ToList();
        }
        #endregion

        #region Properties
        public StiDataSource this[int index]
        {
            get
            {
                return (StiDataSource)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiDataSource this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiDataSource)List[index];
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

        public StiDataSource[] Items => (StiDataSource[])InnerList.ToArray(typeof(StiDataSource));

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public StiDictionary Dictionary { get; }
        #endregion

        #region Constructors
        public StiDataSourcesCollection() : this(null)
        {
        }

        public StiDataSourcesCollection(StiDictionary dictionary)
        {
            this.Dictionary = dictionary;
        }
        #endregion
    }
}
