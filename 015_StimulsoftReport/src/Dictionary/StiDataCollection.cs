#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents the data store of a dictionary: the data registered under names.
    /// </summary>
    public class StiDataCollection : CollectionBase
    {
        #region Methods
        public void Add(StiData data)
        {
            List.Add(data);
        }

        public void AddRange(StiData[] datas)
        {
            foreach (var data in datas)
                Add(data);
        }

        public bool Contains(StiData data)
        {
            return List.Contains(data);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        public int IndexOf(StiData data)
        {
            return List.IndexOf(data);
        }

        /// <summary>
        /// Returns the index of the data with the specified name (case-insensitive), or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            if (name == null) return -1;

            name = name.ToLower(CultureInfo.InvariantCulture);
            for (var index = 0; index < List.Count; index++)
            {
                var dataName = ((StiData)List[index]).Name;
                if (dataName != null && dataName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Remove(StiData data)
        {
            List.Remove(data);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        /// <summary>
        /// Registers data under the specified name; data with the same name is replaced.
        /// </summary>
        public void RegData(string name, string alias, object data)
        {
            Remove(name);
            Add(new StiData(name, alias, data));
        }

        /// <summary>
        /// Registers each item of the specified collection under its name and alias; data with the
        /// same name is replaced. A business object stays a business object.
        /// </summary>
        public void RegData(StiDataCollection datas)
        {
            if (datas == null || datas == this) return;

            foreach (var data in datas.ToList())
            {
                Remove(data.Name);
                Add(data.IsBusinessObjectData ? data : new StiData(data.Name, data.Alias, data.Data));
            }
        }

        /// <summary>
        /// Removes the data which the report registered itself (connected databases) and closes their connections.
        /// </summary>
        public void ClearReportData()
        {
            foreach (var data in ToList().Where(d => d.IsReportData))
            {
                if (data.Data is DbConnection connection)
                {
                    try
                    {
                        connection.Close();
                        connection.Dispose();
                    }
                    catch
                    {
                    }
                }
                Remove(data);
            }
        }

        public List<StiData> ToList()
        {
            return InnerList.Cast<StiData>().ToList();
        }
        #endregion

        #region Properties
        public StiData this[int index]
        {
            get
            {
                return (StiData)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiData this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiData)List[index];
            }
        }

        public StiData[] Items => (StiData[])InnerList.ToArray(typeof(StiData));
        #endregion
    }
}
