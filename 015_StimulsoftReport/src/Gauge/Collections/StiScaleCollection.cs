using System.Collections;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// The scales of a gauge; a scale added to it gets the gauge as its owner.
    /// </summary>
    public class StiScaleCollection : CollectionBase
    {
        #region Properties
        public StiGauge Gauge { get; set; }

        public StiScaleBase this[int index]
        {
            get
            {
                return (StiScaleBase)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiScaleBase item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiScaleBase item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiScaleBase item)
        {
            List.Remove(item);
        }

        public bool Contains(StiScaleBase item)
        {
            return List.Contains(item);
        }

        public int IndexOf(StiScaleBase item)
        {
            return List.IndexOf(item);
        }

        public bool MoveUp(StiScaleBase item)
        {
            return StiGaugeCollectionHelper.Move(List, item, -1);
        }

        public bool MoveDown(StiScaleBase item)
        {
            return StiGaugeCollectionHelper.Move(List, item, 1);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (value is StiScaleBase scale) scale.Gauge = Gauge;
        }
        #endregion
    }
}
