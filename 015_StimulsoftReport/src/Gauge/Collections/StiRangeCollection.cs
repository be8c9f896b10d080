using System.Collections;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// The ranges of a range list; a range added to it gets the list as its owner.
    /// </summary>
    public class StiRangeCollection : CollectionBase
    {
        #region Properties
        public StiScaleRangeList RangeList { get; set; }

        public StiRangeBase this[int index]
        {
            get
            {
                return (StiRangeBase)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiRangeBase item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiRangeBase item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiRangeBase item)
        {
            List.Remove(item);
        }

        public bool Contains(StiRangeBase item)
        {
            return List.Contains(item);
        }

        public int IndexOf(StiRangeBase item)
        {
            return List.IndexOf(item);
        }

        public bool MoveUp(StiRangeBase item)
        {
            return StiGaugeCollectionHelper.Move(List, item, -1);
        }

        public bool MoveDown(StiRangeBase item)
        {
            return StiGaugeCollectionHelper.Move(List, item, 1);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (value is StiRangeBase range) range.RangeList = RangeList;
        }
        #endregion
    }
}
