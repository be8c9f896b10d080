using System.Collections;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The constant lines of a chart.
    /// </summary>
    public class StiConstantLinesCollection : CollectionBase
    {
        /// <summary>
        /// Gets or sets the chart which the lines belong to (the chart sets it); the lines' editor opens on it.
        /// </summary>
        public StiChart Chart { get; set; }

        public StiConstantLines this[int index]
        {
            get
            {
                return (StiConstantLines)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(StiConstantLines item)
        {
            return List.Add(item);
        }

        public void AddRange(StiConstantLines[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void Insert(int index, StiConstantLines item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiConstantLines item)
        {
            List.Remove(item);
        }

        public int IndexOf(StiConstantLines item)
        {
            return List.IndexOf(item);
        }
    }
}
