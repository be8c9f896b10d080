using System.Collections;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The conditions of the values of a series; the first a value meets gives its color.
    /// </summary>
    public class StiChartConditionsCollection : CollectionBase
    {
        public StiChartCondition this[int index]
        {
            get
            {
                return (StiChartCondition)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(StiChartCondition item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiChartCondition item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiChartCondition item)
        {
            List.Remove(item);
        }
    }
}
