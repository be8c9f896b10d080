using System.Collections;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The trend lines of a series.
    /// </summary>
    public class StiTrendLinesCollection : CollectionBase
    {
        public StiTrendLine this[int index]
        {
            get
            {
                return (StiTrendLine)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(StiTrendLine trendLine)
        {
            return List.Add(trendLine);
        }

        public void Insert(int index, StiTrendLine trendLine)
        {
            List.Insert(index, trendLine);
        }

        public void Remove(StiTrendLine trendLine)
        {
            List.Remove(trendLine);
        }
    }
}
