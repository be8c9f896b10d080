using System.Collections;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// The filters of a state indicator.
    /// </summary>
    public class StiStateIndicatorFiltersCollection : CollectionBase
    {
        #region Properties
        public StiStateIndicatorFilter this[int index]
        {
            get
            {
                return (StiStateIndicatorFilter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiStateIndicatorFilter item)
        {
            return List.Add(item);
        }

        public void Remove(StiStateIndicatorFilter item)
        {
            List.Remove(item);
        }

        public int IndexOf(StiStateIndicatorFilter item)
        {
            return List.IndexOf(item);
        }

        public bool MoveUp(StiStateIndicatorFilter item)
        {
            return StiGaugeCollectionHelper.Move(List, item, -1);
        }

        public bool MoveDown(StiStateIndicatorFilter item)
        {
            return StiGaugeCollectionHelper.Move(List, item, 1);
        }
        #endregion
    }
}
