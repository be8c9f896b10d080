using System.Collections;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// The range list of a bar.
    /// </summary>
    public class StiIndicatorRangeInfoCollection : CollectionBase
    {
        #region Properties
        public StiIndicatorRangeInfo this[int index]
        {
            get
            {
                return (StiIndicatorRangeInfo)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiIndicatorRangeInfo item)
        {
            return List.Add(item);
        }

        public void Remove(StiIndicatorRangeInfo item)
        {
            List.Remove(item);
        }

        public int IndexOf(StiIndicatorRangeInfo item)
        {
            return List.IndexOf(item);
        }

        public bool MoveUp(StiIndicatorRangeInfo item)
        {
            return StiGaugeCollectionHelper.Move(List, item, -1);
        }

        public bool MoveDown(StiIndicatorRangeInfo item)
        {
            return StiGaugeCollectionHelper.Move(List, item, 1);
        }
        #endregion
    }
}
