using System.Collections;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The strips of a chart.
    /// </summary>
    public class StiStripsCollection : CollectionBase
    {
        public StiStrips this[int index]
        {
            get
            {
                return (StiStrips)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(StiStrips item)
        {
            return List.Add(item);
        }

        public void Insert(int index, StiStrips item)
        {
            List.Insert(index, item);
        }

        public void Remove(StiStrips item)
        {
            List.Remove(item);
        }

        public int IndexOf(StiStrips item)
        {
            return List.IndexOf(item);
        }
    }
}
