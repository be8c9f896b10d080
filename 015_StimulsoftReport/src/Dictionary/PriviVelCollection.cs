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
    /// Represents the strong typed collection of databases of a dictionary.
    /// </summary>
    public class PriviVelCollection : CollectionBase, ICloneable, IStiCollectionNameExists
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
            var collection = new PriviVelCollection();
            foreach (PriviVel item in this)
                collection.Add((PriviVel)item.Clone());

            return collection;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as PriviVel);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as PriviVel);
        }

        private void SetOwner(PriviVel item)
        {
            if (item != null && Dictionary != null)
                item.Dictionary = Dictionary;
        }
        #endregion

        #region Methods
        public void Add(PriviVel item)
        {
            List.Add(item);
        }

        public void AddRange(PriviVel[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(PriviVelCollection items)
        {
            foreach (PriviVel item in items)
                Add(item);
        }

        public bool Contains(PriviVel item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(PriviVel item)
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
                var itemName = ((PriviVel)List[index]).Name;
                if (itemName != null && itemName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, PriviVel item)
        {
            List.Insert(index, item);
        }

        public void Remove(PriviVel item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<PriviVel> ToList()
        {
            return InnerList.Cast<PriviVel>().ToList();
        }
        #endregion

        #region Properties
        public PriviVel this[int index]
        {
            get
            {
                return (PriviVel)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public PriviVel this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (PriviVel)List[index];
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

        public PriviVel[] Items => (PriviVel[])InnerList.ToArray(typeof(PriviVel));

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public StiDictionary Dictionary { get; }
        #endregion

        #region Constructors
        public PriviVelCollection() : this(null)
        {
        }

        public PriviVelCollection(StiDictionary dictionary)
        {
            this.Dictionary = dictionary;
        }
        #endregion
    }
}
