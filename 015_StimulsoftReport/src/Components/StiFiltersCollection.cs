using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The filters of the data of a component.
    /// </summary>
    public class StiFiltersCollection : CollectionBase, IEnumerable<StiFilter>, ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        /// <summary>
        /// Returns a collection with copies of the filters.
        /// </summary>
        public object Clone()
        {
            var filters = new StiFiltersCollection();
            foreach (StiFilter filter in List)
                filters.Add((StiFilter)filter.Clone());
            return filters;
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Writes the filters under the keys "0", "1"…, each with its class as "Ident"; an empty collection gives null.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiJsonReportObjectHelper.Serialize.JObjectCollection(this, mode);
        }

        /// <summary>
        /// Replaces the filters with the ones of the JSON collection, each created by its "Ident".
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            Clear();
            foreach (var filter in StiReport.CreateJsonItems<StiFilter>(jObject))
                Add(filter);
        }
        #endregion

        #region IEnumerable<StiFilter>
        public new IEnumerator<StiFilter> GetEnumerator()
        {
            foreach (StiFilter filter in InnerList)
                yield return filter;
        }
        #endregion

        #region Collection
        public void Add(StiFilter filter)
        {
            List.Add(filter);
        }

        public void AddRange(StiFilter[] filters)
        {
            foreach (var filter in filters)
                Add(filter);
        }

        public void AddRange(StiFiltersCollection filters)
        {
            foreach (StiFilter filter in filters)
                Add(filter);
        }

        public bool Contains(StiFilter filter)
        {
            return List.Contains(filter);
        }

        public int IndexOf(StiFilter filter)
        {
            return List.IndexOf(filter);
        }

        public void Insert(int index, StiFilter filter)
        {
            List.Insert(index, filter);
        }

        public void Remove(StiFilter filter)
        {
            List.Remove(filter);
        }

        public StiFilter[] ToArray()
        {
            return (StiFilter[])InnerList.ToArray(typeof(StiFilter));
        }

        public StiFilter this[int index]
        {
            get
            {
                return (StiFilter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion
    }
}
