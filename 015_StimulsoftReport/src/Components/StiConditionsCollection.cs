using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The conditions of a component, checked in their order.
    /// </summary>
    public class StiConditionsCollection : CollectionBase, IEnumerable<StiBaseCondition>, ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        /// <summary>
        /// Returns a collection with copies of the conditions.
        /// </summary>
        public object Clone()
        {
            var conditions = new StiConditionsCollection();
            foreach (StiBaseCondition condition in List)
                conditions.Add((StiBaseCondition)condition.Clone());
            return conditions;
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Writes the conditions under the keys "0", "1"…, each with its class as "Ident"; an empty collection gives null.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiJsonReportObjectHelper.Serialize.JObjectCollection(this, mode);
        }

        /// <summary>
        /// Replaces the conditions with the ones of the JSON collection, each created by its "Ident".
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            Clear();
            foreach (var condition in StiReport.CreateJsonItems<StiBaseCondition>(jObject))
                Add(condition);
        }
        #endregion

        #region IEnumerable<StiBaseCondition>
        public new IEnumerator<StiBaseCondition> GetEnumerator()
        {
            foreach (StiBaseCondition condition in InnerList)
                yield return condition;
        }
        #endregion

        #region Collection
        public void Add(StiBaseCondition condition)
        {
            List.Add(condition);
        }

        public void AddRange(StiBaseCondition[] conditions)
        {
            foreach (var condition in conditions)
                Add(condition);
        }

        public void AddRange(StiConditionsCollection conditions)
        {
            foreach (StiBaseCondition condition in conditions)
                Add(condition);
        }

        public bool Contains(StiBaseCondition condition)
        {
            return List.Contains(condition);
        }

        public int IndexOf(StiBaseCondition condition)
        {
            return List.IndexOf(condition);
        }

        public void Insert(int index, StiBaseCondition condition)
        {
            List.Insert(index, condition);
        }

        public void Remove(StiBaseCondition condition)
        {
            List.Remove(condition);
        }

        public StiBaseCondition[] ToArray()
        {
            return (StiBaseCondition[])InnerList.ToArray(typeof(StiBaseCondition));
        }

        public StiBaseCondition this[int index]
        {
            get
            {
                return (StiBaseCondition)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion
    }
}
