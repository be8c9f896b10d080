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
    /// Represents the strong typed collection of parameters of a data source.
    /// </summary>
    public class StiDataParametersCollection : CollectionBase, ICloneable, IStiCollectionNameExists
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
            var collection = new StiDataParametersCollection();
            foreach (StiDataParameter item in this)
                collection.Add((StiDataParameter)item.Clone());

            return collection;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiDataParameter);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiDataParameter);
        }

        private void SetOwner(StiDataParameter item)
        {
            if (item != null && DataSource != null)
                item.DataSource = DataSource;
        }
        #endregion

        #region Methods
        public void Add(StiDataParameter item)
        {
            List.Add(item);
        }

        public void AddRange(StiDataParameter[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(StiDataParametersCollection items)
        {
            foreach (StiDataParameter item in items)
                Add(item);
        }

        public bool Contains(StiDataParameter item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiDataParameter item)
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
                var itemName = ((StiDataParameter)List[index]).Name;
                if (itemName != null && itemName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiDataParameter item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiDataParameter item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<StiDataParameter> ToList()
        {
            return InnerList.Cast<StiDataParameter>().ToList();
        }
        #endregion

        #region Properties
        public StiDataParameter this[int index]
        {
            get
            {
                return (StiDataParameter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiDataParameter this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiDataParameter)List[index];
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

        public StiDataParameter[] Items => (StiDataParameter[])InnerList.ToArray(typeof(StiDataParameter));

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public StiDataSource DataSource { get; }
        #endregion

        #region Constructors
        public StiDataParametersCollection() : this(null)
        {
        }

        public StiDataParametersCollection(StiDataSource dataSource)
        {
            this.DataSource = dataSource;
        }
        #endregion
    }
}
