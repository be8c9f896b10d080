#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The conditions of a style.
    /// </summary>
    public class StiStyleConditionsCollection : CollectionBase, IEnumerable<StiStyleCondition>, ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Returns a collection with copies of the conditions.
        /// </summary>
        public object Clone()
        {
            var conditions = new StiStyleConditionsCollection();
            foreach (StiStyleCondition condition in List)
                conditions.Add((StiStyleCondition)condition.Clone());
            return conditions;
        }
        #endregion

        #region IEnumerable<StiStyleCondition>
        public new IEnumerator<StiStyleCondition> GetEnumerator()
        {
            foreach (StiStyleCondition condition in InnerList)
                yield return condition;
        }
        #endregion

        #region Collection
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is StiStyleCondition))
                throw new ArgumentException("Only style conditions can be added to the collection.");
        }

        public void Add(StiStyleCondition condition)
        {
            List.Add(condition);
        }

        public void AddRange(StiStyleCondition[] conditions)
        {
            foreach (var condition in conditions)
                Add(condition);
        }

        public bool Contains(StiStyleCondition condition)
        {
            return List.Contains(condition);
        }

        public int IndexOf(StiStyleCondition condition)
        {
            return List.IndexOf(condition);
        }

        public void Insert(int index, StiStyleCondition condition)
        {
            List.Insert(index, condition);
        }

        public void Remove(StiStyleCondition condition)
        {
            List.Remove(condition);
        }

        public StiStyleCondition this[int index]
        {
            get
            {
                return (StiStyleCondition)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion
    }
}
