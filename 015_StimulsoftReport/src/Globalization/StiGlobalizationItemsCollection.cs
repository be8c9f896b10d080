using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The localized strings of one culture of a report.
    /// </summary>
    public class StiGlobalizationItemsCollection : CollectionBase, IEnumerable<StiGlobalizationItem>
    {
        #region IEnumerable<StiGlobalizationItem>
        public new IEnumerator<StiGlobalizationItem> GetEnumerator()
        {
            foreach (StiGlobalizationItem item in InnerList)
                yield return item;
        }
        #endregion

        #region Methods
        public void Add(StiGlobalizationItem item)
        {
            List.Add(item);
        }

        public StiGlobalizationItem this[int index]
        {
            get
            {
                return (StiGlobalizationItem)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiGlobalizationItem this[string propertyName]
        {
            get
            {
                foreach (StiGlobalizationItem item in List)
                {
                    if (item.PropertyName == propertyName) return item;
                }
                return null;
            }
        }

        /// <summary>
        /// Sorts the strings by the names of their properties.
        /// </summary>
        public void Sort()
        {
            InnerList.Sort();
        }
        #endregion
    }
}
