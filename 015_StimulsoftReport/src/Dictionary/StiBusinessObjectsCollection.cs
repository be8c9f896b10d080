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
    /// Represents the strong typed collection of business objects of a dictionary or of a parent business object.
    /// </summary>
    public class StiBusinessObjectsCollection : CollectionBase, ICloneable, IStiCollectionNameExists
    {
        #region IStiCollectionNameExists
        public bool ExistsName(string name)
        {
            return Contains(name);
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            var collection = new StiBusinessObjectsCollection();
            foreach (StiBusinessObject item in this)
                collection.Add((StiBusinessObject)item.Clone());

            return collection;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiBusinessObject);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiBusinessObject);
        }

        private void SetOwner(StiBusinessObject item)
        {
            if (item == null) return;

            if (Dictionary != null)
                item.Dictionary = Dictionary;

            if (ParentBusinessObject != null)
                item.ParentBusinessObject = ParentBusinessObject;
        }
        #endregion

        #region Methods
        public void Add(StiBusinessObject item)
        {
            List.Add(item);
        }

        public void AddRange(StiBusinessObject[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(StiBusinessObjectsCollection items)
        {
            foreach (StiBusinessObject item in items)
                Add(item);
        }

        public bool Contains(StiBusinessObject item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiBusinessObject item)
        {
            return List.IndexOf(item);
        }

        /// <summary>
        /// Returns the index of the business object with the specified name (case-insensitive), or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            if (name == null) return -1;

            name = name.ToLower(CultureInfo.InvariantCulture);
            for (var index = 0; index < List.Count; index++)
            {
                if (((StiBusinessObject)List[index]).Name.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiBusinessObject item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiBusinessObject item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<StiBusinessObject> ToList()
        {
            return InnerList.Cast<StiBusinessObject>().ToList();
        }

        /// <summary>
        /// Returns the business object with the specified guid, looking through the child business objects too.
        /// </summary>
        public StiBusinessObject GetByGuid(string guid)
        {
            foreach (StiBusinessObject item in this)
            {
                if (item.Guid == guid) return item;

                var child = item.BusinessObjects.GetByGuid(guid);
                if (child != null) return child;
            }
            return null;
        }
        #endregion

        #region Properties
        public StiBusinessObject this[int index]
        {
            get
            {
                return (StiBusinessObject)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiBusinessObject this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiBusinessObject)List[index];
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

        public StiBusinessObject[] Items => (StiBusinessObject[])InnerList.ToArray(typeof(StiBusinessObject));

        /// <summary>
        /// Gets the dictionary which owns the collection.
        /// </summary>
        public StiDictionary Dictionary { get; }

        /// <summary>
        /// Gets the business object which owns the collection.
        /// </summary>
        public StiBusinessObject ParentBusinessObject { get; }
        #endregion

        #region Constructors
        public StiBusinessObjectsCollection() : this(null, null)
        {
        }

        public StiBusinessObjectsCollection(StiDictionary dictionary, StiBusinessObject parentBusinessObject)
        {
            this.Dictionary = dictionary;
            this.ParentBusinessObject = parentBusinessObject;
        }
        #endregion
    }
}
