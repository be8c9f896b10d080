using System.Collections;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The filters of the values of a series.
    /// </summary>
    public class StiChartFiltersCollection : CollectionBase
    {
        public StiChartFilter this[int index]
        {
            get
            {
                return (StiChartFilter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(StiChartFilter item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiChartFilter item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiChartFilter item)
        {
            List.Remove(item);
        }
    }
}
