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
    /// Represents the strong typed collection of data relations of a dictionary.
    /// </summary>
    public class StiDataRelationsCollection : CollectionBase, ICloneable, IStiCollectionNameExists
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
            var collection = new StiDataRelationsCollection();
            foreach (StiDataRelation item in this)
                collection.Add((StiDataRelation)item.Clone());

            return collection;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiDataRelation);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiDataRelation);
        }

        private void SetOwner(StiDataRelation item)
        {
            if (item != null && Dictionary != null)
                item.Dictionary = Dictionary;
        }
        #endregion

        #region Methods
        public void Add(StiDataRelation item)
        {
            List.Add(item);
        }

        public void AddRange(StiDataRelation[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(StiDataRelationsCollection items)
        {
            foreach (StiDataRelation item in items)
                Add(item);
        }

        public bool Contains(StiDataRelation item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiDataRelation item)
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
                var itemName = ((StiDataRelation)List[index]).Name;
                if (itemName != null && itemName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiDataRelation item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiDataRelation item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<StiDataRelation> ToList()
        {
            return InnerList.Cast<StiDataRelation>().ToList();
        }
        #endregion

        #region Properties
        public StiDataRelation this[int index]
        {
            get
            {
                return (StiDataRelation)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiDataRelation this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiDataRelation)List[index];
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

        public StiDataRelation[] Items => (StiDataRelation[])InnerList.ToArray(typeof(StiDataRelation));

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public StiDictionary Dictionary { get; }
        #endregion

        #region Constructors
        public StiDataRelationsCollection() : this(null)
        {
        }

        public StiDataRelationsCollection(StiDictionary dictionary)
        {
            this.Dictionary = dictionary;
        }
        #endregion
    }
}
