using System.Collections;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// The values of a custom tick mark or tick label.
    /// </summary>
    public class StiCustomValuesCollection : CollectionBase
    {
        #region Properties
        public StiCustomValueBase this[int index]
        {
            get
            {
                return (StiCustomValueBase)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiCustomValueBase item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiCustomValueBase item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiCustomValueBase item)
        {
            List.Remove(item);
        }

        public bool Contains(StiCustomValueBase item)
        {
            return List.Contains(item);
        }

        public int IndexOf(StiCustomValueBase item)
        {
            return List.IndexOf(item);
        }

        public bool MoveUp(StiCustomValueBase item)
        {
            return StiGaugeCollectionHelper.Move(List, item, -1);
        }

        public bool MoveDown(StiCustomValueBase item)
        {
            return StiGaugeCollectionHelper.Move(List, item, 1);
        }

        #endregion
    }
}
