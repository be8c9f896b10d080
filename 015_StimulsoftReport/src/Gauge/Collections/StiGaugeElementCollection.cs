using System.Collections;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// The elements of a scale (ticks, labels, needles, bars, markers, ranges); an element added to it gets the scale as its owner.
    /// </summary>
    public class StiGaugeElementCollection : CollectionBase
    {
        #region Properties
        public StiScaleBase Scale { get; set; }

        public StiGaugeElement this[int index]
        {
            get
            {
                return (StiGaugeElement)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiGaugeElement item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiGaugeElement item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiGaugeElement item)
        {
            List.Remove(item);
        }

        public StiGaugeElement[] ToArray()
        {
            var items = new StiGaugeElement[Count];
            List.CopyTo(items, 0);
            return items;
        }

        public bool Contains(StiGaugeElement item)
        {
            return List.Contains(item);
        }

        public int IndexOf(StiGaugeElement item)
        {
            return List.IndexOf(item);
        }

        public bool MoveUp(StiGaugeElement item)
        {
            return StiGaugeCollectionHelper.Move(List, item, -1);
        }

        public bool MoveDown(StiGaugeElement item)
        {
            return StiGaugeCollectionHelper.Move(List, item, 1);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (value is StiGaugeElement element) element.Scale = Scale;
        }
        #endregion
    }
}
