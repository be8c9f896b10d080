#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents the strong typed collection of columns of a data source or of a business object.
    /// </summary>
    public class StiDataColumnsCollection : CollectionBase, ICloneable, IStiCollectionNameExists
    {
        #region IStiCollectionNameExists
        public bool ExistsName(string name)
        {
            return Contains(name);
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the collection with copies of its columns. The copy has no owner.
        /// </summary>
        public object Clone()
        {
            var columns = new StiDataColumnsCollection();
            foreach (StiDataColumn column in this)
                columns.Add((StiDataColumn)column.Clone());

            return columns;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiDataColumn);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiDataColumn);
        }

        private void SetOwner(StiDataColumn column)
        {
            if (column == null) return;

            if (DataSource != null)
                column.DataSource = DataSource;

            if (BusinessObject != null)
                column.BusinessObject = BusinessObject;
        }
        #endregion

        #region Methods
        public void Add(StiDataColumn column)
        {
            List.Add(column);
        }

        public void AddRange(StiDataColumn[] columns)
        {
            foreach (var column in columns)
                Add(column);
        }

        public void AddRange(StiDataColumnsCollection columns)
        {
            foreach (StiDataColumn column in columns)
                Add(column);
        }

        public bool Contains(StiDataColumn column)
        {
            return List.Contains(column);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiDataColumn column)
        {
            return List.IndexOf(column);
        }

        /// <summary>
        /// Returns the index of the column with the specified name (case-insensitive), or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            if (name == null) return -1;

            name = name.ToLower(CultureInfo.InvariantCulture);
            for (var index = 0; index < List.Count; index++)
            {
                if (((StiDataColumn)List[index]).Name.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiDataColumn column)
        {
            List.Insert(index, column);
        }

        public void Remove(StiDataColumn column)
        {
            List.Remove(column);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        public List<StiDataColumn> ToList()
        {
            return InnerList.Cast<StiDataColumn>().ToList();
        }

        /// <summary>
        /// Returns the column with the specified name, or, when none has it, the column with this name in the data.
        /// </summary>
        public StiDataColumn GetColumnByName(string name)
        {
            var column = this[name];
            if (column != null) return column;

            return InnerList.Cast<StiDataColumn>()
                .FirstOrDefault(c => string.Equals(c.NameInSource, name, StringComparison.InvariantCultureIgnoreCase));
        }
        #endregion

        #region Properties
        public StiDataColumn this[int index]
        {
            get
            {
                return (StiDataColumn)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiDataColumn this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiDataColumn)List[index];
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

        public StiDataColumn[] Items => (StiDataColumn[])InnerList.ToArray(typeof(StiDataColumn));

        /// <summary>
        /// Gets the data source which owns the collection.
        /// </summary>
        public StiDataSource DataSource { get; }

        /// <summary>
        /// Gets the business object which owns the collection.
        /// </summary>
        public StiBusinessObject BusinessObject { get; }
        #endregion

        #region Constructors
        public StiDataColumnsCollection()
        {
        }

        public StiDataColumnsCollection(StiDataSource dataSource)
        {
            this.DataSource = dataSource;
        }

        public StiDataColumnsCollection(StiBusinessObject businessObject)
        {
            this.BusinessObject = businessObject;
        }
        #endregion
    }
}
